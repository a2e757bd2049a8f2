/*
 * Pooled effect. On its first Update after spawning, it copies the player's facing and the Hammer
 * child's position, then despawns to SkillCache after 5 seconds and resets for reuse.
 */
using UnityEngine;
using PathologicalGames;

public class PriestSkillHammer : MonoBehaviour {
    GameObject player;
	bool isOnce;
    float durationTime = 5f;

	void Start () {
	
	}
	

	void Update () {
		if(!isOnce){
			if(player ==null){
				player = GameObject.FindGameObjectWithTag("Player");
			}
			gameObject.transform.forward = player.transform.forward;
			gameObject.transform.position = player.transform.FindChild("Hammer").transform.position;
			isOnce = true;
		}

		durationTime -=Time.deltaTime;
		if(durationTime<=0){
			PoolManager.Pools["SkillCache"].Despawn(transform);
			isOnce =false;
			durationTime =5f;
		}
	}
}
