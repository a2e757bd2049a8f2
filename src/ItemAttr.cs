/*
 * Holds the fixed stat table for every purchasable item and hands out one entry per item number
 * through a lazily created shared instance. Callers get the instance with GetInstance and then
 * pass a 1-based item number to GetItemAttr. GetItemAttr builds the whole table and returns the
 * matching ItemModel with its damage, defence, recovery, buff and price values.
 */
using UnityEngine;
public class ItemAttr {
	
	/// <summary>
	/// 静态成员 
	/// </summary>
	private static ItemAttr instance=null;
	/// <summary>
	/// Lock object guarding the first creation, so two threads calling GetInstance at the same
	/// moment cannot each build their own instance.
	/// </summary>
	private static readonly object syncRoot=new object();
	public static ItemAttr GetInstance(){
		lock(syncRoot){
			if(instance==null){
				instance=new ItemAttr();
			}
		}
		return instance;
	}
	public ItemModel GetItemAttr(int itemNum){
		// The table is rebuilt on every call, so each caller receives fresh ItemModel objects and
		// changing one does not alter later lookups. Entries run in three groups: numbers 1 to 29
		// are attack items, 30 to 40 are defence items, and 41 to 61 are percentage buff,
		// recovery, lifesteal and crit items.
		ItemModel[] itemArray={
			new ItemModel(){itemDamage=12,coins=600},
			new ItemModel(){itemDamage=20,coins=950},
			new ItemModel(){itemDamage=5,itemMagicDamage=8,coins=800},
			new ItemModel(){itemDamage=25,coins=1200},
			new ItemModel(){itemDamage=32,coins=1600},
			new ItemModel(){itemDamage=11,itemMagicDamage=15,coins=1500},
			new ItemModel(){itemDamage=40,coins=2000},
			new ItemModel(){itemDamage=50,itemArmor=4,coins=2800},
			new ItemModel(){itemDamage=21,itemMagicDamage=24,coins=2600},
			new ItemModel(){itemDamage=65,coins=3000},
			new ItemModel(){itemDamage=72,itemVampire=0.03f,coins=3500},
			new ItemModel(){itemDamage=32,itemMagicDamage=36,itemMpRecover=2,coins=4000},
			new ItemModel(){itemDamage=88,itemArmor=6,coins=4600},
			new ItemModel(){itemDamage=100,itemHpRecover=2,itemMpRecover=1,coins=5000},
			new ItemModel(){itemDamage=150,coins=6200},
			new ItemModel(){itemDamage=45,itemMagicDamage=50,itemMpRecover=3,coins=5600},
			new ItemModel(){itemDamage=52,itemMagicDamage=60,itemMp=350,coins=6800},
			new ItemModel(){itemDamage=70,itemMagicDamage=75,itemMpRecover=4,coins=8000},
			new ItemModel(){itemDamage=140,itemArmor=10,coins=7000},
			new ItemModel(){itemDamage=180,itemVampire=0.08f,coins=8000},
			new ItemModel(){itemDamage=250,itemCrit=10,coins=9500},
			new ItemModel(){itemDamage=230,itemArmor=15,coins=9500},
			new ItemModel(){itemDamage=95,itemMagicDamage=100,itemMp=600,coins=9500},
			new ItemModel(){itemDamage=110,itemMagicDamage=130,itemMpRecover=6,coins=12000},
			new ItemModel(){itemDamage=350,itemCrit=15,itemVampire=0.1f,coins=15000},
			new ItemModel(){itemDamage=300,itemCrit=15,itemArmor=20,coins=15000},
			new ItemModel(){itemDamage=500,itemCrit=20,itemVampire=0.15f,coins=20000},
			new ItemModel(){itemDamage=420,itemCrit=15,itemArmor=30,coins=20000},
			new ItemModel(){itemDamage=150,itemMagicDamage=180,itemMp=800,itemMpRecover=10,coins=20000},
			
			new ItemModel(){itemDef=5,coins=600},
			new ItemModel(){itemDef=10,coins=1250},
			new ItemModel(){itemDef=15,itemHpRecover=1,coins=2000},
			new ItemModel(){itemDef=20,itemHp=75,coins=2600},
			new ItemModel(){itemDef=28,itemHp=150,itemHpRecover=1,coins=3600},
			new ItemModel(){itemDef=35,itemHp=200,itemHpRecover=1,coins=4800},
			new ItemModel(){itemDef=42,itemHp=250,itemHpRecover=2,coins=6000},
			new ItemModel(){itemDef=40,itemMp=500,itemMpRecover=3,coins=7500},
			new ItemModel(){itemDef=50,itemHp=400,itemHpRecover=3,coins=8000},
			new ItemModel(){itemDef=72,itemHp=800,itemMp=250,itemHpRecover=5,coins=10000},
			new ItemModel(){itemDef=60,itemHp=200,itemMp=800,itemMpRecover=6,coins=10000},
			
			new ItemModel(){itemDefBuff=0.08f,coins=2000},
			new ItemModel(){itemHpRecover=4,coins=2500},
			new ItemModel(){itemMpRecover=5,coins=2500},
			new ItemModel(){itemMagicDamageBuff=0.08f,coins=3000},
			new ItemModel(){itemDamageBuff=0.06f,coins=3000},
			new ItemModel(){itemVampire=0.05f,coins=3000},
			new ItemModel(){itemCrit=10,coins=3000},
			new ItemModel(){itemDefBuff=0.16f,coins=4500},
			new ItemModel(){itemHpRecover=8,coins=5000},
			new ItemModel(){itemMpRecover=10,coins=5000},
			new ItemModel(){itemMagicDamageBuff=0.15f,coins=6500},
			new ItemModel(){itemDamageBuff=0.13f,coins=6500},
			new ItemModel(){itemVampire=0.1f,coins=6500},
			new ItemModel(){itemCrit=22,coins=6500},
			new ItemModel(){itemDefBuff=0.25f,coins=10000},
			new ItemModel(){itemHpBuff=0.1f,itemHpRecover=13,coins=10000},
			new ItemModel(){itemMpBuff=0.1f,itemMpRecover=15,coins=10000},
			new ItemModel(){itemMagicDamageBuff=0.22f,coins=10000},
			new ItemModel(){itemDamageBuff=0.2f,coins=10000},
			new ItemModel(){itemVampire=0.16f,coins=10000},	
			new ItemModel(){itemCrit=30,coins=10000}		
		};
		// Item numbers are 1-based because 0 marks an empty equipment slot in ItemManger, so the
		// number is shifted down by one. For example, 1 returns the first entry (damage 12, 600
		// coins) and 30 returns the first defence entry (defence 5, 600 coins). Numbers below 1 or
		// above 61 fall outside the array and throw IndexOutOfRangeException.
		return itemArray[itemNum-1];
	}
}
