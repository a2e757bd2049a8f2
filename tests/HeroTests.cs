/*
 * Exercises the hero's HUD, regeneration, pause and exit, skill points, potions, equipment, the
 * buff, death and revival, skill damage, movement and timed tips. Tests load the play scene with
 * Play (or Engine.LoadScene), act through button clicks, direct calls on HealthControl and
 * GameState, Commands spawns and hits, and check the values shown on UI labels and sprites after
 * stepping frames. The Damage helper measures one skill's hit on an enemy.
 */
using UnityEngine;
using Xunit;

public class HeroTests : GameTest
{
	HealthControl hc = HealthControl.GetInstance ();

	[Fact]
	public void HudShowsTheHerosStatsStarterCoinsAndFirstHelp ()
	{
		Engine.LoadScene (1);
		// One frame lets Start run on the scene's behaviours before the help panel is checked.
		Engine.Step ();
		Assert.True (Obj ("PlayUI/help").activeSelf);
		Assert.NotNull (Obj ("PlayUI/help").GetComponent<UITexture> ().mainTexture);
		// The open help panel holds time at 0, so frames add no scaled time until Close restores
		// 1.
		Assert.Equal (0f, Time.timeScale);
		Click ("HelpClick", "Close");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("800/800", Label ("PlayUI/playerHpNum"));
		Assert.Equal ("200/200", Label ("PlayUI/playerMpNum"));
		Assert.Equal ("60", Label ("PlayUI/playerDamage"));
		Assert.Equal ("10", Label ("PlayUI/playerDef"));
		Assert.Equal ("800", Label ("PlayUI/playerCoinsNum"));
		Start ();
		// After Start, reloading the same scene is expected not to show the help panel again.
		Engine.LoadScene (1);
		Engine.Step ();
		Assert.False (Obj ("PlayUI/help").activeSelf);
	}

	[Fact]
	public void HpAndMpRegenerate ()
	{
		Play ();
		hc.PlayerHit (100);
		hc.UseMagic (50, string.Empty);
		Wait (1);
		// 800 - 100 = 700 health right after the hit; a second of regeneration is expected to
		// bring it to about 741.5.
		Assert.InRange (hc.PlayerCurrentHealth (), 741.4f, 741.6f);
		// Magic drops from 200 to 150, and one second of regeneration is expected to show 152.
		Assert.Equal ("152/200", Label ("PlayUI/playerMpNum"));
		Assert.Equal ("+4.0", Label ("PlayUI/playerHpRecovery"));
	}

