/*
 * Pooled healing effect. On its first Update after spawning, it moves to the player, heals them by
 * 200 per level of skill 1 up to MaxHealth, and refreshes the HP display. After 2 seconds it
 * despawns and resets, so the next spawn heals again.
 */
using UnityEngine;
using PathologicalGames;

public class PriestSkillLight : MonoBehaviour {
	GameObject player;
	bool isOnce;
	float durationTime  = 2;

	void Start () {
	
	}
	

	void Update () {
		if(!isOnce){
			if(player ==null){
				player = GameObject.FindGameObjectWithTag("Player");
			}
			gameObject.transform.position = player.transform.position;
            HealthPlayer hp = player.GetComponent<HealthPlayer>();
			hp.CurrentHealth += 200* GameState.GetInstance().GetSkillLevel(1);
			if(hp.CurrentHealth >hp.MaxHealth){
				hp.CurrentHealth = hp.MaxHealth;
			}
			HealthControl.GetInstance().HpRefresh();
			isOnce = true;
		}

		durationTime -=Time.deltaTime;
		if(durationTime<=0){
			PoolManager.Pools["SkillCache"].Despawn(transform);
			isOnce =false;
			durationTime =2;
		}
	}
}
