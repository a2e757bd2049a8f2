// The engine's part: loads scene 0 and turns typed commands into input, frames and reports.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Engine.Reset (Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "HeroDefence"));
		Scenes.Register ();
		Engine.LoadScene (0);
		Engine.Step ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Commands.Execute (line);
			} catch (Exception e) {
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
		}
	}
}
