/*
 * Plays the game's jobs through Program.Command, the same path console input takes, and checks
 * scene objects, statics, PlayerPrefs and the lines printed by the ad, social and URL stubs. Each
 * test object sends Console.Out to its own StringWriter, resets the shared statics and reopens the
 * main menu, because Console and statics outlive a test; the assembly attribute turns off parallel
 * tests for the same reason. Run sends commands, Clear drops output so later checks see only what
 * follows, and Count counts literal matches. A wait of S seconds runs S/0.1 frames, rounded, so
 * timings are checked just before and just after each threshold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The jobs of the game (../shared/JOBS.md), played through the start's scene table and commands.
public class Jobs
{
	// Every axis of a rigidbody frozen.
	const RigidbodyConstraints Frozen = (RigidbodyConstraints)126;
	readonly StringWriter output = new StringWriter ();

	public Jobs ()
	{
		// Output is redirected before Reset, so the lines printed while loading the main menu land
		// in this writer and Reset's final Clear can drop them.
		Console.SetOut (output);
		Reset ();
	}

	// Statics outlive a test, so each test starts from the same state at the main menu.
	void Reset ()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		GameManagr.showLoading = false;
		GameManagr.fail = false;
		Timer.failed = false;
		// Setting a key to 0 has the same effect as deleting it, since the stub's PlayerPrefs
		// reads an unset key as 0.
		foreach (string key in new[] { "ADSUNLOCK", "sound", "Player", "score", "level1", "level2", "level3", "level4", "level5", "level6", "level7", "level8", "level9", "level10" })
			PlayerPrefs.SetInt (key, 0);
		// The Admob singleton remembers banners by name across tests. Removing a banner that is
		// not on screen prints nothing, and whatever is printed here is dropped by the Clear
		// below.
		foreach (string banner in new[] { "mainAd", "loadingAd", "levels", "loading3", "gameplay", "com1", "com2" })
			admob.Admob.Instance ().removeBanner (banner);
		// Engine.Load clears the objects, the pending Invokes and any scene change left pending,
		// so each test starts from a freshly built main menu at build index 0.
		Program.Open ();
		Clear ();
	}

	string Out { get { return output.ToString (); } }

	void Clear ()
	{
		output.GetStringBuilder ().Clear ();
	}

	/// <summary>
	/// Regex.Escape makes the text literal. For example, Count("interstitial shown") counts the
	/// AdMob, Heyzap, Unity Ads and StartApp lines together.
	/// </summary>
	int Count (string text)
	{
		return Regex.Matches (Out, Regex.Escape (text)).Count;
	}

	/// <summary>
	/// Program.Command ends a frame after each line, so a scene that a click asks for is loaded
	/// before the next line runs.
	/// </summary>
	void Run (params string[] lines)
	{
		foreach (string line in lines)
			Program.Command (line);
	}

	// From the main menu through the picker into level n; what the level prints from its start on is kept.
	void ToLevel (int n)
	{
		// "wait 4.9" is 49 frames. The Clear before the last 0.3 seconds drops the menu and picker
		// output, so a later Contains cannot be satisfied by an ad line printed before the level.
		Run ("wait 5", "click Play", "wait 1", "click level" + n, "wait 4.9");
		Clear ();
		Run ("wait 0.3");
		Assert.Equal ("level" + n, Application.loadedLevelName);
	}

	static GameObject Find (string name)
	{
		// Finds an object whether it is active or not, unlike Program.Enter, which needs an active
		// one; the result is null if no object has that name.
		return Engine.Objects.Find (o => o.name == name);
	}

	static float Fill ()
	{
		// Only the main menu and the picker build an object named bar, so this is used only in
		// those scenes.
		return Find ("bar").GetComponent<Image> ().fillAmount;
	}

	[Fact]
	public void LoadingScreenThenTheMenu ()
	{
		Run ("wait 2");
		// 20 frames of 0.1 seconds put the fill at about 0.6. A range is used because the time is
		// summed from floats.
		Assert.InRange (Fill (), 0.55f, 0.65f);
		Assert.True (Find ("Loading").activeSelf);
		Assert.False (Find ("mainpanel").activeSelf);
		Run ("wait 2.5");
		Assert.Equal (1f, Fill ());
		Assert.False (Find ("Loading").activeSelf);
		Assert.True (Find ("mainpanel").activeSelf);
		Assert.Contains ("AdMob banner mainAd 320x50 at BOTTOM_LEFT", Out);
		Assert.Contains ("StartApp splash shown", Out);
		Assert.DoesNotContain ("interstitial shown", Out);
	}

	[Fact]
	public void PlayOpensTheLevelPicker ()
	{
		Run ("wait 5", "click Play");
		Assert.Equal ("levelSelection", Application.loadedLevelName);
		Assert.Contains ("AdMob banner mainAd removed", Out);
	}

	[Fact]
	public void SettingsOpenAndClose ()
	{
		Run ("wait 5", "click settings");
		Assert.True (Find ("panelSettings").activeSelf);
		Assert.Contains ("AdMob banner mainAd removed", Out);
		Run ("click close");
		Assert.False (Find ("panelSettings").activeSelf);
	}

	[Fact]
	public void SoundChoiceIsStoredAndAppliedInThePickerAndLevels ()
	{
		Run ("click soundOnn");
		Assert.Equal (2, PlayerPrefs.GetInt ("sound"));
		Assert.True (AudioListener.pause);
		Assert.True (Find ("soundoff").activeSelf);
		Assert.False (Find ("soundOn").activeSelf);
		Run ("wait 5", "click Play");
		// The pause is cleared by hand, so the next frame shows whether the picker applies the
		// stored choice again.
		AudioListener.pause = false;
		Run ("wait 0.1");
		Assert.True (AudioListener.pause);
		// 5.2 seconds after a level button, the level has loaded (the level button test shows it
		// loads between 4.8 and 5.1 seconds), and Restart reloads it.
		Run ("click level1", "wait 5.2", "click Restart");
		Assert.True (AudioListener.pause);
		Run ("click onHome");
		// The pause is set by hand first, so the check that follows shows soundOff clearing it.
		AudioListener.pause = true;
		Run ("click soundOff");
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.False (AudioListener.pause);
		Assert.True (Find ("soundOn").activeSelf);
		Assert.False (Find ("soundoff").activeSelf);
	}

	[Fact]
	public void UnsetSoundLeavesTheAudioPauseAsItWas ()
	{
		AudioListener.pause = true;
		Run ("wait 5", "click Play", "wait 1", "click level1", "wait 5.2");
		Assert.True (AudioListener.pause);
	}

	[Fact]
	public void LinksOpenTheirOwnAddresses ()
	{
		HashSet<string> addresses = new HashSet<string> ();
		foreach (string link in new[] { "moreGames", "rateUs", "PrivcyPolicy" }) {
			// Each link starts from a fresh menu, so the mainAd banner is on screen again to be
			// removed.
			Reset ();
			Run ("wait 5", "click " + link);
			Assert.Contains ("AdMob banner mainAd removed", Out);
			Assert.Contains ("OpenURL https://", Out);
			// . does not match a newline, so the group takes the rest of the first OpenURL line.
			// Three distinct values show that each link has its own address.
			addresses.Add (Regex.Match (Out, "OpenURL (.*)").Groups[1].Value);
		}
		Assert.Equal (3, addresses.Count);
	}

	[Fact]
	public void HomeShowsTheInterstitialOnTheLoadingScreen ()
	{
		ToLevel (1);
		Run ("click onHome", "wait 1");
		// One second after Home, the interstitial has been shown once and showLoading is back to
		// false. After 3.5 more seconds (4.5 in all, as in the loading-screen test), the loadingAd
		// banner is gone.
		Assert.Equal (1, Count ("AdMob interstitial shown"));
		Assert.False (GameManagr.showLoading);
		Assert.Equal (1, Count ("AdMob banner loadingAd 300x250 at BOTTOM_RIGHT"));
		Run ("wait 3.5");
		Assert.Contains ("AdMob banner loadingAd removed", Out);
	}

	[Fact]
	public void CoversFollowSavedProgress ()
	{
		for (int n = 1; n <= 9; n++)
			PlayerPrefs.SetInt ("level" + n, n);
		// With these values, only L4 stays on. Cover L3 is off because level2 holds 2, L4 is on
		// because level3 holds 1 and not 3, and L5 is off because level4 holds 4.
		PlayerPrefs.SetInt ("level3", 1);
		Run ("wait 5", "click Play", "wait 0.1");
		for (int n = 2; n <= 10; n++)
			Assert.Equal (n == 4, Find ("L" + n).activeSelf);
	}

	[Fact]
	public void LevelButtonsLoadTheirLevelsAfterTheLoadingScreen ()
	{
		for (int n = 1; n <= 10; n++) {
			Reset ();
			Run ("wait 5", "click Play", "wait 1", "click level" + n);
			Assert.True (Find ("Loading").activeSelf);
			Assert.Contains ("AdMob banner levels removed", Out);
			Assert.Contains ("AdMob banner loading3 300x250 at TOP_LEFT", Out);
			Assert.Contains ("AdMob interstitial shown", Out);
			Run ("wait 2");
			Assert.InRange (Fill (), 0.55f, 0.65f);
			// At 4.8 seconds the picker (build index 1) is still loaded. By 5.1 seconds, level n
			// is loaded at build index n + 4.
			Run ("wait 2.8");
			Assert.Equal (1, Application.loadedLevel);
			Run ("wait 0.3");
			Assert.Equal (n + 4, Application.loadedLevel);
			Assert.Equal ("level" + n, Application.loadedLevelName);
			Assert.Contains ("AdMob banner loading3 removed", Out);
		}
	}

	[Fact]
	public void NoLevelLoadsWhileTimeIsFrozen ()
	{
		Run ("wait 5", "click Play", "wait 1", "click level1");
		// With timeScale 0, deltaTime is 0, so Engine time and every Invoke timer stand still.
		// Update still runs, but the bar stays at 0.
		Time.timeScale = 0;
		Run ("wait 6");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (0f, Fill ());
	}

	[Fact]
	public void BackReturnsToTheMainMenu ()
	{
		Run ("wait 5", "click Play", "wait 1", "click back");
		Assert.Equal (0, Application.loadedLevel);
		// Loading on a freshly loaded main menu shows that the menu runs its loading screen again.
		Assert.True (Find ("Loading").activeSelf);
		Assert.Contains ("AdMob banner levels removed", Out);
	}

	[Fact]
	public void LevelStartPicksTheCarColourAndShowsTheBanner ()
	{
		foreach (int player in new[] { 0, 1, 5 }) {
			Reset ();
			PlayerPrefs.SetInt ("Player", player);
			ToLevel (1);
			// Player 0 leaves only the black pair on, player 1 only the orange pair, and any other
			// value, such as 5, both pairs.
			Assert.Equal (player != 1, Find ("blackLeft").activeSelf);
			Assert.Equal (player != 1, Find ("blackRight").activeSelf);
			Assert.Equal (player != 0, Find ("orangeLeft").activeSelf);
			Assert.Equal (player != 0, Find ("orangeRight").activeSelf);
			Assert.False (Find ("particleS").activeSelf);
			Assert.Contains ("AdMob banner gameplay 320x50 at BOTTOM_CENTER", Out);
		}
	}

	[Fact]
	public void FinishOrbitsTheCameraThenCompletesTheLevel ()
	{
		for (int n = 1; n <= 10; n++) {
			Reset ();
			ToLevel (n);
			// Positions are compared as text, which Vector3.ToString rounds to one decimal, so
			// only a move larger than that rounding counts as a turn.
			string camera = Find ("Rcc").transform.position.ToString ();
			Run ("enter finish");
			Assert.False (Find ("Rcc").GetComponent<RCCCarCamera> ().enabled);
			Assert.True (Find ("Rcc").GetComponent<camraRotate> ().enabled);
			Assert.Equal (Frozen, Find ("car").GetComponent<Rigidbody> ().constraints);
			Assert.Equal (Frozen, Find ("carr").GetComponent<Rigidbody> ().constraints);
			Assert.True (Find ("particleS").activeSelf);
			Run ("wait 4.9");
			Assert.False (Find ("complete").activeSelf);
			Run ("wait 0.2");
			Assert.True (Find ("complete").activeSelf);
			Assert.Equal (0f, Time.timeScale);
			Assert.NotEqual (camera, Find ("Rcc").transform.position.ToString ());
			Assert.Contains ("AdMob banner gameplay removed", Out);
			Assert.Contains ("Heyzap interstitial shown", Out);
			Assert.Contains ("AdMob banner com1 468x60 at BOTTOM_CENTER", Out);
			Assert.Equal (n, PlayerPrefs.GetInt ("level" + n));
			Assert.Contains ("Social: achievement ACHIEVEMENT_ID_LEVEL" + n + " at 100", Out);
			// With timeScale 0 the stub still calls Update, so the value written back within one
			// frame shows that the level keeps storing it while the complete panel is up.
			PlayerPrefs.SetInt ("level" + n, 0);
			Run ("wait 0.1");
			Assert.Equal (n, PlayerPrefs.GetInt ("level" + n));
		}
	}

	[Fact]
	public void BoostHalvesTheWaitForTheCompletePanel ()
	{
		ToLevel (1);
		// At timeScale 2, each 0.1-second frame is 0.2 scaled seconds, so the complete panel,
		// which takes just over 4.9 seconds at timeScale 1, is still off after 2.4 seconds and on
		// by 2.6.
		Run ("click boost", "enter finish", "wait 2.4");
		Assert.Equal (2f, Time.timeScale);
		Assert.False (Find ("complete").activeSelf);
		Run ("wait 0.2");
		Assert.True (Find ("complete").activeSelf);
	}

	[Fact]
	public void PauseAndResume ()
	{
		ToLevel (1);
		Run ("click onPause");
		Assert.True (Find ("pausePanel").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (AudioListener.pause);
		Assert.Contains ("AdMob banner gameplay removed", Out);
		Assert.Contains ("Unity Ads interstitial shown", Out);
		Assert.Contains ("AdMob banner com1 468x60 at BOTTOM_CENTER", Out);
		Run ("click Resume");
		Assert.False (Find ("pausePanel").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (AudioListener.pause);
		Assert.Contains ("AdMob banner com1 removed", Out);
	}

	[Fact]
	public void HomeAndNextGoToTheMainMenu ()
	{
		foreach (string button in new[] { "onHome", "Next" }) {
			Reset ();
			ToLevel (1);
			Run ("click onPause", "click " + button);
			Assert.Equal (0, Application.loadedLevel);
			Assert.Equal (1f, Time.timeScale);
			Assert.False (AudioListener.pause);
			Assert.Contains ("AdMob banner com1 removed", Out);
			// Both buttons go to build index 0, but only onHome leaves showLoading set.
			Assert.Equal (button == "onHome", GameManagr.showLoading);
		}
	}

	[Fact]
	public void RestartLoadsTheSameLevelAfresh ()
	{
		ToLevel (3);
		Run ("enter finish", "wait 5.1", "click Restart");
		// Level 3 sits at build index 3 + 4 = 7.
		Assert.Equal (7, Application.loadedLevel);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Find ("complete").activeSelf);
	}

	[Fact]
	public void PostScoreReportsOnlyWhenSignedIn ()
	{
		ToLevel (1);
		// Click passes the trailing 7 as the method's argument. Before signin, nothing reaches
		// Social.ReportScore.
		Run ("click postScore 7");
		Assert.DoesNotContain ("Social: score", Out);
		Run ("signin", "click postScore 7");
		Assert.Contains ("Social: score 7 to LEADERBOARD_ID", Out);
		Assert.Contains ("Score post Success", Out);
	}

	[Fact]
	public void CountdownEndsInTheFailPanel ()
	{
		ToLevel (1);
		Run ("wait 24.3");
		// The label reads minutes:seconds.
		Assert.Equal ("1:35", Find ("timeLabel").GetComponent<Text> ().text);
		// 48 real seconds at timeScale 2 are 96 scaled seconds, more than the 95-odd seconds left
		// on the label.
		Run ("click boost", "wait 48");
		Assert.True (Find ("Fail").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.Contains ("Heyzap interstitial shown", Out);
		Assert.Contains ("AdMob native banner com1 280x80 at BOTTOM_LEFT", Out);
		Assert.Contains ("AdMob native banner com2 280x80 at BOTTOM_RIGHT", Out);
	}

	[Fact]
	public void CrashFlagsShowTheFailPanel ()
	{
		ToLevel (1);
		// Set writes the public static bool through reflection. The particles show within one
		// frame, and the Fail panel shows only later, within the following second.
		Run ("set Timer.failed true", "wait 0.1");
		Assert.True (Find ("carParticle").activeSelf);
		Assert.True (Find ("carParticle1").activeSelf);
		Assert.False (Find ("Fail").activeSelf);
		Run ("wait 1");
		Assert.True (Find ("Fail").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Reset ();
		ToLevel (1);
		// This flag shows the Fail panel within one frame.
		Run ("set GameManagr.fail true", "wait 0.1");
		Assert.True (Find ("Fail").activeSelf);
	}

	[Fact]
	public void FallShowsTheFailPanel ()
	{
		ToLevel (1);
		Run ("enter fall");
		Assert.True (Find ("Fail").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.Contains ("AdMob banner gameplay removed", Out);
		Assert.Contains ("Heyzap interstitial shown", Out);
		Assert.Contains ("AdMob banner com1 468x60 at BOTTOM_CENTER", Out);
	}

	[Fact]
	public void ScoreLabelShowsTheStoredScore ()
	{
		ToLevel (1);
		Assert.Equal ("0", Find ("scoreLabel").GetComponent<Text> ().text);
		PlayerPrefs.SetInt ("score", 42);
		// The label is refreshed from PlayerPrefs while the level runs, so a value changed from
		// outside appears after one frame.
		Run ("wait 0.1");
		Assert.Equal ("42", Find ("scoreLabel").GetComponent<Text> ().text);
	}

	[Fact]
	public void RotateTurnsAHundredDegreesASecond ()
	{
		ToLevel (1);
		float before = Find ("coin").transform.eulerAngles.y;
		Run ("wait 1");
		// 10 frames of 0.1 seconds at 100 degrees a second give 100 degrees, with a range for
		// float error. before is at most about 30 degrees, since the level loaded no more than 0.3
		// seconds earlier, so the % 360 in Transform.Rotate does not wrap the angle.
		Assert.InRange (Find ("coin").transform.eulerAngles.y - before, 99.9f, 100.1f);
	}

	[Theory]
	[InlineData ("enter finish|wait 5.1|click panel", "AdMob banner com1")]
	[InlineData ("click onPause|click Resume|click onPause", "AdMob banner com1")]
	[InlineData ("wait 121", "AdMob native banner com1")]
	[InlineData ("enter fall|enter fall", "AdMob banner com1")]
	[InlineData ("click onHome|wait 5", "AdMob banner mainAd")]
	public void BoughtAdRemovalStopsInterstitialsButNotBanners (string commands, string banner)
	{
		ToLevel (1);
		// ADSUNLOCK is set only after the level has started, so each path is checked with the
		// value as it reads at that time.
		PlayerPrefs.SetInt ("ADSUNLOCK", 1);
		// Each row is one path, with its commands split on |: complete then panel, pause twice,
		// the countdown running out, falling twice, or Home back to the menu.
		Run (commands.Split ('|'));
		Assert.DoesNotContain ("interstitial shown", Out);
		Assert.DoesNotContain ("loadingAd", Out);
		Assert.Contains (banner, Out);
	}

	[Theory]
	[InlineData ("enter finish|wait 5.1|click panel", "Heyzap", "Unity Ads")]
	[InlineData ("click onPause|click Resume|click onPause", "Unity Ads", "Heyzap")]
	[InlineData ("wait 121", "Heyzap", "Unity Ads")]
	[InlineData ("enter fall|enter fall", "Heyzap", "Unity Ads")]
	public void EachPathFallsBackInItsOrderAndShowsOneInterstitial (string commands, string first, string second)
	{
		string[] order = { first, second, "StartApp" };
		for (int usedUp = 0; usedUp < 3; usedUp++) {
			Reset ();
			ToLevel (1);
			// The first usedUp networks in the order are used up by showing their ad directly, so
			// the path has to fall through to the next one. For example, with usedUp 2 on the
			// pause row, Unity Ads and Heyzap are used up and StartApp is expected.
			for (int i = 0; i < usedUp; i++) {
				// In the first two places, any name other than Heyzap is Unity Ads. StartApp is
				// never used up, so it stays the last fallback.
				if (order[i] == "Heyzap")
					Heyzap.HZInterstitialAd.Show ();
				else
					Advertisement.Show ();
			}
			// Showing the ads directly prints their lines, so those lines are dropped here to
			// leave Count seeing only what the path shows.
			Clear ();
			Run (commands.Split ('|'));
			Assert.Equal (1, Count ("interstitial shown"));
			Assert.Contains (order[usedUp] + " interstitial shown", Out);
		}
	}
}
