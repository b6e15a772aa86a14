// The start: registers the scenes, loads scene 0 (MainMenu), then plays from typed commands, one a
// line, until the end of input. See README.md for the commands.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
	public static void Main () {
		Scenes.Register ();
		SceneManager.LoadScene (0);
		Engine.Frame ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Commands.Say ("> " + line);
			Commands.Run (line);
		}
		Debug.Flush ();
	}
}
