/*
 * On its first Update, aligns with the player's facing at the BODY child. Its trigger then deals
 * 500 per level of skill 4, ignoring magicDef. It disables its BoxCollider after the first enemy
 * that has a HealthAI, so later contacts do not register.
 */
using UnityEngine;
using PathologicalGames;

public class PriestSkillSuperLight : MonoBehaviour {
    GameObject player;
	bool isOnce;

	void Start () {
	
	}
	

	void Update () {
		if(!isOnce){
			player = GameObject.FindGameObjectWithTag("Player");
			gameObject.transform.forward = player.transform.forward;
			gameObject.transform.position = player.transform.FindChild("BODY").transform.position;
			isOnce = true;
		}


	}
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag.Equals("Enemy")) {
			HealthAI health = col.transform.GetComponent("HealthAI") as HealthAI;
			int damage = 500 * GameState.GetInstance().GetSkillLevel(4);
			if (health) {
				health.CurrentHealth -=  damage ;
				health.hit(damage,false);
				gameObject.GetComponent<BoxCollider>().enabled =false;
			}
			
		}
	}
}
