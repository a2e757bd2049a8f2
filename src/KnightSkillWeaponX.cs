/*
 * Pooled projectile. On its first Update after spawning, it aims along the player's facing from
 * the BODY001 child and fixes its damage. It then flies forward at 30 units per second and damages
 * every enemy it passes through. After 3 seconds it despawns to the SkillCache pool and resets
 * isOnce and its timer, so the next spawn re-aims.
 */
using UnityEngine;
using PathologicalGames;

public class KnightSkillWeaponX : MonoBehaviour {
    GameObject player;
	bool isOnce;
	int damage;
	float durationTime  = 3;

	void Start () {
	
	}
	

	void Update () {
		if(!isOnce){
			if(player ==null){
				player = GameObject.FindGameObjectWithTag("Player");
			}
			gameObject.transform.forward = player.transform.forward;
			gameObject.transform.position = player.transform.FindChild("BODY001").transform.position;
			isOnce = true;
			damage = 50 * GameState.GetInstance().GetSkillLevel(1) + (int)(HealthControl.GetInstance().GetPlayerDamage()*0.75f);
		}
		gameObject.rigidbody.velocity = gameObject.transform.forward*30;

		durationTime -=Time.deltaTime;
		if(durationTime<=0){
			PoolManager.Pools["SkillCache"].Despawn(transform);
			isOnce =false;
			durationTime =3;
		}
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("Enemy"))
        {
            HealthAI health = col.transform.GetComponent("HealthAI") as HealthAI;
            if (health)
            {
				health.CurrentHealth -=  Mathf.RoundToInt(damage*(1-health.magicDef)) ;
				health.hit(Mathf.RoundToInt(damage*(1-health.magicDef)),false);
            }
        }
    }
}
