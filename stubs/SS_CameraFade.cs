// Stand-in for the screen fader of an effects pack: nothing is drawn; the fade takes its delay
// and duration in game time, then runs the callback.
using UnityEngine;

public class SS_CameraFade : MonoBehaviour
{
	float remaining;
	System.Action finished;

	public static void StartAlphaFade (Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, System.Action OnFadeFinish = null)
	{
		SS_CameraFade fade = new GameObject ("SS_CameraFade").AddComponent<SS_CameraFade> ();
		fade.remaining = fadeDelay + fadeDuration;
		fade.finished = OnFadeFinish;
	}

	void Update ()
	{
		remaining -= Time.deltaTime;
		if (remaining <= 0) {
			if (finished != null)
				finished ();
			Destroy (gameObject);
		}
	}
}
