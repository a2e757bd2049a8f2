/*
 * Pooled slow projectile. On its first Update after spawning, it aims along the player's facing
 * from the IceBall child and drifts forward at 2.5 units per second for 6 seconds before
 * despawning to SkillCache. Meanwhile it spawns a pooled iceBallBase every 0.15 seconds and plays
 * the ice ball sound every 0.3 seconds.
 */
using UnityEngine;
using PathologicalGames;

public class SkillIceStar : MonoBehaviour {
    GameObject player;
	bool isOnce;
	float hitTime;
	float soundTime;
	float durationTime =6;

	void Start () {
	
	}
	

	void Update () {
		if(!isOnce){
			if(player ==null){
				player = GameObject.FindGameObjectWithTag("Player");
			}
			gameObject.transform.forward = player.transform.forward;
			gameObject.transform.position = player.transform.FindChild("IceBall").transform.position;
			isOnce = true;
		}

		gameObject.rigidbody.velocity = gameObject.transform.forward*2.5f;

		durationTime -=Time.deltaTime;
		if(durationTime<=0){
			PoolManager.Pools["SkillCache"].Despawn(transform);
			isOnce =false;
			durationTime =6;
		}

        if (Time.time - hitTime > 0.15f)
        {
			PoolManager.Pools["SkillCache"].Spawn("iceBallBase",gameObject.transform.position,gameObject.transform.rotation);
			hitTime = Time.time;
		}

		if(Time.time - soundTime>0.3f){
			GameAudioManger.playerAudio.MageIceBall();
			soundTime=Time.time;
		}
	}
}
