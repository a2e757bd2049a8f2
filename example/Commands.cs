// The engine's part that a player's input plays: button clicks, keys, the stick, the network,
// launchers spawning pooled prefabs and the physics reporting a touch; and what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

public static class Commands
{
	static readonly Dictionary<string, Transform> spawned = new Dictionary<string, Transform> ();

	// What an NGUI button does: sends handler(the button) to the active object that has it.
	public static void Click (string handler, string button)
	{
		foreach (GameObject go in Engine.Objects)
			if (go.activeInHierarchy && Takes (go, handler)) {
				GameObject sender = new GameObject (button);
				Engine.MakeAsset (sender);
				go.SendMessage (handler, sender);
				return;
			}
		Console.WriteLine ("no active object takes " + handler);
	}

	static bool Takes (GameObject go, string handler)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour> ())
			if (mb.GetType ().GetMethod (handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
				return true;
		return false;
	}

	// A launcher: the pooled prefab appears at the hero.
	public static Transform Spawn (string prefab)
	{
		Transform hero = GameObject.FindGameObjectWithTag ("Player").transform;
		return spawned[prefab] = PoolManager.Pools["SkillCache"].Spawn (prefab, hero.position, hero.rotation);
	}

	// The first (or the newest) active object of that name, a spawned one ("name(Clone)") first.
	public static GameObject Find (string name, bool newest = false)
	{
		foreach (string wanted in new string[] { name + "(Clone)", name })
			foreach (GameObject go in newest ? System.Linq.Enumerable.Reverse (Engine.Objects) : Engine.Objects)
				if (go.activeInHierarchy && go.name == wanted)
					return go;
		return null;
	}

	// The physics report: the most recently spawned object of that name touches the active object
	// named target, else the first active object with that tag.
	public static void Hit (string name, string target)
	{
		Transform last;
		GameObject mover = spawned.TryGetValue (name, out last) && last.gameObject.activeInHierarchy ? last.gameObject : Find (name, true);
		GameObject other = Find (target) ?? GameObject.FindGameObjectWithTag (target);
		if (mover == null || other == null)
			Console.WriteLine ("nothing to hit: " + name + " -> " + target);
		else
			Engine.Trigger (mover, other);
	}

	public static string Path (GameObject go)
	{
		Transform parent = go.transform.parent;
		return parent == null ? go.name : Path (parent.gameObject) + "/" + go.name;
	}

	public static void Show ()
	{
		foreach (GameObject go in Engine.Objects) {
			if (!go.activeInHierarchy)
				continue;
			UILabel label = go.GetComponent<UILabel> ();
			UISprite sprite = go.GetComponent<UISprite> ();
			UISlider slider = go.GetComponent<UISlider> ();
			if (label != null)
				Console.WriteLine (Path (go) + ": " + label.text);
			if (sprite != null && sprite.spriteName.Length > 0)
				Console.WriteLine (Path (go) + " [" + sprite.spriteName + "]");
			if (slider != null)
				Console.WriteLine (Path (go) + " = " + slider.value.ToString ("0.00"));
		}
	}

	public static void Inspect (string name)
	{
		GameObject go = Find (name);
		if (go == null) {
			Console.WriteLine ("no active object " + name);
			return;
		}
		Console.WriteLine (Path (go) + " (" + go.tag + ")");
		foreach (Component c in go.GetComponents<Component> ()) {
			Console.WriteLine ("  " + c.GetType ().Name);
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				if (f.DeclaringType == typeof (UnityEngine.Object))
					continue;
				object v = f.GetValue (c);
				Console.WriteLine ("    " + f.Name + " = " + (v is UnityEngine.Object ? ((UnityEngine.Object)v).name : v));
			}
		}
	}

	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	// The words from index on, as one name that may hold spaces.
	static string Rest (string[] w, int index) { return string.Join (" ", w, index, w.Length - index); }

	// One typed command; the game then runs on a frame, as it would under the engine.
	public static void Execute (string line)
	{
		string[] w = line.Split (new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		switch (w[0]) {
		case "click":
			Click (w[1], w[2]);
			break;
		case "wait":
			Engine.Run (Number (w[1]));
			return;
		case "key":
			Engine.PressKey ((KeyCode)Enum.Parse (typeof (KeyCode), w[1]));
			break;
		case "axis":
			Engine.SetAxes (Number (w[1]), Number (w[2]));
			break;
		case "stick":
			foreach (GameObject go in Engine.Objects)
				if (go.GetComponent<NGUIJoystick> () != null)
					go.GetComponent<NGUIJoystick> ().position = new Vector2 (Number (w[1]), Number (w[2]));
			break;
		case "net":
			Engine.SetReachability (w[1] == "on");
			break;
		case "spawn":
			Spawn (w[1]);
			break;
		case "hit":
			Hit (string.Join (" ", w, 1, w.Length - 2), w[w.Length - 1]);
			break;
		case "magic":
			HealthControl.GetInstance ().UseMagic (int.Parse (w[1]), Rest (w, 2));
			break;
		case "show":
			Show ();
			return;
		case "inspect":
			Inspect (Rest (w, 1));
			return;
		default:
			Console.WriteLine ("commands: click <Handler> <Button>, wait <s>, key <KeyCode>, axis <h> <v>, stick <x> <y>, net on|off, spawn <prefab>, magic <mana> [skill], hit <object> <target>, show, inspect <name>");
			return;
		}
		Engine.Step ();
	}
}
