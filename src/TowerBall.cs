/*
 * Tower shot that flies forward at 25 units per second and plays sound only when
 * GameConfig.isSound is on. On hitting an enemy it spawns the TowerBoom prefab in its place and
 * destroys itself.
 */
using UnityEngine;

public class TowerBall : MonoBehaviour {
	GameObject boom;
	void Start () {
		boom =Resources.Load("Magic/TowerBoom")as GameObject;
		if(!GameConfig.isSound){
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
		else{
			gameObject.GetComponent<AudioSource>().enabled = true;
		}
	}
	

	void Update () {
		gameObject.rigidbody.velocity =  gameObject.transform.forward*25;
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag.Equals("Enemy")) {
			Instantiate(boom,gameObject.transform.position,gameObject.transform.rotation);
			Destroy(gameObject);

		}
	}
}
