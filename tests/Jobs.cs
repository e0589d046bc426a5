using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The jobs of the game, played through the start's scene table and commands.
public class Jobs
{
	readonly StringWriter output = new StringWriter ();

	// Statics outlive a test, so each test starts from the same state at the main menu.
	public Jobs ()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		GameManagr.showLoading = false;
		GameManagr.fail = false;
		Timer.failed = false;
		foreach (string key in new[] { "ADSUNLOCK", "sound", "Player", "score", "level1", "level2", "level3", "level4", "level5", "level6", "level7", "level8", "level9", "level10" })
			PlayerPrefs.SetInt (key, 0);
		foreach (string banner in new[] { "mainAd", "loadingAd", "levels", "loading3", "gameplay", "com1", "com2" })
			admob.Admob.Instance ().removeBanner (banner);
		Console.SetOut (output);
		Program.Open ();
	}

	string Out { get { return output.ToString (); } }

	void Run (params string[] lines)
	{
		foreach (string line in lines)
			Program.Command (line);
	}

	static GameObject Find (string name)
	{
		return Engine.Objects.Find (o => o.name == name);
	}

	[Fact]
	public void PlayOpensTheLevelPicker ()
	{
		Run ("wait 5", "click Play");
		Assert.Equal ("levelSelection", Application.loadedLevelName);
		Assert.Contains ("AdMob banner mainAd removed", Out);
	}

	[Fact]
	public void BackReturnsToTheMainMenu ()
	{
		Run ("wait 5", "click Play", "wait 1", "click back");
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (Find ("Loading").activeSelf);
		Assert.Contains ("AdMob banner levels removed", Out);
	}
}
