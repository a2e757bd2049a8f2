/*
 * Explosion that damages the enemies it touches with the castle's attack, reduced by their def.
 */
using UnityEngine;

public class TowerBoom : MonoBehaviour {

	void Start () {
		if(!GameConfig.isSound){
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
		else{
			gameObject.GetComponent<AudioSource>().enabled = true;
		}
	}
	

	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag.Equals("Enemy")) {
			HealthAI health = col.transform.GetComponent("HealthAI") as HealthAI;
			int attack = CastleControl.GetInstance().GetCastleAttack();
			if (health) {
				// Reduction is 0.06*def/(1+0.06*def): def 10 gives 0.6/1.6 = 37.5 percent, so
				// attack 100 deals 62. The explosion is then scheduled for destruction 2 seconds
				// later.
				int damage =(int)(attack-attack* (health.def*0.06f)/(1+0.06f*health.def));

				health.CurrentHealth -=  damage;
				health.hit(damage,false);
				Destroy(gameObject,2);
			}
			
		}
	}
}
