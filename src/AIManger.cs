using UnityEngine;
using PathologicalGames;
/// <summary>
/// An enemy refresh point: loads the current level's wave, the first one when the scene starts.
/// </summary>
public class AIManger : MonoBehaviour {
	public int enemyCount = 5;

	void Start () {
		LoadEnemy ();
	}

	public void LoadEnemy () {
		int level = GameConfig.currentLevel;
		for (int i = 0; i < enemyCount; i++) {
			Transform enemy = PoolManager.Pools["SkillCache"].Spawn ("Enemy", transform.position + new Vector3 (2 * i, 0, 0), transform.rotation);
			HealthAI health = enemy.GetComponent<HealthAI> ();
			health.CurrentHealth = 100 + 50 * level;
			health.def = 2 * level;
			health.magicDef = 0.1f;
		}
		GameState gs = GameState.GetInstance ();
		gs.SetEnemyCount (enemyCount);
		gs.SetEnemy (20 + 2 * level, 30 + 2 * level, 15 + 5 * level, 25 + 5 * level);
	}
}
