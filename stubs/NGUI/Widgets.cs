// Stand-in for NGUI, the UI kit the game's screens are built with: the widgets' values the scripts
// set and read, the tweens (moving a value to its target over a duration), NGUITools' volume and
// Localization over the game's language file.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public int fontSize = 20;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
	public float fillAmount = 1;
}

public class UISlider : MonoBehaviour
{
	public float value = 1;
}

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
}

public class UILocalize : MonoBehaviour
{
	public string key;
}

public static class NGUITools
{
	public static float soundVolume = 1;
}

// Reads the "key = value" lines of Resources/Localization.txt; a missing key reads as itself.
public class Localization
{
	static Localization current;
	readonly Dictionary<string, string> words = new Dictionary<string, string> ();

	public static Localization instance {
		get {
			if (current == null) {
				current = new Localization ();
				TextAsset file = Resources.Load ("Localization") as TextAsset;
				foreach (string line in file.text.Split ('\n')) {
					int eq = line.IndexOf ('=');
					if (eq > 0)
						current.words[line.Substring (0, eq).Trim ()] = line.Substring (eq + 1).Trim ();
				}
			}
			return current;
		}
	}

	public string Get (string key)
	{
		string value;
		return words.TryGetValue (key, out value) ? value : key;
	}
}
