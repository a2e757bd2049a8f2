/*
 * Checks the game rules that sit behind the screens. These are equipment slots and their summed
 * stats, hero stats by level and role, skill point spending, time formatting and which saved
 * values last into a new run. ItemManger and GameState are reached through GetInstance, so each
 * test clears or re-inits them before use.
 */
using System;
using Xunit;

public class RulesTests : GameTest
{
	[Fact]
	public void EquipmentSlotsFillInOrderAndSumTheirStats ()
	{
		ItemManger im = ItemManger.GetInstance ();
		im.ClearEquipment ();
		im.AddEquipment (1);
		im.AddEquipment (2);
		// Selling slot 0 empties it, so item 41 fills that first free slot rather than going after
		// item 2.
		im.SellEquipment (0);
		im.AddEquipment (41);
		Assert.Equal (new int[] { 41, 2, 0, 0, 0, 0 }, im.GetItemArray ());
		Assert.Equal (20, im.EquipmentAttribute ().itemDamage);
		Assert.Equal (0.08f, im.EquipmentAttribute ().itemDefBuff);
		Assert.Equal (950, im.GetItemPrice (1));
		// Four more items fill slots 2 to 5, so all six slots are full and the next item is
		// dropped.
		for (int i = 0; i < 4; i++)
			im.AddEquipment (3);
		Assert.False (im.GetEquipmentState ());
		im.AddEquipment (4);
		Assert.DoesNotContain (4, im.GetItemArray ());
		// Id 0 marks an empty slot, and asking for its attributes throws.
		Assert.Throws<IndexOutOfRangeException> (() => ItemAttr.GetInstance ().GetItemAttr (0));
	}

	[Fact]
	public void HeroStatsGrowWithLevelAttributePointsAndItems ()
	{
		GameState gs = GameState.GetInstance ();
		gs.StateInit ();
		Assert.Equal (800, gs.GetPlayerHp (1));
		// HP at level 3 is 160 more than at level 1 for the default role.
		Assert.Equal (960, gs.GetPlayerHp (3));
		gs.SkillLevelUp (5);
		ItemManger.GetInstance ().AddEquipment (56);
		Assert.Equal (946, gs.GetPlayerHp (1));
		Assert.Equal (17.5f, gs.GetPlayerHpRecovery (1));
		GameConfig.currentRole = 3;
		// Re-initialising after the role changes resets skill levels, so the level added to skill
		// 5 earlier no longer counts.
		gs.StateInit ();
		Assert.Equal (500, gs.GetPlayerHp (1));
		Assert.Equal (0, gs.GetSkillLevel (5));
		Assert.Equal (106, gs.GetLevelUpExp (3));
		Assert.Equal (14, gs.GetPlayerReviveTime (2));
		Assert.Equal (4, gs.GetPlayerReviveJewel (2));
	}

	[Fact]
	public void SkillPointsAreSpentEvenPastTheCaps ()
	{
		GameState gs = GameState.GetInstance ();
		gs.StateInit ();
		for (int i = 0; i < 11; i++)
			gs.SkillLevelUp (1);
		for (int i = 0; i < 6; i++)
			gs.SkillLevelUp (4);
		Assert.Equal (10, gs.GetSkillLevel (1));
		Assert.Equal (5, gs.GetSkillLevel (4));
		// Eleven and six level-ups spend 17 points from a starting 1. The point count drops to -16
		// even though the levels stop at 10 and 5.
		Assert.Equal (1 - 17, gs.GetSkillPoint ());
	}

	[Fact]
	public void TimeIsShownInMinutesOrHours ()
	{
		Assert.Equal ("00:00", TimeUtils.secToTime (0));
		Assert.Equal ("02:05", TimeUtils.secToTime (125));
		Assert.Equal ("01:02:05", TimeUtils.secToTime (3725));
		// 360000 seconds is 100 hours, and the display is clamped at "99:59:59".
		Assert.Equal ("99:59:59", TimeUtils.secToTime (360000));
	}

	[Fact]
	public void FlushedValuesSurviveANewRun ()
	{
		GameData.SetInt ("KillEnemy", 5);
		GameData.SetBool ("FirstHelp", true);
		GameData.Flush ();
		// This value is set after the flush, so it is lost when Start begins a new run.
		GameData.SetInt ("GameScore", 7);
		Start ();
		Assert.Equal (5, GameData.GetInt ("KillEnemy", 0));
		Assert.True (GameData.GetBool ("FirstHelp", false));
		Assert.Equal (0, GameData.GetInt ("GameScore", 0));
	}
}
