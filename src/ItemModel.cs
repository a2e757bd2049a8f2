/// <summary>
/// One item's stats and price; buffs are shares (0.1 is +10%).
/// </summary>
public class ItemModel
{
	public int itemDamage;
	public float itemDamageBuff;
	public int itemMagicDamage;
	public float itemMagicDamageBuff;
	public int itemDef;
	public float itemDefBuff;
	public int itemHp;
	public int itemMp;
	public float itemHpBuff;
	public float itemMpBuff;
	public float itemHpRecover;
	public float itemMpRecover;
	public int itemCrit;
	public float itemVampire;
	public int itemArmor;
	public int coins;
}
