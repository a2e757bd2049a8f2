using UnityEngine;
/// <summary>
/// A buff or skill icon that goes when its time is over.
/// </summary>
public class DurationDisplay : MonoBehaviour {
	public float time;

	void Update () {
		time -= Time.deltaTime;
		if (time <= 0)
			Destroy (gameObject);
	}
}
