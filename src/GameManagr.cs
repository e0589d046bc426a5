/*
 * Runs the flow of one level. At startup it applies the saved sound and player-colour choices and
 * starts several ad networks. When a collider tagged "Player" enters this object's trigger, it
 * freezes both vehicles, swaps the camera scripts and opens the complete panel five seconds later.
 * Once that panel has set completeBool, Update saves the level's progress and reports its
 * achievement. The pause, resume, restart, home and next handlers move Time.timeScale,
 * AudioListener.pause and the banners tagged "gameplay" and "com1" between the playing and stopped
 * states.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using admob;

public class GameManagr : MonoBehaviour {
	public GameObject complete,pausePanel,car,carr,particleS,Fail;
	/// <summary>
	/// Set only by panel and never cleared, so once a level is complete it stays true until the
	/// scene reloads.
	/// </summary>
	bool completeBool;
	public GameObject Rcc;
	public static float timer;
	public GameObject Car1,Car2,rope;
	/// <summary>
	/// Start sets this false and onHome sets it true just before loading scene 0; being static, the
	/// value outlives the scene change.
	/// </summary>
	public static bool showLoading;
	public GameObject blackLeft, blackRight, orangeLeft, orangeRight;

	#region ADS
	bool completeAd;
	/// <summary>
	/// Like completeAd, this is set true in Start and cleared after the first interstitial attempt,
	/// which allows one pause interstitial per scene load.
	/// </summary>
	bool pauseAd;
	public static bool fail;
	#endregion


	void Awake()
	{
		// Only the values 1 and 2 change the listener; any other stored value, including 0 for a
		// missing key, leaves AudioListener.pause as it was.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			AudioListener.pause = false;
		}
		if (PlayerPrefs.GetInt ("sound") == 2) {
			AudioListener.pause = true;
		}

	}
	// Use this for initialization
	void Start () {
		MonoBehaviour.print ("" + PlayerPrefs.GetInt ("Member1"));
		MonoBehaviour.print ("" + PlayerPrefs.GetInt ("Member2"));
		MonoBehaviour.print ("" + PlayerPrefs.GetInt ("Member3"));
		MonoBehaviour.print ("" + PlayerPrefs.GetInt ("Member4"));
		// A value of 0 shows the black pair and 1 shows the orange pair; any other value leaves
		// all four objects as the scene set them.
		if (PlayerPrefs.GetInt ("Player") == 0) {
			blackLeft.SetActive (true);
			blackRight.SetActive (true);
			orangeLeft.SetActive (false);
			orangeRight.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Player") == 1) {
			orangeLeft.SetActive (true);
			orangeRight.SetActive (true);
			blackLeft.SetActive (false);
			blackRight.SetActive (false);
		}

		Admob.Instance ().initAdmob ("ADMOB_BANNER_ID", "ADMOB_INTERSTITIAL_ID");
		Admob.Instance ().loadInterstitial ();
		// The banner tagged "gameplay" stays up during play until panel or onPause removes it.
		Admob.Instance ().showBannerRelative (AdSize.Banner, AdPosition.BOTTOM_CENTER, 0, "gameplay");

		showLoading = false;
		completeAd = true;
		pauseAd = true;

        particleS.SetActive(false);
        MonoBehaviour.print("" + PlayerPrefs.GetInt("Player"));
		Advertisement.Initialize("UNITY_ADS_GAME_ID");
		Heyzap.HeyzapAds.Start("HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		Heyzap.HZInterstitialAd.Fetch();
		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();
    }
    // Update is called once per frame
    void Update ()
	{
		// completeBool stays true and Update keeps running at timeScale 0, so the matching block
		// rewrites PlayerPrefs and calls ReportProgress on every frame while the complete panel is
		// open. The stored value is the level number, so "level3" gets 3.
		if (completeBool == true) {
			if (Application.loadedLevelName == "level1") { 
				PlayerPrefs.SetInt ("level1", 1);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL1", 100.0f, (bool success) => {
					if (success) {
						
						Debug.Log ("1st achievement Success");
					} else {
						
						Debug.Log ("1st achievement Failed");
					}
				});
			}
			if (Application.loadedLevelName == "level2") { 
				PlayerPrefs.SetInt ("level2", 2);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL2", 100.0f, (bool success) => {
					if (success) {
						Debug.Log ("1st achievement Success");
					} else {
						Debug.Log ("1st achievement Failed");
					}
				});
			}

			if (Application.loadedLevelName == "level3") { 
				PlayerPrefs.SetInt ("level3", 3);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL3", 100.0f, (bool success) => {
					if (success) {
						Debug.Log ("1st achievement Success");
					} else {
						Debug.Log ("1st achievement Failed");
					}
				});
			}

			if (Application.loadedLevelName == "level4") { 
				PlayerPrefs.SetInt ("level4", 4);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL4", 100.0f, (bool success) => {
					if (success) {
						Debug.Log ("1st achievement Success");
					} else {
						Debug.Log ("1st achievement Failed");
					}
				});
			}
			if (Application.loadedLevelName == "level5") { 
				PlayerPrefs.SetInt ("level5", 5);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL5", 100.0f, (bool success) => {
					if (success) {
						Debug.Log ("1st achievement Success");
					} else {
						Debug.Log ("1st achievement Failed");
					}
				});
			}
			if (Application.loadedLevelName == "level6") { 
				PlayerPrefs.SetInt ("level6", 6);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL6", 100.0f, (bool success) => {
					if (success) {
						Debug.Log ("1st achievement Success");
					} else {
						Debug.Log ("1st achievement Failed");
					}
				});
			}
			if (Application.loadedLevelName == "level7") { 
				PlayerPrefs.SetInt ("level7", 7);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL7", 100.0f, (bool success) => {
					if (success) {
						Debug.Log ("1st achievement Success");
					} else {
						Debug.Log ("1st achievement Failed");
					}
				});
			}
			if (Application.loadedLevelName == "level8") { 
				PlayerPrefs.SetInt ("level8", 8);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL8", 100.0f, (bool success) => {
					if (success) {
						Debug.Log ("1st achievement Success");
					} else {
						Debug.Log ("1st achievement Failed");
					}
				});
			}
			if (Application.loadedLevelName == "level9") { 
				PlayerPrefs.SetInt ("level9", 9);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL9", 100.0f, (bool success) => {
					if (success) {
						Debug.Log ("1st achievement Success");
					} else {
						Debug.Log ("1st achievement Failed");
					}
				});
			}
			if (Application.loadedLevelName == "level10") { 
				PlayerPrefs.SetInt ("level10", 10);
				Social.ReportProgress ("ACHIEVEMENT_ID_LEVEL10", 100.0f, (bool success) => {
					if (success) {
						Debug.Log ("1st achievement Success");
					} else {
						Debug.Log ("1st achievement Failed");
					}
				});
			}


		}
		// Nothing in this class clears fail, and being static it keeps its value across scene
		// loads.
		if (fail == true) {
			Fail.SetActive (true);
		}

	}

	public void postScore(int score){
		// When the local user is not authenticated, no score is sent and no log line is written.
		if (Social.localUser.authenticated) {
			Social.ReportScore (score, "LEADERBOARD_ID", (bool success) => {
				if (success) {
					Debug.Log ("Score post Success");
				} else {
					Debug.Log ("Score post Failed");
				}
			});
		}
	}
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            Rcc.GetComponent<RCCCarCamera>().enabled = false;
            Rcc.GetComponent<camraRotate>().enabled = true;

            // Freezing every position and rotation axis holds both vehicles still while the
            // particle effect plays.
            car.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            carr.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            particleS.SetActive(true);

            // Invoke counts scaled time, so after boost sets the timeScale to 2 the panel appears
            // after about 2.5 real seconds instead of 5.
            Invoke("panel", 5);
        }
    }



    public void boost ()
	{
		// The doubled speed lasts until panel or onPause sets the timeScale to 0, or Resume, Next,
		// Restart or onHome sets it back to 1.
		Time.timeScale = 2f;
	}

    public void panel ()

	{
		complete.SetActive (true);
		completeBool = true;
		// This stops physics and scaled time, but Update still runs, which keeps the achievement
		// block above active.
		Time.timeScale = 0f;
		Admob.Instance().removeBanner("gameplay");

		// completeAd limits this to one interstitial per scene load, and none is shown when ADSUNLOCK
		// is 1. Heyzap is tried first, then Unity Ads, and StartApp is the fallback.
		if (completeAd == true && (PlayerPrefs.GetInt ("ADSUNLOCK") != 1))
        {

            if (Heyzap.HZInterstitialAd.IsAvailable())
            {
                Heyzap.HZInterstitialAd.Show();
                Heyzap.HZInterstitialAd.Fetch();
                completeAd = false;
            }
            else if (Advertisement.IsReady())
            {
                Advertisement.Show();
                completeAd = false;
            }
            else
            {
                StartApp.StartAppWrapper.showAd();
                StartApp.StartAppWrapper.loadAd();
                completeAd = false;
            }

            }
		


		// This banner replaces the "gameplay" one on the complete screen; onHome, Resume, Next and
		// Restart remove it.
		Admob.Instance().showBannerRelative(AdSize.IABBanner, AdPosition.BOTTOM_CENTER, 0, "com1");
    }

    public void onHome() {
		showLoading = true;
		// LoadScene finishes on the next frame, so the timeScale, banner and audio lines below
		// still run before the scene changes.
		SceneManager.LoadScene (0);
		Time.timeScale = 1f;
		Admob.Instance().removeBanner("com1");
		AudioListener.pause = false;
		}

		public void Resume ()
    {
			Admob.Instance().removeBanner("com1");
			pausePanel.SetActive (false);
        Time.timeScale = 1f;

			AudioListener.pause = false;
		}


	public void onPause ()
    {
		

		pausePanel.SetActive (true);
        Time.timeScale = 0f;

			Admob.Instance().removeBanner("gameplay");
			AudioListener.pause = true;
			// The order here is Unity Ads first, then Heyzap, with StartApp as the fallback, which
			// is the reverse of panel's first two choices.
			if (pauseAd == true && (PlayerPrefs.GetInt ("ADSUNLOCK") != 1))
            {
               
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    pauseAd = false;
                }
                else if (Heyzap.HZInterstitialAd.IsAvailable())
                {
                    Heyzap.HZInterstitialAd.Show();
                    Heyzap.HZInterstitialAd.Fetch();
                    pauseAd = false;
                }
                else
                {
                    StartApp.StartAppWrapper.showAd();
                    StartApp.StartAppWrapper.loadAd();
                    pauseAd = false;
                }
            }
			

			Admob.Instance().showBannerRelative(AdSize.IABBanner, AdPosition.BOTTOM_CENTER, 0, "com1");
		}

	public void Next ()
    {

			Admob.Instance().removeBanner("com1");
			// This loads scene 0 like onHome, but it leaves showLoading unchanged.
			SceneManager.LoadScene(0);
        Time.timeScale = 1f;

			AudioListener.pause = false;
		}
	public void Restart ()

    {
			Admob.Instance ().removeBanner ("com1");
			// Reloading the current scene reruns Start, which sets completeAd and pauseAd back to
			// true, so each new attempt can show its own interstitials.
			Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1f;

			AudioListener.pause = false;

		}
	}
