/*
 * Enemy projectile that moves forward at 15 units per second. On contact it applies its public
 * damage to the player through HealthControl or to the castle through CastleControl. It returns to
 * the SkillCache pool on a hit or after 2 seconds.
 */
using UnityEngine;
using PathologicalGames;

public class MonsterFireBall : MonoBehaviour {

	bool isOnce;
	public float damage;
	HealthControl hc;
	CastleControl cc;
	float durationTime =2;

	void Start () {
		hc = HealthControl.GetInstance();
		cc =CastleControl.GetInstance ();
	}

	void Update () {
		transform.Translate(Vector3.forward*Time.deltaTime*15);

		durationTime -=Time.deltaTime;
		if(durationTime<=0){
			PoolManager.Pools["SkillCache"].Despawn(transform);
			durationTime =2;
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag.Equals("Player")){
			hc.PlayerHit(damage);
            // Despawns only while still active, and resets the timer so a reused instance gets its
            // full 2 seconds.
            if (transform.gameObject.activeInHierarchy)
            {
                PoolManager.Pools["SkillCache"].Despawn(transform);
                durationTime =2;
            }
		}
		if(col.gameObject.tag.Equals("Castle")){
			cc.CastleHit(damage);
            if (transform.gameObject.activeInHierarchy)
            {
                PoolManager.Pools["SkillCache"].Despawn(transform);
                durationTime =2;
            }
		}
	}
}
