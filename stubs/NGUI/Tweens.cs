// Stand-in for NGUI's tweens: Begin moves a value of the object to the target over the duration
// in game time, at once for a duration of 0.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration;
	float elapsed;

	protected abstract void Sample (float factor);

	protected static T Prepare<T> (GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T> () ?? go.AddComponent<T> ();
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	protected void Play ()
	{
		if (duration <= 0) {
			Sample (1);
			enabled = false;
		}
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float factor = Mathf.Clamp (elapsed / duration, 0, 1);
		Sample (factor);
		if (factor >= 1)
			enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public static TweenPosition Begin (GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Prepare<TweenPosition> (go, duration);
		t.from = go.transform.localPosition;
		t.to = pos;
		t.Play ();
		return t;
	}

	protected override void Sample (float f) { transform.localPosition = Vector3.Lerp (from, to, f); }
}

public class TweenRotation : UITweener
{
	public Quaternion from, to;

	public static TweenRotation Begin (GameObject go, float duration, Quaternion rot)
	{
		TweenRotation t = Prepare<TweenRotation> (go, duration);
		t.from = go.transform.localRotation;
		t.to = rot;
		t.Play ();
		return t;
	}

	protected override void Sample (float f) { transform.localRotation = Quaternion.Slerp (from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale t = Prepare<TweenScale> (go, duration);
		t.from = go.transform.localScale;
		t.to = scale;
		t.Play ();
		return t;
	}

	protected override void Sample (float f) { transform.localScale = Vector3.Lerp (from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from, to, value = 1;

	public static TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha t = Prepare<TweenAlpha> (go, duration);
		// The alpha lives only in value, which starts at 1 on a new tween, and no widget is faded
		// here. NGUI's TweenAlpha instead reads and sets the widget's alpha.
		t.from = t.value;
		t.to = alpha;
		t.Play ();
		return t;
	}

	protected override void Sample (float f) { value = from + (to - from) * f; }
}
