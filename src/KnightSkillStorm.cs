/*
 * Damages enemies inside a sphere that stays pinned to its parent's origin. Each hit disables the
 * collider, and Update re-enables it once a second has passed since the last hit, so the storm
 * pulses at most about once per second.
 */
using UnityEngine;

public class KnightSkillStorm : MonoBehaviour {
	float hitTime;
	SphereCollider sc;
	int damage;

	void Start () {
		sc = gameObject.GetComponent<SphereCollider>();
		damage = 200 * GameState.GetInstance().GetSkillLevel(4) + (int)(HealthControl.GetInstance().GetPlayerDamage()*0.5f);
		if(!GameConfig.isSound){
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
		else{
			gameObject.GetComponent<AudioSource>().enabled = true;
		}
	}
	
	void Update () {
		transform.localPosition = Vector3.zero;
		if(Time.time - hitTime >1f){
			sc.enabled  =true;
			// After the cooldown, damage is recomputed every frame, so it follows the current
			// skill level and player damage.
			damage = 200 * GameState.GetInstance().GetSkillLevel(4) + (int)(HealthControl.GetInstance().GetPlayerDamage()*0.5f);
		}
	}

	void OnTriggerEnter(Collider col){
        if (col.gameObject.tag.Equals("Enemy")) { 
            hitTime = Time.time;
            HealthAI health = col.transform.GetComponent("HealthAI") as HealthAI;
            if (health)
            {
				health.CurrentHealth -=  Mathf.RoundToInt(damage*(1-health.magicDef)) ;
				health.hit(Mathf.RoundToInt(damage*(1-health.magicDef)),false);
            }
            sc.enabled = false;
        }
    }

}
