/*
 * Covers the jewel store, the exit ad, score saving and sound effects. The tests read the console
 * log for calls into the platform layer and switch network reachability on and off. Purchases are
 * simulated by sending BuyResult messages to the recharge panel. Pay requests alone never grant
 * jewels, and only a BuyResult delivery adds them.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	[Fact]
	public void RechargePanelListsThePacksAndReachesTheStoreUnpaid ()
	{
		// Product entries are an id and a display price joined by "|". This third pack's price is
		// what the Price3 label must show.
		GlobalVariable.productList.Add ("com.dorsalio.dotc.hwgame.003|$4.99");
		Engine.SetReachability (false);
		Click ("HomePageClick", "Buy");
		// With no network the recharge panel does not open at all.
		Assert.False (Obj ("HomePageUI/Recharge").activeSelf);
		Engine.SetReachability (true);
		Click ("HomePageClick", "Buy");
		Assert.Equal ("$4.99", Label ("HomePageUI/Recharge/Price3"));
		for (int i = 1; i <= 5; i++)
			Click ("OnBuy", "Buy" + i);
		// Clicking each of the five buttons sends a pay request with its pack's id, and the fifth
		// one is checked here.
		Assert.Contains ("pay(com.dorsalio.dotc.hwgame.005)", console.ToString ());
		// The pay request itself adds no jewels.
		Assert.Equal (0, GameData.GetInt ("PlayerJewel", 0));
		// Time is frozen first, so the test can show that Cancel sets the time scale back to 1.
		Time.timeScale = 0;
		Click ("CancelClick", "Cancel");
		Assert.False (Obj ("HomePageUI/Recharge").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Play ();
		Engine.SetReachability (false);
		Click ("OnRechargeClick", "Recharge");
		// In play, being offline shows a tip instead of opening the panel.
		Assert.Equal ("No network: jewels can't be bought now", Label ("PlayUI/stateTips"));
		Engine.SetReachability (true);
		Click ("OnRechargeClick", "Recharge");
		Assert.True (Obj ("PlayUI/Recharge").activeSelf);
	}

	[Fact]
	public void DeliveredPurchaseAddsJewelsAtHomeAndInPlay ()
	{
		Click ("HomePageClick", "Buy");
		// BuyResult with "60" stands for a delivered pack of 60 jewels. The home jewel label
		// updates only after the one-second dialog.
		Obj ("HomePageUI/Recharge").SendMessage ("BuyResult", "60");
		Assert.Equal ("Jewels bought", Label ("HomePageUI/Recharge/Dialog/Label"));
		Wait (1.1f);
		Assert.Equal ("60", Label ("HomePageUI/jewel"));
		Play ();
		Click ("OnRechargeClick", "Recharge");
		Obj ("PlayUI/Recharge").SendMessage ("BuyResult", "40");
		// The 60 bought at home plus 40 bought in play give 100.
		Assert.Equal ("100", Label ("PlayUI/playerJewelsNum"));
	}

	[Fact]
	public void F12AsksForTheExitAd ()
	{
		Engine.PressKey (KeyCode.F12);
		Engine.Step ();
		Assert.Contains ("showExitAD()", console.ToString ());
	}

	[Fact]
	public void NewBestScoreIsSavedAndReportedALowerOneIsNotSaved ()
	{
		Play ();
		Kill (Enemy ());
		GameState gs = GameState.GetInstance ();
		gs.GameOver (false);
		Assert.Equal (gs.GameScore (), GameData.GetInt ("GameScore", 0));
		Assert.Contains ("reportScore(" + gs.GameScore () + ")", console.ToString ());
		GameData.SetInt ("GameScore", 99999);
		// A lower score leaves the saved 99999 in place, and the saved best is still the score
		// that gets reported.
		gs.GameOver (false);
		Assert.Equal (99999, GameData.GetInt ("GameScore", 0));
		Assert.Contains ("reportScore(99999)", console.ToString ());
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOn ()
	{
		Play ();
		AudioSource source = Commands.Find ("GameAudio").GetComponent<AudioSource> ();
		GameAudioManger.playerAudio.PlayerLevelUp ();
		Assert.True (source.isPlaying);
		// Pausing stops the effect source.
		Click ("PauseClick", "PauseBtn");
		Assert.False (source.isPlaying);
		GameConfig.isSound = false;
		// With sound off, a new effect does not start.
		GameAudioManger.playerAudio.PlayerLevelUp ();
		Assert.False (source.isPlaying);
	}
}
