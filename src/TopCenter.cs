/*
 * Lazily creates one shared instance. Each ReportScore fetches the current activity from
 * UnityPlayer and calls its reportScore method with the score.
 */
using UnityEngine;
/// <summary>
/// The phone's leaderboard, through the Java bridge.
/// </summary>
public class TopCenter {
	private static TopCenter instance = null;

	public static TopCenter GetInstance () {
		if (instance == null)
			instance = new TopCenter ();
		return instance;
	}

	public void ReportScore (int score) {
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("reportScore", score);
	}
}
