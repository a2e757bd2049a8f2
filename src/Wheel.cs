using UnityEngine;

public class Wheel : MonoBehaviour {
	public Vector3 vector;
	
	// Update is called once per frame
	void Update () {
		// Rotates in local space at vector times 60 degrees per second, e.g. (0,1,0) turns 60
		// degrees per second around y.
		transform.Rotate( vector * 60 * Time.deltaTime);
	}

}
