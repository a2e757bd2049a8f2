/*
 * The first GetInstance call builds one shared AudioSource and the two nested players, whose
 * methods all start or stop that same source.
 */
using UnityEngine;
/// <summary>
/// The hero's and the enemies' sounds, played only while sound is on. The clips are blank
/// placeholders.
/// </summary>
public class GameAudioManger {
	public static PlayerAudio playerAudio;
	public static EnemyAudio enemyAudio;
	private static GameAudioManger instance = null;
	private static AudioSource source;

	public static GameAudioManger GetInstance () {
		if (instance == null) {
			instance = new GameAudioManger ();
			source = new GameObject ("GameAudio").AddComponent<AudioSource> ();
			playerAudio = new PlayerAudio ();
			enemyAudio = new EnemyAudio ();
		}
		return instance;
	}

	/// <summary>
	/// Only drops the instance. The next GetInstance builds a new GameAudio object and replaces
	/// playerAudio and enemyAudio.
	/// </summary>
	public static void Clear () {
		instance = null;
	}

	/// <summary>
	/// source stays null until GetInstance has run, so the nested players need that call first.
	/// </summary>
	static void Play () {
		if (GameConfig.isSound)
			source.Play ();
	}

	public class PlayerAudio {
		public void MageIceBall () {
			Play ();
		}

		public void PlayerStoreSound (bool isSuccess) {
			Play ();
		}

		public void PlayerLevelUp () {
			Play ();
		}

		public void PlayerStopRunSound () {
			source.Stop ();
		}

		public void PlayerUsePoint () {
			Play ();
		}
	}

	public class EnemyAudio {
		public void InitSound () {
			Play ();
		}
	}
}
