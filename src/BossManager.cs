using UnityEngine;
using PathologicalGames;
/// <summary>
/// The boss refresh point: bosses 1 to 3 come at levels 10, 20 and 30; 4 to 6 are bought in the
/// store and take the place of a living boss.
/// </summary>
public class BossManager : MonoBehaviour {
	GameObject boss;

	public void InitBoss (int index) {
		SpawnPool pool = PoolManager.Pools["SkillCache"];
		if (index > 3 && boss != null && boss.activeSelf) {
			pool.Despawn (boss.transform);
			GameConfig.BossCount--;
		}
		boss = pool.Spawn ("Boss", transform.position, transform.rotation).gameObject;
		HealthAI health = boss.GetComponent<HealthAI> ();
		health.CurrentHealth = 2000 * index;
		health.def = 10 * index;
		health.magicDef = 0.2f;
		GameConfig.BossCount++;
		GameState.GetInstance ().SetBoss (200 * index, 500 * index);
	}
}
