using UnityEngine;
using PathologicalGames;
/// <summary>
/// An enemy's or a boss's health; the skills lower CurrentHealth, then call hit.
/// </summary>
public class HealthAI : MonoBehaviour {
	public float CurrentHealth;
	public float def;
	//magic defence as a share: 0.25 takes a quarter off
	public float magicDef;
	public bool isBoss;
	bool isDead;

	void OnEnable () {
		isDead = false;
	}

	/// <summary>
	/// Dies once, at 0 health, and leaves the scene.
	/// </summary>
	public void hit (int damage, bool isCrit) {
		if (CurrentHealth > 0 || isDead)
			return;
		isDead = true;
		GameState gs = GameState.GetInstance ();
		if (isBoss) {
			gs.KillBoss ();
			GameConfig.BossCount--;
			// The last level ends when the wave and the bosses are all gone, whichever goes last.
			if (GameConfig.currentLevel == 30 && GameConfig.BossCount == 0 && gs.GetEnemyCount () == 0)
				HealthControl.GetInstance ().EnemyCD ();
		} else {
			gs.KillEnemy ();
		}
		PoolManager.Pools["SkillCache"].Despawn (transform);
	}
}
