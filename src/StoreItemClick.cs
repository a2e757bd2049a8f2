/*
 * Runs an in-level shop and counts down the timed buff that the shop sells. StoreBuy takes the
 * clicked item's GameObject and reads the item ID from its name with "Item" removed. IDs below 99
 * are equipment bought with coins, 99 and 100 buy health or magic with coins, and 101 to 104, 107
 * and 109 spend jewels on buffs, a boss refresh, or health and magic. Buff purchases go through
 * BufferOn, which sets GameConfig.bufferTime and stateBuffer. Update counts bufferTime down and
 * sends Retry to the Player object when it runs out, and failed purchases show a localized tip
 * through the PlayUi object.
 */
using UnityEngine;
/// <summary>
/// 里关卡专用 购买物品
/// </summary>
/// 
public class StoreItemClick : MonoBehaviour {
	/// <summary>
	/// 计时器
	/// </summary>
	private float tempTime;
	/// <summary>
	/// Panel shown by RechargeOn; this class only activates it and does not hide it.
	/// </summary>
	public GameObject recharge;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// tempTime starts at 0 and is reset after each pass, so this block runs about once per
		// second of game time and bufferTime counts seconds, e.g. 3600 lasts roughly an hour.
		if(Time.time-tempTime>1)
		{
			if(GameConfig.stateBuffer)
			{
				GameConfig.bufferTime-=1;
				if(GameConfig.bufferTime<=0)
				{
					// Clearing stateBuffer is what lets the shop sell another buff.
					GameConfig.bufferTime=0;
					GameConfig.stateBuffer=false;
					//通知 角色 重置主角的roleData 为null
					GameObject.FindGameObjectWithTag("Player").SendMessage("Retry");
					
				}
			}
			// Reset on every pass, even when no buff is active.
			tempTime=Time.time;
		}
	}
	/// <summary>
	/// 进行商城购买， 这个商城是里关卡的商城
	/// </summary>
	/// <param name="item">Item.</param>
	private void StoreBuy(GameObject item)
	{
		//商城都是里关卡的物品
		int itemID = int.Parse(item.name.Replace("Item",string.Empty));
		//人物当前金币
		int ownCoin = HealthControl.GetInstance().GetCurrentCoins();
		//装备或者 商店物品
		if(itemID<99)
		{
			//装备 
			ItemModel model = ItemAttr.GetInstance().GetItemAttr(itemID);
			//购买书否拥有装备欄位
			if(ItemManger.GetInstance().GetEquipmentState())
			{
				//检查金币 进行购买
				//购买需要角色的金币足够
				if(ownCoin>=model.coins)
				{
					//购买装备
					ItemManger.GetInstance().AddEquipment(itemID);
					//扣钱
					HealthControl.GetInstance().BuyItem(model.coins);
					//购买成功改变界面的信息改变信息
					HealthControl.GetInstance().ChangeItem();
					// Only the equipment path calls ChangeItem to refresh the displayed items
					// before this success sound.
					GameAudioManger.playerAudio.PlayerStoreSound(true);
				}else
				{
					// Not enough coins for the equipment price in model.coins.
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noCoins"));
								GameAudioManger.playerAudio.PlayerStoreSound(false);
				}
			}else
			{
				//必须提示打开法师屋的装备栏目
				GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noItem"));
				// Reached when GetEquipmentState is false; coins are neither checked nor spent.
				GameAudioManger.playerAudio.PlayerStoreSound(false);
			}
		}else
		{
		
			// Jewels are read once here, while coin cases 99 and 100 only compare ownCoin with
			// fixed prices of 200 and 150 and leave the purchase to GameState.
			int ownJewel = HealthControl.GetInstance().GetCurrentJewels();
			//剩余商品
			switch(itemID)
			{
				//加体
				case 99:
				if(ownCoin>=200)
				{
					// false selects the coin variant; case 107 passes true for the jewel variant.
					GameState.GetInstance().BuyHealthPoint(false);
					GameAudioManger.playerAudio.PlayerStoreSound(true);
				}else{
					
					//发送提示框
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noCoins"));
					GameAudioManger.playerAudio.PlayerStoreSound(false);
				}
				break;
				//加蓝
				case 100:
				if(ownCoin>=150)
				{
					GameState.GetInstance().BuyMagicPoint(false);
					GameAudioManger.playerAudio.PlayerStoreSound(true);
				}else
				{
					//发送提示框
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noCoins"));
					GameAudioManger.playerAudio.PlayerStoreSound(false);
				}
				break;
				//买buffer 1
				case 101:
				if(ownJewel>=40)
				{
					// Only one buff may run at a time; while stateBuffer is set the purchase is
					// refused with no tip and no jewels spent.
					if(!GameConfig.stateBuffer)
					{
						// 3600 seconds for 40 jewels; cases 102 and 103 give 10800 for 100 and
						// 21600 for 180.
						BufferOn(3600,"item101");
						HealthControl.GetInstance().ChangeJewels(40,false);
						GameAudioManger.playerAudio.PlayerStoreSound(true);
					}else
					{
						//已经有BUFFER 只有目前BUFFER到期以后才能购买
						GameAudioManger.playerAudio.PlayerStoreSound(false);
					}
				}else
				{
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noJewel"));
					GameAudioManger.playerAudio.PlayerStoreSound(false);
				}
				break;
				//买buffer 2
				case 102:
				if(ownJewel>=100)
				{
					if(!GameConfig.stateBuffer)
					{
						
						BufferOn(10800,"item102");
						HealthControl.GetInstance().ChangeJewels(100,false);
						GameAudioManger.playerAudio.PlayerStoreSound(true);
					}else
					{
						//已经有BUFFER 只有目前BUFFER到期以后才能购买
						GameAudioManger.playerAudio.PlayerStoreSound(false);
					}
				}else
				{
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noJewel"));
					GameAudioManger.playerAudio.PlayerStoreSound(false);
				}
			
				break;
				//买buffer 3
				case 103:
				if(ownJewel>=180)
				{
					if(!GameConfig.stateBuffer)
					{
						
						BufferOn(21600,"item103");
						HealthControl.GetInstance().ChangeJewels(180,false);
						GameAudioManger.playerAudio.PlayerStoreSound(true);
					}else
					{
						//已经有BUFFER 只有目前BUFFER到期以后才能购买
						GameAudioManger.playerAudio.PlayerStoreSound(false);
					}
				}else
				{
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noJewel"));
					GameAudioManger.playerAudio.PlayerStoreSound(false);
				}
				break;
				//boss 换血 boss的随机血
				case 104:
				if(ownJewel>=10)
				{
					//扣钻石
					HealthControl.GetInstance().ChangeJewels(10,false);
					GameAudioManger.playerAudio.PlayerStoreSound(true);
					// Integer Random.Range excludes the upper bound, so InitBoss receives 4, 5 or
					// 6.
					GameObject.FindGameObjectWithTag("BossRefresh").GetComponent<BossManager>().InitBoss(Random.Range(4,7));
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("bossRefresh"));
				}else
				{
					GameAudioManger.playerAudio.PlayerStoreSound(false);
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noJewel"));
				}
				break;
				//加体 钻石 
				case 107:
				if(ownJewel>=10)
				{
					HealthControl.GetInstance().ChangeJewels(10,false);
					GameState.GetInstance().BuyHealthPoint(true);
					GameAudioManger.playerAudio.PlayerStoreSound(true);
				}else
				{
					//发送提示框
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noJewel"));
					GameAudioManger.playerAudio.PlayerStoreSound(false);
				}
				break;
				//加蓝 钻石
				case 109:
				if(ownJewel>=8)
				{
					HealthControl.GetInstance().ChangeJewels(8,false);
					GameState.GetInstance().BuyMagicPoint(true);
					GameAudioManger.playerAudio.PlayerStoreSound(true);
				}else
				{
					//发送提示框
					GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("noJewel"));
					GameAudioManger.playerAudio.PlayerStoreSound(false);
				}
				break;
			}
			
		}
	}
	/// <summary>
	///充值点击 
	/// </summary>
	/// <param name="obj">Obj.</param>
	private void OnRechargeClick(GameObject obj)
	{
			//充值页面点击检查网络
			if(Application.internetReachability!=NetworkReachability.NotReachable)
			{
				// internetReachability only reports whether a carrier or local network is
				// available, not whether a server can be reached.
				RechargeOn();					
			}else
			{
				GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn",Localization.instance.Get("recharge_nonetwork"));			
			}
	}
		/// <summary>
		/// bufferOn
		/// </summary>
		private void BufferOn(int bufferTime,string item)
		{
			//通知角色 显示buffer状态
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			//发送时间
			GameConfig.bufferTime = bufferTime;
			// This flag blocks further buff purchases and makes Update start the countdown.
			GameConfig.stateBuffer = true;
			//发送buffer值
			string data = GameConfig.bufferTime+"#"+item;
			// Player receives UseBuffer with the payload seconds#item, e.g. "3600#item101".
			player.SendMessage("UseBuffer",data);
		}
	
	/// <summary>
	/// 充值点击
	/// </summary>
	private void RechargeOn()
	{
		recharge.SetActive(true);
	}

}
