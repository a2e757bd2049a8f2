/// <summary>
/// A hero's base stats, their growth per level and per attribute point (Buff).
/// </summary>
public class PlayerModel
{
	public int hp;
	public int hpLevel;
	public int hpBuff;
	public int mp;
	public int mpLevel;
	public int mpBuff;
	public int def;
	public int defLevel;
	public int defBuff;
	public int damage;
	public int damageLevel;
	public int damageBuff;
	public int magicDamage;
	public int magicDamageLevel;
	public int magicDamageBuffer;
	public float hpRecover;
	public float hpRecoveryLevel;
	public float hpBuffRecovery;
	public float mpRecover;
	public float mpRecoveryLevel;
	public float mpBuffRecovery;
}
