/*
 * Tracks the hero's equipment slots, starting with six, and turns them into combined stats. Each
 * slot holds an ItemAttr item number, or 0 when empty. Slots are filled, sold and cleared in
 * place, and EquipmentAttribute sums the ItemAttr entries of every nonzero slot into one
 * ItemModel.
 */
using UnityEngine;

public class ItemManger {
	private int[] equipmentArray=new int[6];
	/// <summary>
	/// 构造方法
	/// </summary>
	public ItemManger(){}
	
	/// <summary>
	/// 静态成员 
	/// </summary>
	private static ItemManger instance=null;
	private static readonly object syncRoot=new object();
	public static ItemManger GetInstance(){
		lock(syncRoot){
			if(instance==null){
				instance=new ItemManger();
			}
		}
		return instance;
	}
	/// <summary>
	/// 返回英雄是否有空装备位置
	/// </summary>
	/// <returns><c>true</c>, if equipment state was gotten, <c>false</c> otherwise.</returns>
	public bool GetEquipmentState(){
		for(int i=0,length=equipmentArray.Length;i<length;i++){
			if(equipmentArray[i]==0){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 获得英雄当前的装备
	/// </summary>
	public void SetCurrentItem(int[] array){
		// Keeps the caller's array itself rather than a copy, so later adds, sales and clears
		// write into that array, and the slot count becomes its length.
		equipmentArray=array;
	}
	public void SellEquipment(int index){
		equipmentArray[index]=0;
	}
	public int[] GetItemArray(){
		return equipmentArray;
	}
	public int GetItemPrice(int index){
		ItemAttr itemAttr=ItemAttr.GetInstance();
		// The slot must be filled: an empty slot passes 0, which ItemAttr turns into index -1 and
		// an exception.
		ItemModel itemModel=itemAttr.GetItemAttr(equipmentArray[index]);
		return itemModel.coins;
	}
	/// <summary>
	/// Adds the equipment.
	/// </summary>
	/// <param name="equipmentIndex">Equipment index.</param>
	public void AddEquipment(int equipmentIndex){
		for(int i=0,length=equipmentArray.Length;i<length;i++){
			// Only the first empty slot receives the item; when all slots are full nothing
			// happens, which GetEquipmentState reports beforehand.
			if(equipmentArray[i]==0){
				equipmentArray[i]=equipmentIndex;
				break;
			}
		}
	}
	/// <summary>
	/// 装备消失
	/// </summary>
	public void ClearEquipment(){
		for(int i=0,length=equipmentArray.Length;i<length;i++){
			equipmentArray[i]=0;
		}
	}
	/// <summary>
	/// Equipments the attribute.
	/// </summary>
	/// <returns>The attribute.</returns>
	public ItemModel EquipmentAttribute(){
		ItemModel addItemModel=new ItemModel();
		ItemAttr itemAttr=ItemAttr.GetInstance();
		for(int i=0,length=equipmentArray.Length;i<length;i++){
			// Empty slots are skipped. Percentage buffs add linearly: items 41 and 48 give
			// itemDefBuff 0.08 + 0.16 = 0.24, and items 1 and 30 together give damage 12 and
			// defence 5.
			if(equipmentArray[i]!=0){
				ItemModel itemModel=itemAttr.GetItemAttr(equipmentArray[i]);
				addItemModel.itemDamage+=itemModel.itemDamage;
				addItemModel.itemDamageBuff+=itemModel.itemDamageBuff;
				addItemModel.itemMagicDamage+=itemModel.itemMagicDamage;
				addItemModel.itemMagicDamageBuff+=itemModel.itemMagicDamageBuff;
				addItemModel.itemDef+=itemModel.itemDef;
				addItemModel.itemDefBuff+=itemModel.itemDefBuff;
				addItemModel.itemHp+=itemModel.itemHp;
				addItemModel.itemMp+=itemModel.itemMp;
				addItemModel.itemHpBuff+=itemModel.itemHpBuff;
				addItemModel.itemMpBuff+=itemModel.itemMpBuff;
				addItemModel.itemHpRecover+=itemModel.itemHpRecover;
				addItemModel.itemMpRecover+=itemModel.itemMpRecover;
				addItemModel.itemCrit+=itemModel.itemCrit;
				addItemModel.itemVampire+=itemModel.itemVampire;
				addItemModel.itemArmor+=itemModel.itemArmor;
			}
			
		}
		return addItemModel;
	}
}
