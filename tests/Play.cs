using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the game through the start, with nothing saved, and presses buttons as a player.</summary>
public abstract class Play {
	protected readonly StringWriter log = new StringWriter ();

	protected Play () {
		Console.SetError (log);
		PlayerPrefs.DeleteAll ();
		Application.quit = false;
		Program.Boot ();
	}

	/// <summary>A button press, wait, show or prefs, as typed at the start; fails on an unknown object or an error.</summary>
	protected static string Press (string line) {
		string said = Program.Command (line);
		Assert.False (said.StartsWith ("no ") || said.StartsWith ("error"), said);
		return said;
	}

	protected static T Get<T> (string name) {
		GameObject g = GameObject.Find (name);
		Assert.True (g != null, name + " is not shown");
		return g.GetComponent<T> ();
	}

	protected static bool Shown (string name) {
		return GameObject.Find (name) != null;
	}
}
