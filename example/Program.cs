// The start: does the engine's part for the game's scripts and no more. It hands the scene table to
// the engine stand-in, loads build index 0 and reads one command a line from standard input:
// wait S, click NAME [n], enter OBJECT, set Class.field true|false, signin, show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	// Seconds of one frame.
	const float Step = 0.1f;

	public static void Main ()
	{
		Open ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Command (line);
	}

	// Fills the scene table and loads the main menu. Nothing loads 2 to 4, so they hold nothing.
	public static void Open ()
	{
		Engine.Scenes[0] = ("mainMenu", MainMenu);
		Engine.Scenes[1] = ("levelSelection", LevelSelection);
		for (int n = 1; n <= 10; n++)
			Engine.Scenes[n + 4] = ("level" + n, Level);
		Engine.Load (0);
	}

	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		float seconds;
		bool value;
		if (verb == "wait" && words.Length == 2 && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			for (int frame = (int)Math.Round (seconds / Step); frame > 0; frame--)
				Engine.Frame (Step);
		} else if (verb == "click" && (words.Length == 2 || words.Length == 3)) {
			int number;
			int.TryParse (words.Length == 3 ? words[2] : "0", out number);
			Click (words[1], number);
		} else if (verb == "enter" && words.Length == 2) {
			Enter (words[1]);
		} else if (verb == "set" && words.Length == 3 && bool.TryParse (words[2], out value)) {
			Set (words[1], value);
		} else if (verb == "signin" && words.Length == 1) {
			Social.localUser.Authenticate (success => Console.WriteLine ("signed in"));
		} else if (verb == "show" && words.Length == 1) {
			Show ();
		} else if (verb != "") {
			Console.WriteLine ("unknown command: " + line);
		}
		// A button press or trigger entry happens within a frame, so a scene it asks for loads now.
		Engine.EndFrame ();
	}

	// Presses a button: the current scene's public method of that name.
	static void Click (string name, int number)
	{
		foreach (MonoBehaviour script in Engine.Objects.SelectMany (o => o.GetComponents<MonoBehaviour> ())) {
			MethodInfo method = script.GetType ().GetMethod (name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method != null) {
				method.Invoke (script, method.GetParameters ().Length == 0 ? null : new object[] { number });
				return;
			}
		}
		Console.WriteLine ("no button " + name + " in this scene");
	}

	// The Player car enters the trigger of the named object.
	static void Enter (string name)
	{
		GameObject trigger = Engine.Objects.Find (o => o.name == name && o.activeSelf);
		GameObject car = Engine.Objects.Find (o => o.tag == "Player");
		if (trigger == null || car == null)
			Console.WriteLine ("no trigger " + name + " for the car in this scene");
		else
			Engine.Enter (trigger, car.GetComponent<Collider> ());
	}

	// Stands for another game script setting a public static flag.
	static void Set (string flag, bool value)
	{
		string[] parts = flag.Split ('.');
		System.Type type = parts.Length == 2 ? typeof(GameManagr).Assembly.GetType (parts[0]) : null;
		FieldInfo field = type == null ? null : type.GetField (parts[1], BindingFlags.Public | BindingFlags.Static);
		if (field == null || field.FieldType != typeof(bool))
			Console.WriteLine ("no flag " + flag);
		else
			field.SetValue (null, value);
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + Application.loadedLevelName + " (" + Application.loadedLevel + "), timeScale " + Time.timeScale + ", audio " + (AudioListener.pause ? "paused" : "on"));
		foreach (GameObject o in Engine.Objects) {
			string line = "  " + o.name + (o.activeSelf ? " on" : " off");
			Text label = o.GetComponent<Text> ();
			if (label != null)
				line += ", text \"" + label.text + "\"";
			Image bar = o.GetComponent<Image> ();
			if (bar != null)
				line += ", fill " + bar.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture);
			foreach (MonoBehaviour script in o.GetComponents<MonoBehaviour> ().Where (s => s.enabled))
				line += ", " + script.GetType ().Name;
			if (o.transform.eulerAngles.ToString () != new Vector3 ().ToString ())
				line += ", rotation " + o.transform.eulerAngles;
			if (o.transform.position.ToString () != new Vector3 ().ToString ())
				line += ", position " + o.transform.position;
			Rigidbody body = o.GetComponent<Rigidbody> ();
			if (body != null)
				line += ", constraints " + body.constraints;
			Console.WriteLine (line);
		}
	}

	static GameObject Make (string name, bool active = true)
	{
		GameObject made = new GameObject (name);
		made.SetActive (active);
		return made;
	}

	static void MainMenu ()
	{
		mainMenu menu = Make ("mainMenu").AddComponent<mainMenu> ();
		menu.mainpanel = Make ("mainpanel", false);
		menu.panelSettings = Make ("panelSettings", false);
		menu.soundOn = Make ("soundOn");
		menu.soundoff = Make ("soundoff", false);
		menu.Loading = Make ("Loading");
		menu.fillImage = Make ("bar").AddComponent<Image> ();
	}

	static void LevelSelection ()
	{
		levelSelection picker = Make ("levelSelection").AddComponent<levelSelection> ();
		for (int n = 2; n <= 10; n++)
			typeof(levelSelection).GetField ("L" + n).SetValue (picker, Make ("L" + n));
		picker.Loading = Make ("Loading");
		picker.fillImage = Make ("bar").AddComponent<Image> ();
	}

	// Every level has the same objects; the scene's name tells GameManagr which level it is.
	static void Level ()
	{
		GameManagr game = Make ("finish").AddComponent<GameManagr> ();
		game.complete = Make ("complete", false);
		game.pausePanel = Make ("pausePanel", false);
		game.Fail = Make ("Fail", false);
		game.car = Car ("car", 0);
		game.car.tag = "Player";
		game.car.AddComponent<Collider> ();
		game.carr = Car ("carr", 3);
		game.Rcc = Make ("Rcc");
		game.Rcc.transform.position = new Vector3 (0, 2, -6);
		game.Rcc.AddComponent<RCCCarCamera> ();
		camraRotate orbit = game.Rcc.AddComponent<camraRotate> ();
		orbit.enabled = false;
		orbit.target = game.car.transform;
		game.blackLeft = Make ("blackLeft");
		game.blackRight = Make ("blackRight");
		game.orangeLeft = Make ("orangeLeft");
		game.orangeRight = Make ("orangeRight");
		game.particleS = Make ("particleS");

		Timer timer = Make ("timer").AddComponent<Timer> ();
		timer.times = Make ("timeLabel").AddComponent<Text> ();
		timer.carParticle = Make ("carParticle", false);
		timer.carParticle1 = Make ("carParticle1", false);
		timer.fail = game.Fail;
		Make ("fall").AddComponent<levelFail> ().fail = game.Fail;
		Make ("score").AddComponent<Score> ().score = Make ("scoreLabel").AddComponent<Text> ();
		Make ("coin").AddComponent<Rotate> ();
	}

	static GameObject Car (string name, float x)
	{
		GameObject car = Make (name);
		car.transform.position = new Vector3 (x, 0, 0);
		car.AddComponent<Rigidbody> ();
		return car;
	}
}
