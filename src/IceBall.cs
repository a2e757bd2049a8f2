/*
 * Damages each Enemy-tagged object with a HealthAI that it touches, for 150 per level of skill 4
 * plus twice the player's magic damage.
 */
using UnityEngine;

public class IceBall : MonoBehaviour {
	float durationTime =2;

	void Start () {
	
	}
	

	void Update () {
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag.Equals("Enemy")) {
			HealthAI health = col.transform.GetComponent("HealthAI") as HealthAI;
			int damage = 150 * GameState.GetInstance().GetSkillLevel(4) + Mathf.RoundToInt( HealthControl.GetInstance().GetPlayerMagicDamage()*2);
			AI Ai =col.transform.GetComponent<AI>();
			if (health ) {
				// magicDef cuts damage as a fraction, so 400 against magicDef 0.25 deals 300.
				health.CurrentHealth -=  Mathf.RoundToInt(damage*(1-health.magicDef)) ;
				health.hit(Mathf.RoundToInt(damage*(1-health.magicDef)),false);
			}
			
		}
	}
}
