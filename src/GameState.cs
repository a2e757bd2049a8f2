/*
 * Holds one run's player and battle state behind a lazily created shared instance. StateInit picks
 * the role's base stats and resets every counter, and StartGame starts the clock; both must run
 * before the stat getters or the run statistics are used. The stat getters combine base stats with
 * level, buff level and equipment values from ItemManger. The kill methods add score, pass rewards
 * to HealthControl and grant skill points on level-up. GameOver writes lifetime totals and the
 * best score to GameData.
 */
using UnityEngine;
public class GameState
{
		
		public GameState ()
		{
		}
		
		/// <summary>
		/// Created on the first GetInstance call. The constructor is public, so calling new
		/// GameState() elsewhere makes a separate object that shares none of this state.
		/// </summary>
		private static GameState instance = null;
		private static readonly object syncRoot = new System.Object ();
		public static GameState GetInstance ()
		{
				// The lock stops two threads that call at the same time from each creating an
				// instance.
				lock (syncRoot) {
						if (instance == null)
								instance = new GameState ();
				}
				return instance;
		}
		
		/// <summary>
		/// Stays null until StateInit runs, so every stat getter that reads it depends on StateInit
		/// having run first.
		/// </summary>
		private PlayerModel pm;
		private int playerBuffLevel;
		private int playerSkill1Level;
		private int playerSkill2Level;
		private int playerSkill3Level;
		private int playerSkill4Level;
		/// <summary>
		/// Starts at 1 and is set back to 1 by StateInit. Level-ups add to it and SkillLevelUp
		/// spends it.
		/// </summary>
		private int playerSkillPoint = 1;
		private int enemyTimes;
		private int enemyCount;
		private int killCount;
		private int killScore;
		private float continueTime;
		
		
		public void StateInit ()
		{
				DataManger dm = DataManger.GetInstance ();
				// This default remains only when currentRole is not 1, 2 or 3, because none of the
				// switch cases match.
				pm = new PlayerModel ();
				switch (GameConfig.currentRole) {
				case 1:
						pm = dm.GetCurrentPlayer (RolePlayer.Knight);
						break;
				case 2:
						pm = dm.GetCurrentPlayer (RolePlayer.Priest);
						break;
				case 3:
						pm = dm.GetCurrentPlayer (RolePlayer.Wizard);
						break;
				}
				playerSkillPoint = 1;
				playerBuffLevel = 0;
				playerSkill1Level = 0;
				playerSkill2Level = 0;
				playerSkill3Level = 0;
				playerSkill4Level = 0;
				playerSkillPoint = 1;
				enemyTimes = 0;
				enemyCount = 0;
				killCount = 0;
				killScore = 0;
				continueTime = 0;
				
				hpPoint = 0;
				mpPoint = 0;
				GameConfig.currentLevel = 1;
				GameConfig.runTimes = 1;
				//初始化装备栏
				ItemManger im = ItemManger.GetInstance ();
				im.ClearEquipment ();
		}
		
		//==================战士属性初始化===========================
		