	[Fact]
	public void PauseResumeAndExitSavingTheBuffTime ()
	{
		Play ();
		Jewels (40);
		Click ("StoreBuy", "Item101");
		Click ("PauseClick", "PauseBtn");
		Assert.True (Obj ("PlayUI/pause").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Click ("PauseClick", "Resume");
		Assert.False (Obj ("PlayUI/pause").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Click ("PauseClick", "Exit");
		Assert.Equal ("HomePageScene", Engine.SceneName);
		Assert.Equal (3600, GameData.GetInt ("BufferTime", 0));
	}

	[Fact]
	public void SkillPointsRaiseTheAttributesAndTheSkills ()
	{
		Play ();
		Click ("LevelUpClick", "levelupBtn");
		Assert.True (Obj ("PlayUI/skillLevel3").activeSelf);
		Assert.False (Obj ("PlayUI/skillLevel4").activeSelf);
		Click ("skillLevelUpClick", "Attack");
		Assert.Equal ("Lv.1", Label ("PlayUI/attrPoint"));
		// One attribute point is expected to raise damage from 60 to 66 and maximum health from
		// 800 to 860.
		Assert.Equal ("66", Label ("PlayUI/playerDamage"));
		Assert.Equal ("860/860", Label ("PlayUI/playerHpNum"));
		Assert.False (Obj ("PlayUI/levelupBtn").activeSelf);
		// Kills continue until level 2, which gives a new skill point for Skill1.
		while (hc.GetCurrentLevel () == 1)
			Kill (Enemy ());
		Click ("LevelUpClick", "levelupBtn");
		Click ("skillLevelUpClick", "Skill1");
		Assert.Equal ("75", Label ("PlayUI/skill1"));
		Assert.Equal ("Lv.1", Label ("PlayUI/skill1Point"));
	}

	[Fact]
	public void PotionsAreBoughtWithCoinsOrJewelsAndUsed ()
	{
		Play ();
		Click ("PointClick", "HpMedicine");
		Assert.Equal ("No medicine, please go to the store to get", Label ("PlayUI/stateTips"));
		Click ("StoreBuy", "Item99");
		Assert.Equal ("1", Label ("PlayUI/playerHpPointNum"));
		// Item99 is paid in coins: 800 - 200 = 600.
		Assert.Equal ("600", Label ("PlayUI/playerCoinsNum"));
		Jewels (10);
		Click ("StoreBuy", "Item109");
		Assert.Equal ("5", Label ("PlayUI/playerMpPointNum"));
		// Ten jewels leave 2 after Item109, which gives 5 magic potions.
		Assert.Equal ("2", Label ("PlayUI/playerJewelsNum"));
		hc.UseMagic (150, string.Empty);
		Click ("PointClick", "MpMedicine");
		// After spending 150 of 200 magic, one potion is expected to refill it and leave 4.
		Assert.Equal ("200/200", Label ("PlayUI/playerMpNum"));
		Assert.Equal ("4", Label ("PlayUI/playerMpPointNum"));
		Click ("StoreBuy", "Item107");
		Assert.Equal ("Not enough jewels", Label ("PlayUI/stateTips"));
		hc.PlayerHit (800);
		Click ("PointClick", "HpMedicine");
		Assert.Equal ("800/800", Label ("PlayUI/playerHpNum"));
		Assert.Equal ("0", Label ("PlayUI/playerHpPointNum"));
	}

	[Fact]
	public void EquipmentIsBoughtShownDescribedAndSold ()
	{
		Play ();
		Click ("StoreBuy", "Item10");
		Assert.Equal ("Not enough coins", Label ("PlayUI/stateTips"));
		Click ("StoreBuy", "Item1");
		Assert.Equal ("item1", Sprite ("PlayUI/Button1"));
		Assert.Equal ("72", Label ("PlayUI/playerDamage"));
		Click ("ItemClick", "Button1");
		Assert.Equal ("Short Sword", Label ("PlayUI/itemInfo/ItemName"));
		Assert.Equal ("Attack +12", Label ("PlayUI/itemInfo/ItemDesc"));
		Assert.Equal ("150", Label ("PlayUI/itemInfo/SellBtn/Label"));
		Click ("ItemClick", "Button3");
		Click ("ItemSell", "SellBtn");
		Assert.Equal ("350", Label ("PlayUI/playerCoinsNum"));
		Assert.Equal (string.Empty, Sprite ("PlayUI/Button1"));
		Assert.Equal ("60", Label ("PlayUI/playerDamage"));
		hc.AddCurrentCoins (4000);
		// Seven more purchases with 4000 extra coins are expected to run out of slots and show the
		// slot message.
		for (int i = 0; i < 7; i++)
			Click ("StoreBuy", "Item1");
		Assert.Equal ("No free equipment slot", Label ("PlayUI/stateTips"));
	}

	[Fact]
	public void BuffCountsDownBoostsKillsAndIsRestored ()
	{
		Play ();
		Click ("StoreBuy", "Item101");
		Assert.Equal ("Not enough jewels", Label ("PlayUI/stateTips"));
		Jewels (50);
		Click ("StoreBuy", "Item101");
		// 50 jewels leave 10, so Item101 costs 40, the amount given in the other buff tests.
		Assert.Equal (10, hc.GetCurrentJewels ());
		Assert.Equal ("item101", Commands.Find ("SkillDuration").GetComponent<UISprite> ().spriteName);
		Wait (1.5f);
		// 3600 buff seconds are expected to read 3599 after 1.5 seconds.
		Assert.Equal (3599, GameConfig.bufferTime);
		GameState.GetInstance ().SetEnemy (10, 10, 10, 10);
		int exp = hc.GetCurrentExp (), coins = hc.GetCurrentCoins ();
		Kill (Enemy ());
		Assert.Equal (exp + 15, hc.GetCurrentExp ());
		Assert.Equal (coins + 12, hc.GetCurrentCoins ());
		Click ("PauseClick", "Exit");
		// Clearing the flag before the next Play shows that the buff comes back from saved data,
		// not from the old value.
		GameConfig.stateBuffer = false;
		Play ();
		Assert.True (GameConfig.stateBuffer);
		Assert.Equal ("item101", Commands.Find ("SkillDuration").GetComponent<UISprite> ().spriteName);
	}

	[Fact]
	public void DeadHeroRevivesAfterTheCountdownOrForJewels ()
	{
		Play ();
		Jewels (40);
		Click ("StoreBuy", "Item101");
		hc.PlayerHit (5000);
		Engine.Step ();
		Assert.True (hc.IsDead ());
		Assert.True (Obj ("DeadUI").activeSelf);
		// Revival is priced at 2 jewels: 3 jewels leave 1, and the next attempt with 1 jewel opens
		// Recharge instead.
		Assert.Equal ("2", Label ("DeadUI/jewelCountLabel"));
		Wait (8);
		Assert.False (hc.IsDead ());
		Assert.Equal ("800/800", Label ("PlayUI/playerHpNum"));
		Jewels (3);
		hc.PlayerHit (5000);
		Engine.Step ();
		Click ("ReBorn", "Revive");
		Assert.False (hc.IsDead ());
		Assert.Equal (1, hc.GetCurrentJewels ());
		hc.PlayerHit (5000);
		Engine.Step ();
		Click ("ReBorn", "Revive");
		Assert.True (Obj ("PlayUI/Recharge").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal ("Not enough jewels", Label ("PlayUI/stateTips"));
		Click ("CancelClick", "Cancel");
		// Without network the Revive click is expected to explain that jewels can't be bought and
		// leave the hero dead.
		Engine.SetReachability (false);
		Click ("ReBorn", "Revive");
		Assert.Equal ("No network: jewels can't be bought now", Label ("PlayUI/stateTips"));
		Assert.True (hc.IsDead ());
	}

	/// <summary>
	/// Spawns the skill, steps one frame so its Start runs, then reports the hitter object touching
	/// the enemy and returns the health lost, rounded. The hitter may differ from the spawned
	/// skill, as with PriestSkillHammer and PriestSkillHammerHit.
	/// </summary>
	static int Damage (HealthAI enemy, string skill, string hitter)
	{
		float before = enemy.CurrentHealth;
		Commands.Spawn (skill);
		Engine.Step ();
		Commands.Hit (hitter, "Enemy");
		return Mathf.RoundToInt (before - enemy.CurrentHealth);
	}

	[Fact]
	public void HeroSkillsDamageAnEnemy ()
	{
		Play ();
		for (int skill = 1; skill <= 4; skill++)
			GameState.GetInstance ().SkillLevelUp (skill);
		HealthAI enemy = Enemy ();
		// A large health pool keeps the enemy alive through every skill, so each difference is the
		// full damage.
		enemy.CurrentHealth = 100000;
		Assert.Equal (86, Damage (enemy, "KnightSkillWeaponX", "KnightSkillWeaponX"));
		Assert.Equal (207, Damage (enemy, "KnightSkillStorm", "KnightSkillStorm"));
		Assert.Equal (50, Damage (enemy, "PriestSkillHammer", "PriestSkillHammerHit"));
		Assert.Equal (500, Damage (enemy, "PriestSkillSuperLight", "PriestSkillSuperLight"));
		float health = enemy.CurrentHealth;
		// Hitting again with Storm and SuperLight, with no new spawn, is expected to leave health
		// unchanged.
		Commands.Hit ("KnightSkillStorm", "Enemy");
		Commands.Hit ("PriestSkillSuperLight", "Enemy");
		Assert.Equal (health, enemy.CurrentHealth);
		Assert.Equal (90, Damage (enemy, "SkillLight", "SkillLight"));
		Assert.Equal (50, Damage (enemy, "SkillFireWall", "SkillFireWall"));
		Assert.Equal (153, Damage (enemy, "SkillIceStar", "iceBallBase"));
		hc.PlayerHit (400);
		Commands.Spawn ("PriestSkillLight");
		Engine.Step ();
		// 800 - 400 = 400 health before PriestSkillLight; one frame later 750 is expected.
		Assert.Equal ("750/800", Label ("PlayUI/playerHpNum"));
	}

	[Fact]
	public void ChosenHeroIsShownAndMovedByKeysAndStick ()
	{
		Play (2);
		Assert.True (Obj ("HeroManager/paladin").activeSelf);
		Assert.True (Obj ("HeroManager/paladinDis").activeSelf);
		Assert.False (Obj ("HeroManager/knight").activeSelf);
		Transform hero = GameObject.FindGameObjectWithTag ("Player").transform;
		Commands.Execute ("axis 0 1");
		// Forward input moves the hero 0.2 along z; with the camera later turned 90 degrees about
		// y, the same input moves it along x, from 0.2 to 0.4.
		Assert.Equal (0.2f, hero.position.z, 3);
		Commands.Execute ("stick 1 0");
		Assert.Equal (0.2f, hero.position.x, 3);
		Assert.Equal (1f, hero.forward.x, 3);
		Commands.Execute ("stick 0 0");
		Assert.Equal (2f, hero.GetComponent<Animator> ().speed);
		Camera.main.transform.rotation = Quaternion.Euler (new Vector3 (0, 90, 0));
		Commands.Execute ("axis 0 1");
		Assert.Equal (0.4f, hero.position.x, 3);
		Assert.Equal (1f, hero.GetComponent<Animator> ().speed);
		Assert.Equal (1f, hero.GetComponent<Animator> ().GetFloat (Animator.StringToHash ("walkRun")));
	}

	[Fact]
	public void TipsHideAfterTheirTime ()
	{
		Play ();
		Click ("StoreBuy", "Item10");
		Assert.True (Obj ("PlayUI/stateTips").activeSelf);
		// A state tip is expected to hide within 2.1 seconds, a skill tip within 1.1.
		Wait (2.1f);
		Assert.False (Obj ("PlayUI/stateTips").activeSelf);
		hc.UseMagic (20, "Storm");
		GameObject tip = Commands.Find ("SkillTips");
		Assert.Equal ("Storm", tip.GetComponent<UILabel> ().text);
		Wait (1.1f);
		Assert.False (tip.activeSelf);
	}
}
