/*
 * Keeps one castle's stats in a single, lazily made instance. Init must run before use, since
 * every field starts at zero or false. LevelUp, recovery and hits change hp, while Dead only sets
 * a flag that nothing here ties to hp.
 */
using UnityEngine;
/// <summary>
/// The castle's attack, defence, health and recovery for one game.
/// </summary>
public class CastleControl {
	private static CastleControl instance = null;
	private static readonly object syncRoot = new object ();
	int attack;
	int def;
	float currentHp;
	float maxHp;
	float recovery;
	bool isDead;

	public static CastleControl GetInstance () {
		lock (syncRoot) {
			if (instance == null)
				instance = new CastleControl ();
		}
		return instance;
	}

	public void Init () {
		attack = 100;
		def = 10;
		maxHp = 3000;
		currentHp = maxHp;
		recovery = 5;
		isDead = false;
	}

	public int GetCastleAttack () {
		return attack;
	}

	public int GetCastleDef () {
		return def;
	}

	public float GetCastleCurrentHp () {
		return currentHp;
	}

	public float GetCastleMaxHp () {
		return maxHp;
	}

	public float GetCastleRecovery () {
		return recovery;
	}

	public void RecoveryHp (float hp) {
		// Healing never lifts hp above maxHp.
		currentHp = Mathf.Min (currentHp + hp, maxHp);
	}

	public void LevelUp () {
		attack += 50;
		def += 5;
		maxHp += 1000;
		currentHp += 1000;
	}

	public void BuyRecoveryHp () {
		recovery += 10;
	}

	/// <summary>
	/// Armour takes the share 0.06*def/(1+0.06*def) off the hit, as for the hero.
	/// </summary>
	public void CastleHit (float damage) {
		// With def 10 the share is 0.6/1.6 = 0.375, so a hit of 100 removes 62.5 hp; hp can fall
		// below zero.
		currentHp -= damage - damage * (def * 0.06f / (1 + 0.06f * def));
	}

	public void Dead () {
		isDead = true;
	}

	public bool IsDead () {
		return isDead;
	}
}
