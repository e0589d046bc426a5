// Stand-in for the Unity engine's frame loop, not the engine itself. It loads a scene by build index
// from the table that the start hands in, calls the scripts' Awake, Start and Update, runs Invoke
// timers on scaled time and delivers trigger entries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Engine
{
	// Build index to the scene's name and the code that builds its objects.
	public static readonly Dictionary<int, (string name, Action build)> Scenes = new Dictionary<int, (string name, Action build)> ();
	// The loaded scene's objects.
	public static readonly List<GameObject> Objects = new List<GameObject> ();
	internal static int loaded, pending = -1;
	internal static string loadedName;
	static double time;
	static readonly List<(MonoBehaviour script, string method, double due)> invokes = new List<(MonoBehaviour script, string method, double due)> ();

	// Drops the old scene's objects and pending Invokes, builds the new one and calls Awake for the
	// scripts of its active objects. Statics and PlayerPrefs stay.
	public static void Load (int index)
	{
		pending = -1;
		(string name, Action build) scene;
		if (!Scenes.TryGetValue (index, out scene)) {
			Console.WriteLine ("build index " + index + " holds no scene");
			return;
		}
		Objects.Clear ();
		invokes.Clear ();
		loaded = index;
		loadedName = scene.name;
		scene.build ();
		foreach (MonoBehaviour script in Scripts (false))
			Call (script, "Awake");
	}

	// One frame of the given seconds: Start once before a script's first Update, Update for enabled
	// scripts on active objects (also while time is frozen), then the Invokes that are due.
	public static void Frame (float seconds)
	{
		Time.deltaTime = seconds * Time.timeScale;
		time += Time.deltaTime;
		foreach (MonoBehaviour script in Scripts (true).Where (s => !s.started)) {
			script.started = true;
			Call (script, "Start");
		}
		foreach (MonoBehaviour script in Scripts (true))
			Call (script, "Update");
		foreach (var invoke in invokes.Where (i => i.due <= time).OrderBy (i => i.due).ToList ()) {
			invokes.Remove (invoke);
			Call (invoke.script, invoke.method);
		}
		EndFrame ();
	}

	// A scene asked for by LoadScene or LoadLevel is loaded here, at the end of the frame.
	public static void EndFrame ()
	{
		if (pending >= 0)
			Load (pending);
	}

	public static void Enter (GameObject trigger, Collider other)
	{
		foreach (MonoBehaviour script in trigger.GetComponents<MonoBehaviour> ())
			Call (script, "OnTriggerEnter", other);
	}

	internal static void Invoke (MonoBehaviour script, string method, float delay)
	{
		invokes.Add ((script, method, time + delay));
	}

	static List<MonoBehaviour> Scripts (bool enabledOnly)
	{
		return Objects.Where (o => o.activeSelf).SelectMany (o => o.GetComponents<MonoBehaviour> ()).Where (s => s.enabled || !enabledOnly).ToList ();
	}

	static void Call (MonoBehaviour script, string method, params object[] args)
	{
		MethodInfo found = script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (found != null)
			found.Invoke (script, args.Length == 0 ? null : args);
	}
}
