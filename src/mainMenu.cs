/*
 * Runs the main menu. Start restores the sound icons, initialises ads and sets a 4-second timer.
 * While the timer runs, Update shows the loading overlay with a filling bar and, if
 * GameManagr.showLoading is set and ads are not unlocked, shows a ready interstitial plus a
 * one-time loading banner. When the timer ends, a single pass switches to the main panel with a
 * bottom banner. Leaving actions remove "mainAd", and the sound buttons store 1 (audio on) or 2
 * (paused) in "sound".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class mainMenu : MonoBehaviour
{
    public GameObject panelSettings, soundOn, soundoff, Loading, mainpanel;

    

    public Image fillImage;

    /// <summary>
    /// menuAd and once each limit a banner call to a single run per scene load.
    /// </summary>
    bool menuAd;

    float timer;
    bool stillLoading;

    bool menu;
    bool once;
    // Start is called before the first frame update
    void Start()
    {
        menuAd = true;
        once = true;

        // Counts down in scaled seconds; the loading phase lasts while it stays above 0.
        timer = 4;
        stillLoading = true;
        // An unset "sound" key matches neither branch, so both icons keep their state from the
        // scene.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;

            soundOn.SetActive(true);
            soundoff.SetActive(false);
        }
        if (PlayerPrefs.GetInt("sound") == 2)
        {
            AudioListener.pause = true;
            soundoff.SetActive(true);
            soundOn.SetActive(false);
        }
        panelSettings.SetActive(false);





        StartApp.StartAppWrapper.init();
        StartApp.StartAppWrapper.loadAd();
        StartApp.StartAppWrapper.showSplash();

        //Admob
        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
        admob.Admob.Instance().loadInterstitial();

        fillImage.fillAmount = 0;
    }


    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }
        if (PlayerPrefs.GetInt("sound") == 2)
        {
            AudioListener.pause = true;
        }

        timer -= Time.deltaTime;
        if (timer > 0)
        {
            Loading.SetActive(true);
            if (GameManagr.showLoading && PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {

                if (admob.Admob.Instance().isInterstitialReady())
                {
                    admob.Admob.Instance().showInterstitial();
                    // GameManagr.showLoading is static, so clearing it stops interstitials on
                    // later menu loads until other code sets it again. If no interstitial is
                    // ready, it stays set and the check repeats every frame.
                    GameManagr.showLoading = false;

                }
                // Runs every frame during the gated loading phase, while once lets the loading
                // banner be requested only one time.
                admob.Admob.Instance().removeBanner("mainAd");
                if(once)
                {
                    admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_RIGHT, 0, "loadingAd");
                    once = false;
                }
                

            } 


        }
        // stillLoading makes this switch run once, not on every frame after the timer expires.
        if (timer <= 0 && stillLoading)
        {
            Loading.SetActive(false);
            mainpanel.SetActive(true);
            admob.Admob.Instance().removeBanner("loadingAd");
            if (menuAd)
            {
                admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.BOTTOM_LEFT, 0, "mainAd");
                menuAd = false;
            }
                
            stillLoading = false;
        }
        if (Loading.activeSelf)
        {
            // At 0.3 per second the bar fills in about 3.3 s, just before the 4 s timer hides it.
            fillImage.fillAmount += 0.3f * Time.deltaTime;
        }
    }

    public void Play()
    {

        SceneManager.LoadScene(1);
        admob.Admob.Instance().removeBanner("mainAd");

    }

    public void moreGames()
    {
        admob.Admob.Instance().removeBanner("mainAd");
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Games&hl=en");
    }

    public void rateUs()
    {
        admob.Admob.Instance().removeBanner("mainAd");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.chained.car.impossible.tracks.apps&hl=en");
    }
    public void settings()
    {
        admob.Admob.Instance().removeBanner("mainAd");
        panelSettings.SetActive(true);

    }
    public void close()
    {
        panelSettings.SetActive(false);

    }

    public void PrivcyPolicy()
    {
        admob.Admob.Instance().removeBanner("mainAd");
        Application.OpenURL("https://privacy.example/p/privacy-policy.html");

    }

    /// <summary>
    /// Stores 1, which the rest of this code treats as sound on and audio unpaused.
    /// </summary>
    public void soundOff()
    {
        PlayerPrefs.SetInt("sound", 1);
        soundOn.SetActive(true);
        soundoff.SetActive(false);

        AudioListener.pause = false;
    }
    /// <summary>
    /// Stores 2, which pauses all audio here and in the level-select screen.
    /// </summary>
    public void soundOnn()
    {
        PlayerPrefs.SetInt("sound", 2);
        soundoff.SetActive(true);
        soundOn.SetActive(false);
        AudioListener.pause = true;

    }
}