		public int GetPlayerHp (int playerLevel)
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				if (it.itemHpBuff == 0)
						it.itemHpBuff = 1;
				else 
						it.itemHpBuff += 1;
				// Result is (base + (level-1)*per-level + buffLevel*per-buff + item bonus) times
				// (item buff + 1). Example: hp 100, hpLevel 10, level 3, buff level 2, hpBuff 5,
				// itemHp 20, itemHpBuff 0 gives (100+20+10+20)*1 = 150. The multiplier is written
				// back into the returned ItemModel.
				return Mathf.RoundToInt ((pm.hp + (playerLevel - 1) * pm.hpLevel + playerBuffLevel * pm.hpBuff + it.itemHp) * (it.itemHpBuff));
		}
		
		public int GetPlayerMp (int playerLevel)
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				if (it.itemMpBuff == 0)
						it.itemMpBuff = 1;
				else 
						it.itemMpBuff += 1;
				return Mathf.RoundToInt ((pm.mp + (playerLevel - 1) * pm.mpLevel + playerBuffLevel * pm.mpBuff + it.itemMp) * (it.itemMpBuff));
		}
		
		public int GetPlayerDef (int playerLevel)
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				if (it.itemDefBuff == 0)
						it.itemDefBuff = 1;
				else 
						it.itemDefBuff += 1;
				return Mathf.RoundToInt ((pm.def + (playerLevel - 1) * pm.defLevel + playerBuffLevel * pm.defBuff + it.itemDef) * (it.itemDefBuff));
		}
		
		public int GetPlayerDamage (int playerLevel)
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				if (it.itemDamageBuff == 0)
						it.itemDamageBuff = 1;
				else 
						it.itemDamageBuff += 1;
				return Mathf.RoundToInt ((pm.damage + (playerLevel - 1) * pm.damageLevel + playerBuffLevel * pm.damageBuff + it.itemDamage) * (it.itemDamageBuff));
		}
		
		public int GetPlayerMagicDamage (int playerLevel)
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				if (it.itemMagicDamageBuff == 0)
						it.itemMagicDamageBuff = 1;
				else 
						it.itemMagicDamageBuff += 1;
				return Mathf.RoundToInt ((pm.magicDamage + (playerLevel - 1) * pm.magicDamageLevel + playerBuffLevel * pm.magicDamageBuffer + it.itemMagicDamage) * (it.itemMagicDamageBuff));
		}
		
		public float GetPlayerHpRecovery (int playerLevel)
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				// Unlike the integer stats, recovery uses no equipment multiplier and is not
				// rounded.
				return pm.hpRecover + (playerLevel - 1) * pm.hpRecoveryLevel + playerBuffLevel * pm.hpBuffRecovery + it.itemHpRecover;
		}
		
		public float GetPlayerMpRecovery (int playerLevel)
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				return pm.mpRecover + (playerLevel - 1) * pm.mpRecoveryLevel + playerBuffLevel * pm.mpBuffRecovery + it.itemMpRecover;
		}
		
		/// <summary>
		/// Crit, vampire and armor come only from equipment, with no level or buff part.
		/// </summary>
		public int GetPlayerCritProbability ()
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				return it.itemCrit;
		}
		
		public float GetPlayerVampire ()
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				return it.itemVampire;
		}
		
		public int GetPlayerEnemyArmor ()
		{
				ItemManger im = ItemManger.GetInstance ();
				ItemModel it = im.EquipmentAttribute ();
				return it.itemArmor;
		}
		
		public int GetLevelUpExp (int currentLevel)
		{
				// The cast drops the fraction. Level 1 needs 100, and level 3 needs 100 + 2^2.7 ≈
				// 106.5, which becomes 106.
				return (int)(100 + Mathf.Pow (currentLevel - 1, 2.7f));
		}
		
		public int GetEnemyCount ()
		{
				return enemyCount;
		}
		
		public void KillEnemy ()
		{
				// The living-enemy count goes down even when the player is dead. Only score,
				// experience and coins depend on being alive.
				enemyCount--;
				HealthControl hc = HealthControl.GetInstance ();
				if (!hc.IsDead ()) {
						KillCount ();
						// Random.Range with ints excludes the maximum, so the base is 15 to 19. At
						// level 2 a kill scores 25 to 29.
						killScore += (Random.Range (15, 20) + 5 * GameConfig.currentLevel);
						hc.killEnemy (GetEnemyExp (), GetEnemyCoins ());
						// Checked once per kill, so at most one level and one skill point are
						// gained per kill.
						if (hc.GetCurrentExp () >= GetLevelUpExp (hc.GetCurrentLevel ())) {				
								playerSkillPoint++;
								hc.Levelup ();
						}
				}
				// Clamps at zero so that extra kill calls cannot push the count negative. EnemyCD
				// then runs once the wave is empty.
				if (enemyCount <= 0) {
						enemyCount = 0;
						hc.EnemyCD ();
				}
		}
		
		public void KillBoss ()
		{
				KillCount ();
				HealthControl hc = HealthControl.GetInstance ();
				// Upper bound is exclusive. At level 2 the score is 200 to 399. Unlike KillEnemy,
				// there is no alive check and enemyCount is not changed.
				killScore += (Random.Range (GameConfig.currentLevel * 100, GameConfig.currentLevel * 200));
				hc.killEnemy (GetBossExp (), GetBossCoins ());
				if (hc.GetCurrentExp () >= GetLevelUpExp (hc.GetCurrentLevel ())) {
						
						playerSkillPoint++;
						hc.Levelup ();
				}
		}

		public void NextLevel(){
		}		
		
		public void SetEnemyCount (int count)
		{
				// Adds to the current count rather than replacing it, so spawning several groups
				// stacks.
				enemyCount += count;
		}
		
		private int enemyMinExp;
		private int enemyMaxExp;
		private int enemyMinCoins;
		private int enemyMaxCoins;
		
		private int bossExp;
		private int bossCoins;

		public void SetEnemy (int minExp, int maxExp, int minCoins, int maxCoins)
		{
				enemyMinExp = minExp;
				enemyMaxExp = maxExp;
				enemyMinCoins = minCoins;
				enemyMaxCoins = maxCoins;
		}

		public void SetBoss(int exp,int coins){
				bossExp=exp;
				bossCoins=coins;
		}

		public int GetBossExp(){
				return bossExp;
		}

		public int GetBossCoins(){
				return bossCoins;
		}


		public int GetEnemyExp ()
		{
				// The maximum is exclusive, so maxExp is never returned. If min equals max, min is
				// returned.
				return Random.Range (enemyMinExp, enemyMaxExp);		
		}
		
		public int GetEnemyCoins ()
		{
				return Random.Range (enemyMinCoins, enemyMaxCoins);		
		}
		
		
		public int GetPlayerReviveTime (int currentLevel)
		{
				// Level 3 gives 16.
				return (10 + 2 * currentLevel);
		}
		
		public int GetPlayerReviveJewel (int currentLevel)
		{
				// Level 1 gives 2 and level 3 gives 6.
				return (2 + 2 * (currentLevel - 1));
		}
		
		private int hpPoint;
		private int mpPoint;
		
		public void UseHealthPoint ()
		{
				hpPoint--;
				HealthControl.GetInstance ().UsePoint (true);
		}
		
		public void UseMagicPoint ()
		{
				mpPoint--;
				HealthControl.GetInstance ().UsePoint (false);
		}
		
		public int GetHealthPoint ()
		{
				return hpPoint;
		}
		
		public int GetMagicPoint ()
		{
				return mpPoint;
		}
		
		public void BuyHealthPoint (bool isJewel)
		{
				if (isJewel) {
						// A jewel purchase gives five points and passes 0 to BuyPoint. A normal
						// purchase gives one point and passes 200.
						hpPoint += 5;
						HealthControl.GetInstance ().BuyPoint (0);
				} else {
						hpPoint++;
						HealthControl.GetInstance ().BuyPoint (200);
				}
		}
		
		public void BuyMagicPoint (bool isJewel)
		{
				if (isJewel) {
						mpPoint += 5;
						HealthControl.GetInstance ().BuyPoint (0);
				} else {
						mpPoint++;
						HealthControl.GetInstance ().BuyPoint (150);
				}
		}
		
		//0:普通攻击1:技能升级2:技能升级3:技能升级4:技能攻击5:战士技能
		public void SkillLevelUp (int index)
		{
				// The point is deducted before the switch, so it is spent even when the skill is
				// already at its cap or the index matches no case.
				playerSkillPoint--;
				switch (index) {
				case 1:
						if (playerSkill1Level < 10)
								playerSkill1Level++;
						break;
				case 2:
						if (playerSkill2Level < 10)
								playerSkill2Level++;
						break;
				case 3:
						if (playerSkill3Level < 10)
								playerSkill3Level++;
						break;
				case 4:
						// Skill 4 caps at 5 and skills 1 to 3 cap at 10. Index 5 raises the buff
						// level with no cap.
						if (playerSkill4Level < 5)
								playerSkill4Level++;
						break;
				case 5:
						
						playerBuffLevel++;
						break;
				}
		}
		
		public int GetSkillLevel (int skillIndex)
		{
				// An index outside 1 to 5 returns 0.
				int skillLevel = 0;
				switch (skillIndex) {
				case 1:
						skillLevel = playerSkill1Level;
						break;
				case 2:
						skillLevel = playerSkill2Level;
						break;
				case 3:
						skillLevel = playerSkill3Level;
						break;
				case 4:
						skillLevel = playerSkill4Level;
						break;
				case 5:
						skillLevel = playerBuffLevel;
						break;
				}
				return skillLevel;
		}
		
		public int GetSkillPoint ()
		{
				return playerSkillPoint;
		}
		
		/*======================================================*/
		// 游戏统计
		/*======================================================*/
		public void KillCount ()
		{
				killCount++;
		}
		
		public int GetKillCount ()
		{
				return killCount;
		}
		
		public void StartGame ()
		{
				// StateInit sets this to 0, so before StartGame the elapsed time counts from the
				// start of the application.
				continueTime = Time.time;
				killScore = 0;
		}
		
		public int GetContinueTime ()
		{
				// Whole seconds since StartGame, with the fraction truncated.
				return (int)(Time.time - continueTime);
		}
		
		public int GameScore ()
		{
				return killScore;
		}
		
		public void GameOver (bool isCompleted)
		{
				int killEnemy = GameData.GetInt ("KillEnemy", 0);
				if (isCompleted) {
						// A completed run adds 20000 minus the elapsed seconds. Finishing in 300
						// seconds adds 19700.
						killScore += 20000 - GetContinueTime ();
				}
				GameData.SetInt ("KillEnemy", killEnemy + GetKillCount ());
				GameData.SetInt ("GameTime", GameData.GetInt ("GameTime", 0) + GetContinueTime ());
				int top = GameData.GetInt ("GameScore", 0);
				// Only a higher score replaces the stored best. Otherwise the previous best is
				// reported again. Reporting happens only while the network is reachable.
				if (top < killScore) {
						if (Application.internetReachability != NetworkReachability.NotReachable)
								TopCenter.GetInstance ().ReportScore (killScore);
						GameData.SetInt ("GameScore", killScore);
				} else {
						if (Application.internetReachability != NetworkReachability.NotReachable)
								TopCenter.GetInstance ().ReportScore (top);
				}
				GameConfig.BossCount = 0;
				
				// Called last, after the totals and best score are set.
				GameData.Flush ();
		}
}
