/*
 * Pooled bolt. On its first Update after spawning, it aims along the player's facing from the HEAD
 * child and fixes its damage. It then flies at 30 units per second, damages each enemy it passes,
 * and despawns to SkillCache after 3 seconds.
 */
using UnityEngine;
using PathologicalGames;

public class SkillLight : MonoBehaviour {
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
			gameObject.transform.position = player.transform.FindChild("HEAD").transform.position;
			// Example: skill 2 at level 2 with magic damage 100 gives 150 + 250 = 400.
			damage = 75*GameState.GetInstance().GetSkillLevel(2)+(int)(HealthControl.GetInstance().GetPlayerMagicDamage()*2.5f);
			isOnce = true;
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
