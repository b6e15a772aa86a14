using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and an empty PlayerPrefs file, with MainMenu loaded, and
/// plays through the example's scenes and commands.
/// </summary>
public abstract class GameTest : IDisposable {
	readonly string prefs = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".txt");

	protected GameTest () {
		Scenes.Register ();
		Launch ();
	}

	/// <summary>A new launch of the game, keeping the saved progress.</summary>
	protected void Launch () {
		Engine.Reset ();
		GameSaveData.Instance = new GameSaveData ();
		PlayerPrefs.path = prefs;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		SceneManager.LoadScene (0);
		Engine.Frame ();
		Engine.Frame ();
	}

	public void Dispose () { File.Delete (prefs); }

	protected static void Run (params string[] commands) {
		foreach (string command in commands) Commands.Run (command);
	}

	/// <summary>What the game prints to the console while the commands run.</summary>
	protected static string Log (params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			Run (commands);
			Debug.Flush ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	protected static GameObject Find (string name) { return Commands.Find (name); }

	protected static bool Exists (string name) { return Engine.objects.Exists (g => g.name == name); }

	protected static T Get<T> (string name) { return Find (name).GetComponent<T> (); }

	protected static GameManager Manager { get { return GameManager.Instance; } }

	/// <summary>Chooses the level on the level selection screen and lets the bays find the car.</summary>
	protected static void PlayLevel (int level) {
		if (level > 1) PlayerPrefs.SetInt (AppConstants.LEVEL_COUNTER_TO_UNLOCK, level);
		Run ("load LevelSelection", "wait 0.1", "click Level" + level + "Button", "wait 2.5");
	}

	/// <summary>Level 1's pickup bay: drive onto its markers and wait for the cargo swap.</summary>
	protected static void Pickup () { Run ("drive PlayerCar 0 20 1", "wait 9"); }
}
