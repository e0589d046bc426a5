using UnityEngine;
using UnityEngine.UI;
using admob;
using UnityEngine.Advertisements;

public class Timer : MonoBehaviour {
	float timer ;
	public GameObject fail;
	public UnityEngine.UI.Text times;
	int min ;
	int sec;
	bool timeUpAd;
	public static bool failed;
	public GameObject carParticle,carParticle1;

		public Transform secondCar;
	// Use this for initialization
	void Start () {
		
			failed = false;

		// The countdown starts at 120 seconds; 95.4 left shows as "1:35".
		timer = 120;
		timeUpAd = true;
		Advertisement.Initialize("UNITY_ADS_GAME_ID");
		Heyzap.HeyzapAds.Start("HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		Heyzap.HZInterstitialAd.Fetch();
		
			StartApp.StartAppWrapper.init();
			StartApp.StartAppWrapper.loadAd();
	}

	// Update is called once per frame
    void Update()
    {
        // While failed stays true, Update schedules a new failPanel call every frame; each call
        // only re-enables the panel and freezes time, so repeats are harmless in effect.
        if (failed == true)
        {
            carParticle.SetActive(true);
            carParticle1.SetActive(true);

            Invoke("failPanel", 1);


        }

		// The last decrement can take timer below 0, so both blocks can run in the same frame; the
		// label shows it as "0:00".
		if (timer >= 0)
        {
            timer -= Time.deltaTime;

            min = Mathf.FloorToInt(Mathf.Max(timer, 0) / 60);
            sec = Mathf.FloorToInt(Mathf.Max(timer, 0) % 60);

            times.text = min.ToString("f0") + ":" + sec.ToString("00");
        }
        // Once expired, timer stops decreasing, so this block runs every frame; timeUpAd keeps the
        // interstitial to one showing, but the native banners are re-requested each frame.
        if (timer <= 0)
        {

            fail.SetActive(true);
            // Time is forced back to normal speed here, which undoes any boost; failPanel, by
            // contrast, freezes time.
            Time.timeScale = 1f;


            Admob.Instance().removeNativeBanner("gameplay");
            if (timeUpAd == true && (PlayerPrefs.GetInt("ADSUNLOCK") != 1))
            {
                if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                    Heyzap.HZInterstitialAd.Fetch();
                    timeUpAd = false;
                }
                else if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    timeUpAd = false;
                }
                else
                {
                    StartApp.StartAppWrapper.showAd();
                    StartApp.StartAppWrapper.loadAd();
                    timeUpAd = false;
                }

                }
			
            Admob.Instance().showNativeBannerRelative(new AdSize(280, 80), AdPosition.BOTTOM_LEFT, 0, "ADMOB_NATIVE_BANNER_ID", "com1");
		Admob.Instance().showNativeBannerRelative(new AdSize(280, 80), AdPosition.BOTTOM_RIGHT, 0, "ADMOB_NATIVE_BANNER_ID", "com2");
		}

	}

	void failPanel (){
		
		fail.SetActive (true);
        Time.timeScale = 0f;
	}
}
