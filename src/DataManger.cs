/*
 * Hands out one lazily created shared instance that builds fixed hero stat tables by role and
 * store product ids for the recharge packs. Every call returns a new model object, so a caller can
 * change what it gets without affecting later calls.
 */
using UnityEngine;
/// <summary>
/// The heroes' stats and the jewel packs.
/// </summary>
public class DataManger
{
	private static DataManger instance = null;
	private static readonly object syncRoot = new object ();

	public static DataManger GetInstance ()
	{
		// The lock keeps two threads from both creating an instance, and the null check inside it
		// makes every later call return the same one.
		lock (syncRoot) {
			if (instance == null)
				instance = new DataManger ();
		}
		return instance;
	}

	public PlayerModel GetCurrentPlayer (RolePlayer role)
	{
		switch (role) {
		case RolePlayer.Knight:
			return new PlayerModel () {
				hp = 800, hpLevel = 80, hpBuff = 60, mp = 200, mpLevel = 20, mpBuff = 15,
				def = 10, defLevel = 2, defBuff = 3, damage = 60, damageLevel = 8, damageBuff = 6,
				magicDamage = 10, magicDamageLevel = 2, magicDamageBuffer = 2,
				hpRecover = 4, hpRecoveryLevel = 0.4f, hpBuffRecovery = 0.5f,
				mpRecover = 2, mpRecoveryLevel = 0.2f, mpBuffRecovery = 0.3f
			};
		case RolePlayer.Priest:
			return new PlayerModel () {
				hp = 650, hpLevel = 65, hpBuff = 50, mp = 300, mpLevel = 30, mpBuff = 20,
				def = 8, defLevel = 2, defBuff = 2, damage = 45, damageLevel = 6, damageBuff = 5,
				magicDamage = 30, magicDamageLevel = 4, magicDamageBuffer = 4,
				hpRecover = 5, hpRecoveryLevel = 0.5f, hpBuffRecovery = 0.6f,
				mpRecover = 3, mpRecoveryLevel = 0.3f, mpBuffRecovery = 0.4f
			};
		// Every role other than Knight and Priest, Wizard included, gets this set.
		default:
			return new PlayerModel () {
				hp = 500, hpLevel = 50, hpBuff = 40, mp = 400, mpLevel = 40, mpBuff = 30,
				def = 5, defLevel = 1, defBuff = 2, damage = 30, damageLevel = 4, damageBuff = 3,
				magicDamage = 50, magicDamageLevel = 7, magicDamageBuffer = 6,
				hpRecover = 3, hpRecoveryLevel = 0.3f, hpBuffRecovery = 0.4f,
				mpRecover = 5, mpRecoveryLevel = 0.5f, mpBuffRecovery = 0.5f
			};
		}
	}

	/// <summary>
	/// Packs 0 to 4, the products RechargeUI pays for.
	/// </summary>
	public RechargeModel GetRechargeData (int index)
	{
		// The id is the fixed prefix followed by index + 1 as plain text. Index 0 gives ...001 and
		// index 4 gives ...005, but index 9 gives ...0010, since nothing pads the number or checks
		// the range.
		return new RechargeModel () { id = "com.dorsalio.dotc.hwgame.00" + (index + 1) };
	}
}
