/*
 * Runs the level-select screen. Awake and every Update apply the saved "sound" setting, and every
 * Update shows or hides L2–L10 from per-level progress keys. Each levelN button starts a loading
 * overlay whose bar fills over time, swaps the "levels" banner for a "loading3" rectangle and
 * shows an interstitial if one is loaded. Five seconds later the matching loadTime method loads
 * the level's scene and removes "loading3". back returns to scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class levelSelection : MonoBehaviour
{

    /// <summary>
    /// Each object is deactivated only when the previous level's key holds that level's own number.
    /// For example, L4 hides when "level3" is 3, while any other value, including a missing key
    /// read as 0, keeps it active.
    /// </summary>
    public GameObject L2, L3, L4, L5, L6, L7, L8, L9, L10;

    public GameObject Loading;

    public Image fillImage;

   


    bool adbool;

    /// <summary>
    /// Applied before the first frame: 1 unpauses audio, 2 pauses it, and any other value,
    /// including an unset key, leaves AudioListener.pause as it was.
    /// </summary>
    private void Awake()
    {
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }
        if (PlayerPrefs.GetInt("sound") == 2)
        {
            AudioListener.pause = true;
        }
    }



    void Start()
    {

        admob.Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_ID", "YOUR_ADMOB_INTERSTITIAL_ID");
        admob.Admob.Instance().loadInterstitial();
        admob.Admob.Instance().showBannerRelative(admob.AdSize.IABBanner, admob.AdPosition.BOTTOM_CENTER, 0, "levels");


        // The bar starts empty and hidden, and Update advances it only while Loading is active.
        Loading.SetActive(false);
        fillImage.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so a "sound" value changed elsewhere takes effect here without
        // reloading the scene.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            AudioListener.pause = false;
        }
        if (PlayerPrefs.GetInt("sound") == 2)
        {
            AudioListener.pause = true;
        }

        // These checks rerun every frame, so an updated progress key changes what is shown
        // straight away.
        if (PlayerPrefs.GetInt("level1") == 1)
        {
            L2.SetActive(false);
        }
        else
        {
            L2.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level2") == 2)
        {
            L3.SetActive(false);
        }
        else
        {
            L3.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level3") == 3)
        {
            L4.SetActive(false);
        }
        else
        {
            L4.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level4") == 4)
        {
            L5.SetActive(false);
        }
        else
        {
            L5.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level5") == 5)
        {
            L6.SetActive(false);
        }
        else
        {
            L6.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level6") == 6)
        {
            L7.SetActive(false);
        }
        else
        {
            L7.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level7") == 7)
        {
            L8.SetActive(false);
        }
        else
        {
            L8.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level8") == 8)
        {
            L9.SetActive(false);
        }
        else
        {
            L9.SetActive(true);
        }
        if (PlayerPrefs.GetInt("level9") == 9)
        {
            L10.SetActive(false);
        }
        else
        {
            L10.SetActive(true);
        }

        if (Loading.activeSelf)
        {
            // At 0.3 per second the fill reaches 1 after about 3.3 s, and Image clamps fillAmount
            // to that value. The bar therefore sits full for the rest of the 5 s delay before the
            // scene loads.
            fillImage.fillAmount += 0.3f * Time.deltaTime;
        }

    }

    /// <summary>
    /// Called only by name through Invoke in level1, so renaming it without changing the string
    /// breaks loading without a compile error.
    /// </summary>
    public void loadTime()
    {
        SceneManager.LoadScene(5);
        admob.Admob.Instance().removeBanner("loading3");
    }
    /// <summary>
    /// Button handler. Scene numbers follow levelN, then loadTime(N-1), then scene N+4; for
    /// example, level3 runs loadTime2, which loads scene 7.
    /// </summary>
    public void level1()
    {
        // The delay runs on scaled time, so the scene loads 5 s of game time after the press.
        Invoke("loadTime", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        // The loading rectangle uses the tag "loading3", which loadTime removes when the scene
        // loads.
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        // The interstitial is shown only if one is already loaded, and this screen does not check
        // "ADSUNLOCK".
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }

    }


    public void loadTime1()
    {
        SceneManager.LoadScene(6);
        admob.Admob.Instance().removeBanner("loading3");
    }
    /// <summary>
    /// Same sequence as level1, but it invokes loadTime1, which loads scene 6.
    /// </summary>
    public void level2()
    {
        Invoke("loadTime1", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }

    public void loadTime2()
    {
        SceneManager.LoadScene(7);
        admob.Admob.Instance().removeBanner("loading3");
    }
    public void level3()
    {
        Invoke("loadTime2", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }

    public void loadTime3()
    {
        SceneManager.LoadScene(8);
        admob.Admob.Instance().removeBanner("loading3");
    }
    public void level4()
    {
        Invoke("loadTime3", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }
    public void loadTime4()
    {
        SceneManager.LoadScene(9);
        admob.Admob.Instance().removeBanner("loading3");
    }
    public void level5()
    {
        Invoke("loadTime4", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }
    public void loadTime5()
    {
        SceneManager.LoadScene(10);
        admob.Admob.Instance().removeBanner("loading3");
    }
    /// <summary>
    /// Invokes loadTime5, which loads scene 10.
    /// </summary>
    public void level6()
    {
        Invoke("loadTime5", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }
    public void loadTime6()
    {
        SceneManager.LoadScene(11);
        admob.Admob.Instance().removeBanner("loading3");
    }
    public void level7()
    {
        Invoke("loadTime6", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }
    public void loadTime7()
    {
        SceneManager.LoadScene(12);
        admob.Admob.Instance().removeBanner("loading3");
    }
    public void level8()
    {
        Invoke("loadTime7", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }
    public void loadTime8()
    {
        SceneManager.LoadScene(13);
        admob.Admob.Instance().removeBanner("loading3");
    }
    public void level9()
    {
        Invoke("loadTime8", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }
    public void loadTime9()
    {
        SceneManager.LoadScene(14);
        admob.Admob.Instance().removeBanner("loading3");
    }
    /// <summary>
    /// The last button, which invokes loadTime9 and loads scene 14.
    /// </summary>
    public void level10()
    {
        Invoke("loadTime9", 5.0f);
        admob.Admob.Instance().removeBanner("levels");
        Loading.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "loading3");
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
    }

    /// <summary>
    /// The "levels" banner is removed before the menu scene loads so it does not stay on screen
    /// there.
    /// </summary>
    public void back()
    {

        admob.Admob.Instance().removeBanner("levels");
        SceneManager.LoadScene(0);
    }

}
