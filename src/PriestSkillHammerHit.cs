/*
 * Damages enemies it touches, reduced by their magicDef.
 */
using UnityEngine;

public class PriestSkillHammerHit : MonoBehaviour {


	void Start () {
	
	}
	

	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag.Equals("Enemy")) {
			HealthAI health = col.transform.GetComponent("HealthAI") as HealthAI;
			// Player damage is divided by ten and rounded before scaling by the skill 3 level:
			// 1000 damage at level 2 gives 50 + 100*2 = 250.
			int damage = 50+Mathf.RoundToInt(HealthControl.GetInstance().GetPlayerDamage()/10)*GameState.GetInstance().GetSkillLevel(3);

			if (health) {
				health.CurrentHealth -=  Mathf.RoundToInt(damage*(1-health.magicDef)) ;
				health.hit(Mathf.RoundToInt(damage*(1-health.magicDef)),false);
			}
			
		}
	}
}
