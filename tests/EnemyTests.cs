/*
 * Exercises enemy waves, kills, bosses, the castle, monster and tower projectiles and the end of a
 * game through the GameTest helpers and Engine. Each test starts with Play, changes state directly
 * (level, jewels, castle hits) or through clicks and reported hits, and advances frames with
 * Engine.Step or Wait so that the scripts' Update calls, coroutines and timers run before game
 * state and UI label text are checked.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	/// <summary>
	/// C# runs these initializers before the GameTest base constructor, and xUnit builds a new
	/// instance for each test, so both are fetched again for every test.
	/// </summary>
	HealthControl hc = HealthControl.GetInstance ();
	GameState gs = GameState.GetInstance ();

	[Fact]
	public void KillGivesScoreExpCoinsAndALevelUpAtTheThreshold ()
	{
		Play ();
		Kill (Enemy ());
		Assert.Equal (1, gs.GetKillCount ());
		Assert.InRange (gs.GameScore (), 20, 24);
		Assert.InRange (hc.GetCurrentExp (), 22, 31);
		Assert.InRange (hc.GetCurrentCoins (), 820, 829);
		Assert.Equal (4, gs.GetEnemyCount ());
		// Killing until the level rises avoids depending on the exact exp threshold; exp is then
		// expected to restart at 0.
		while (hc.GetCurrentLevel () == 1)
			Kill (Enemy ());
		Assert.Equal (0, hc.GetCurrentExp ());
		Assert.Equal ("2", Label ("PlayUI/playerLevelNum"));
		Assert.Equal ("880/880", Label ("PlayUI/playerHpNum"));
		Assert.Equal ("Level up + 2", Label ("PlayUI/levelupBtn/Label"));
	}

	[Fact]
	public void LastKillOfAWaveGivesTheBonusCountdownAndNextWave ()
	{
		Play ();
		ClearWave ();
		Assert.Equal ("Level cleared! Coins   200", Label ("PlayUI/tips"));
		// One frame is stepped so the countdown label is written before it is read.
		Engine.Step ();
		Assert.Equal ("Next wave in :29", Label ("PlayUI/enemyTime"));
		Wait (30);
		Assert.Equal (2, GameConfig.currentLevel);
		Assert.Equal (5, gs.GetEnemyCount ());
		Assert.Equal (200, Enemy ().CurrentHealth);
	}

	[Fact]
	public void BossComesAtLevelTenAndTheStoreRefreshesIt ()
	{
		Play ();
		GameConfig.currentLevel = 9;
		ClearWave ();
		// Slightly more than the 30-second countdown, so the level 10 wave has begun when it is
		// checked.
		Wait (30.1f);
		Assert.Equal (1, GameConfig.BossCount);
		Assert.Equal ("A boss is coming!", Label ("PlayUI/stateTips"));
		Assert.Equal (2000, Enemy (true).CurrentHealth);
		Click ("StoreBuy", "Item104");
		Assert.Equal ("Not enough jewels", Label ("PlayUI/stateTips"));
		Jewels (10);
		Click ("StoreBuy", "Item104");
		Assert.Equal (0, hc.GetCurrentJewels ());
		Assert.Equal (1, GameConfig.BossCount);
		// Before the Item104 purchase the boss has 2000 health; afterwards it is expected to fall
		// between 8000 and 12000.
		Assert.InRange (Enemy (true).CurrentHealth, 8000, 12000);
		Kill (Enemy (true));
		Assert.Equal (0, GameConfig.BossCount);
	}

	[Fact]
	public void LevelThirtyCompletesWhenTheBossDiesLast ()
	{
		Play ();
		GameConfig.currentLevel = 29;
		ClearWave ();
		Wait (30.1f);
		Assert.Equal ("The last level!", Label ("PlayUI/tips"));
		ClearWave ();
		// Five more seconds pass with the boss alive and the game must not end; only its death,
		// followed by 4.1 seconds, is expected to show GameOverUI.
		Wait (5);
		Assert.False (GameConfig.GameOver);
		Kill (Enemy (true));
		Wait (4.1f);
		Assert.True (Obj ("GameOverUI").activeSelf);
		Assert.Equal ("30", Label ("GameOverUI/level"));
	}

	[Fact]
	public void CastleRegeneratesUpgradesAndIsTreated ()
	{
		Play ();
		CastleControl cc = CastleControl.GetInstance ();
		cc.CastleHit (80);
		Wait (1);
		Assert.Equal ("2955", Label ("Castle/castleHp"));
		Click ("CastleClick", "LevelUp");
		Assert.Equal ("Not enough jewels", Label ("PlayUI/stateTips"));
		Jewels (120);
		Click ("CastleClick", "LevelUp");
		Assert.Equal ("150", Label ("Castle/castleAttack"));
		Assert.Equal ("15", Label ("Castle/castleDef"));
		Click ("CastleClick", "TreatUp");
		Assert.Equal (15, cc.GetCastleRecovery ());
		Assert.Equal (0, hc.GetCurrentJewels ());
	}

	[Fact]
	public void MonsterProjectilesHitTheHeroAndTheCastle ()
	{
		Play ();
		CastleControl cc = CastleControl.GetInstance ();
		foreach (string target in new string[] { "Player", "Castle" }) {
			float lost = 0;
			foreach (string projectile in new string[] { "MonsterArrow", "MonsterFireBall", "MonsterLightBall" }) {
				GameObject shot = Commands.Spawn (projectile).gameObject;
				Wait (1.5f);
				float before = target == "Player" ? hc.PlayerCurrentHealth () : cc.GetCastleCurrentHp ();
				Commands.Hit (projectile, target);
				lost += before - (target == "Player" ? hc.PlayerCurrentHealth () : cc.GetCastleCurrentHp ());
				Assert.False (shot.activeSelf);
				// Spawning the same projectile again is expected to hand back the object that was
				// just hidden, and it must be active again within a second.
				Assert.Same (shot, Commands.Spawn (projectile).gameObject);
				Wait (1);
				Assert.True (shot.activeSelf);
			}
			// Each target is expected to lose (50 + 80 + 100) × 0.625 = 143.75 in all over the
			// three projectiles, to two decimal places.
			Assert.Equal ((50 + 80 + 100) * 0.625f, lost, 2);
		}
	}

	[Fact]
	public void TowerBallBlastHurtsAnEnemyByTheCastlesAttack ()
	{
		Play ();
		HealthAI enemy = Enemy ();
		Commands.Spawn ("TowerBall");
		Engine.Step ();
		Commands.Hit ("TowerBall", "Enemy");
		Assert.Null (Commands.Find ("TowerBall"));
		Commands.Hit ("TowerBoom", "Enemy");
		// Expected health: 150 - 89 = 61.
		Assert.Equal (150 - 89, enemy.CurrentHealth);
		Wait (2.1f);
		Assert.Null (Commands.Find ("TowerBoom"));
	}

	[Fact]
	public void CastleFallEndsTheGameAndOverClickAddsTheRecords ()
	{
		GameData.SetInt ("KillEnemy", 3);
		Play ();
		Kill (Enemy ());
		Wait (2);
		CastleControl.GetInstance ().CastleHit (100000);
		Engine.Step ();
		Assert.True (GameConfig.GameOver);
		// With timeScale at 0, later frames add no scaled time.
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal ("" + gs.GameScore (), Label ("GameOverUI/score"));
		Assert.Equal ("1", Label ("GameOverUI/kills"));
		Assert.Equal ("00:02", Label ("GameOverUI/time"));
		Click ("OverClick", "Back");
		Assert.Equal ("HomePageScene", Engine.SceneName);
		// KillEnemy was 3 before this game, and the one kill is expected to raise it to 4.
		Assert.Equal ("4", Label ("HomePageUI/killEnemy"));
		Assert.Equal ("00:02", Label ("HomePageUI/gameTime"));
	}
}
