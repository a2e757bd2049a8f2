using UnityEngine;
/// <summary>
/// The hero's live stats, driven by HealthControl; filled from GameState on the first Update.
/// </summary>
public class HealthPlayer : MonoBehaviour {
	public GameObject deadUI;
	public float CurrentHealth;
	public float MaxHealth;
	public float currentMp;
	public float MaxMp;
	public float def;
	public int damage;
	public int magicDamage;
	public int crit;
	public float vampire;
	public int armorWeaken;
	public int currentLevel = 1;
	public int currentExp;
	public int currentCoins;
	public bool Dead;
	public bool isOnce;
	public bool isMagicDun;
	public float magicDunDef = 1;
	bool isInit;

	void Update () {
		if (!isInit) {
			// Coins are left alone: PlayUI gives the starter coins in its Start.
			GameState gs = GameState.GetInstance ();
			MaxHealth = gs.GetPlayerHp (currentLevel);
			CurrentHealth = MaxHealth;
			MaxMp = gs.GetPlayerMp (currentLevel);
			currentMp = MaxMp;
			def = gs.GetPlayerDef (currentLevel);
			damage = gs.GetPlayerDamage (currentLevel);
			magicDamage = gs.GetPlayerMagicDamage (currentLevel);
			crit = gs.GetPlayerCritProbability ();
			vampire = gs.GetPlayerVampire ();
			armorWeaken = gs.GetPlayerEnemyArmor ();
			isInit = true;
		}
		if (CurrentHealth <= 0 && !Dead) {
			Dead = true;
			deadUI.SetActive (true);
			deadUI.SendMessage ("Die");
			GameObject.FindGameObjectWithTag ("PlayUi").SendMessage ("PlayerDead");
		}
	}

	void PlayerReborn () {
		Dead = false;
	}
}
