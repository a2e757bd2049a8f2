/*
 * Pooled fire wall. On its first Update after spawning, it takes the player's facing and the
 * SkillFireWall child's position, fixes its damage and starts an 8-second timer. Each enemy
 * contact disables the BoxCollider, and Update re-enables it one second after the last hit, so
 * damage comes in pulses. When the timer expires it despawns to SkillCache and clears isOnce.
 */
using UnityEngine;
using PathologicalGames;

public class SkillFireWall : MonoBehaviour {
    GameObject player;
	bool isOnce;
	float hitTime;
	BoxCollider bc;
	int damage;
	float durationTime ;

	void Start () {
		
	}
	

	void Update () {
		if(!isOnce){
			if(player ==null){
				player = GameObject.FindGameObjectWithTag("Player");
			}
			bc = gameObject.GetComponent<BoxCollider>();
			gameObject.transform.forward = player.transform.forward;
			gameObject.transform.position = player.transform.FindChild("SkillFireWall").transform.position;
			// Example: skill 1 at level 2 with magic damage 100 gives 100 + 50 = 150.
			damage = 50*GameState.GetInstance().GetSkillLevel(1)+(int)(HealthControl.GetInstance().GetPlayerMagicDamage()*0.5f);
			isOnce =true;
			durationTime = 8;
		}

		if(Time.time - hitTime>1f){
			bc.enabled = true;
		}

		durationTime-=Time.deltaTime;
		if(durationTime<=0){
			durationTime=0;
			PoolManager.Pools["SkillCache"].Despawn(transform);
			isOnce =false;
		}
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals("Enemy"))
        {
            hitTime = Time.time;
            HealthAI health = col.transform.GetComponent("HealthAI") as HealthAI;
            if (health)
            {
				health.CurrentHealth -=  Mathf.RoundToInt(damage*(1-health.magicDef)) ;
				health.hit(Mathf.RoundToInt(damage*(1-health.magicDef)),false);
            }
            bc.enabled = false;
        }
    }
}
