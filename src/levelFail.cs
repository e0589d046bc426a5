/*
 * When an object tagged "Player" enters this trigger, the fail panel appears, game time freezes
 * and one interstitial is tried from a chain of ad networks, unless ads are unlocked. Start
 * initialises and preloads every network so an ad can be ready by the time the trigger fires.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class levelFail : MonoBehaviour
{
    public GameObject fail;

    public static bool ParticleCAR;

    /// <summary>
    /// Set true in Start and cleared after the first interstitial attempt, so later entries during
    /// this scene show no more interstitials.
    /// </summary>
    bool failAd;

    // Start is called before the first frame update
    void Start()
    {
        failAd = true;

        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
        admob.Admob.Instance().loadInterstitial();
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZInterstitialAd.Fetch();
        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();

    }

    // Update is called once per frame
    void Update()
    {

    }


  

    private void OnTriggerEnter(Collider col)
    {

        if (col.tag == "Player")
        {
            fail.SetActive(true);
            // A time scale of 0 stops physics and scaled time, so whatever resumes play must
            // restore it.
            Time.timeScale = 0;
            admob.Admob.Instance().removeBanner("gameplay");
            // A missing "ADSUNLOCK" key reads as 0, so interstitials show unless it was set to 1.
            if (failAd && PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                // Networks are tried in order, and the last one is shown with no readiness check.
                if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                    // Fetching again right after Show gives a later Show an ad to display.
                    Heyzap.HZInterstitialAd.Fetch();
                    failAd = false;
                }

                else if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    failAd = false;
                }
                else
                {
                    StartApp.StartAppWrapper.showAd();
                    StartApp.StartAppWrapper.loadAd();
                    failAd = false;
                }
            }
            // This bottom banner is shown whatever "ADSUNLOCK" holds.
            admob.Admob.Instance().showBannerRelative(admob.AdSize.IABBanner, admob.AdPosition.BOTTOM_CENTER, 0, "com1");

        }


    }


}
