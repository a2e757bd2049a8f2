using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the game as the example does: the same scenes, clicks and frames, with saved data in a
// folder of its own; a test fails on any exception or unreceived message the engine reported.
public abstract class GameTest : IDisposable
{
	readonly string dataPath = Path.Combine (Path.GetTempPath (), "herodefence-" + Guid.NewGuid ());
	readonly TextWriter realOut = Console.Out;
	protected readonly StringWriter console = new StringWriter ();

	protected GameTest ()
	{
		Console.SetOut (console);
		GameConfig.currentRole = 1;
		GameConfig.isFirstLoad = true;
		GameConfig.isSound = true;
		GameConfig.GameOver = false;
		GameConfig.isPause = false;
		GameConfig.stateBuffer = false;
		GameConfig.bufferTime = 0;
		GameConfig.BossCount = 0;
		GlobalVariable.productList.Clear ();
		Start ();
	}

	// A new run of the program: only what was saved is kept.
	protected void Start ()
	{
		Engine.Reset (dataPath);
		UnityEngine.Random.InitState (7);
		Scenes.Register ();
		Engine.LoadScene (0);
		Engine.Step ();
	}

	protected void Play (int role = 1)
	{
		GameConfig.currentRole = role;
		Engine.LoadScene (1);
		Engine.Step ();
		Click ("HelpClick", "Close");
	}

	protected static void Click (string handler, string button)
	{
		Commands.Click (handler, button);
		Engine.Step ();
	}

	protected static void Wait (float seconds) { Engine.Run (seconds); }

	protected static void Jewels (int count) { GameData.SetInt ("PlayerJewel", count); }

	protected static GameObject Obj (string path)
	{
		foreach (GameObject go in Engine.Objects)
			if (Commands.Path (go) == path)
				return go;
		throw new ArgumentException ("no object " + path);
	}

	protected static string Label (string path) { return Obj (path).GetComponent<UILabel> ().text; }

	protected static string Sprite (string path) { return Obj (path).GetComponent<UISprite> ().spriteName; }

	protected static HealthAI Enemy (bool boss = false)
	{
		foreach (GameObject go in GameObject.FindGameObjectsWithTag ("Enemy"))
			if (go.GetComponent<HealthAI> ().isBoss == boss)
				return go.GetComponent<HealthAI> ();
		return null;
	}

	// The knight's flying sword, thrown at the enemy until it falls.
	protected static void Kill (HealthAI enemy)
	{
		GameObject sword = Commands.Spawn ("KnightSkillWeaponX").gameObject;
		Engine.Step ();
		for (int i = 0; i < 1000 && enemy.gameObject.activeSelf; i++)
			Engine.Trigger (sword, enemy.gameObject);
	}

	protected static void ClearWave ()
	{
		while (Enemy () != null)
			Kill (Enemy ());
	}

	public void Dispose ()
	{
		Console.SetOut (realOut);
		Time.timeScale = 1;
		Assert.Empty (Engine.Errors);
	}
}
