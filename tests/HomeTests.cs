/*
 * Drives the home scene through the shared GameTest helpers to check what the player sees and
 * hears on it. Tests seed saved data with GameData, start or wait the scene, click controls by
 * handler and button name, and then read labels, sprites, transforms and audio sources. Start
 * re-runs the scene, so a test can check what a second run keeps. Waits are set just past each
 * animation or delay, so an assertion sees the settled state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
	[Fact]
	public void RecordsAndLogoShowOnTheFirstVisit ()
	{
		// Values are written and flushed before Start so that the scene reads them as saved
		// records when it loads.
		GameData.SetInt ("GameTime", 3725);
		GameData.SetInt ("KillEnemy", 7);
		GameData.SetInt ("GameScore", 900);
		Jewels (12);
		GameData.Flush ();
		Start ();
		// 3725 seconds is 1 hour, 2 minutes and 5 seconds, so the time label shows the hour form
		// "01:02:05".
		Assert.Equal ("01:02:05", Label ("HomePageUI/gameTime"));
		Assert.Equal ("7", Label ("HomePageUI/killEnemy"));
		Assert.Equal ("900", Label ("HomePageUI/bestScore"));
		Assert.True (Obj ("HomePageUI/logoPage").activeSelf);
		Assert.NotNull (Obj ("HomePageUI/logoPage/Bg/Title").GetComponent<UITexture> ().mainTexture);
		// The wait is just over two seconds, so the logo page has finished showing by the next
		// assertion.
		Wait (2.1f);
		Assert.False (Obj ("HomePageUI/logoPage").activeSelf);
		// The jewel count is checked only after the logo is gone.
		Assert.Equal ("12", Label ("HomePageUI/jewel"));
		// A second start within the same test must skip the logo, which is only shown on the first
		// visit.
		Start ();
		Assert.False (Obj ("HomePageUI/logoPage").activeSelf);
	}

	[Fact]
	public void SceneryWheelTurnsSixtyDegreesASecond ()
	{
		Vector3 before = Obj ("Wheel").transform.forward;
		Wait (1.5f);
		// At sixty degrees a second, 1.5 seconds turns the wheel 90 degrees, give or take a tenth
		// of a degree.
		Assert.InRange (Vector3.Angle (before, Obj ("Wheel").transform.forward), 89.9f, 90.1f);
	}

	[Fact]
	public void SoundToggleIsSavedForTheNextRun ()
	{
		// The 2.6 second wait lets the camera's music start before the toggle is tested.
		Wait (2.6f);
		Assert.True (Obj ("Main Camera").GetComponent<AudioSource> ().isPlaying);
		Click ("HomePageClick", "SoundBtn");
		Assert.Equal ("menu_an_sound1", Sprite ("HomePageUI/soundIcon"));
		// Turning sound off sets the global NGUI volume to zero as well as stopping the music.
		Assert.Equal (0f, NGUITools.soundVolume);
		Assert.False (Obj ("Main Camera").GetComponent<AudioSource> ().isPlaying);
		// After a restart, both the flag and the icon are read back from the saved setting, and
		// the music stays silent past its usual start delay.
		Start ();
		Assert.False (GameConfig.isSound);
		Assert.Equal ("menu_an_sound1", Sprite ("HomePageUI/soundIcon"));
		Wait (2.6f);
		Assert.False (Obj ("Main Camera").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void RoleChoiceShowsTheHeroAndItsSkills ()
	{
		Click ("HomePageClick", "Paladin");
		// Choosing Paladin stores role 2.
		Assert.Equal (2, GameConfig.currentRole);
		Assert.Equal ("Paladin", Label ("HomePageUI/roleName"));
		Assert.Equal ("Holy Light", Label ("HomePageUI/skill1Name"));
		Assert.Equal ("paladin_skill4_dis", Sprite ("HomePageUI/skill4Icon"));
		Assert.True (Obj ("HomePageUI/paladin").activeSelf);
		Assert.False (Obj ("HomePageUI/knight").activeSelf);
		Click ("HomePageClick", "Knight");
		// Switching to Knight replaces the skill text with that hero's descriptions.
		Assert.Equal ("Raises the knight's defence for a while.", Label ("HomePageUI/skill3Desc"));
	}

	[Fact]
	public void ConfigPageOpensAndGoesBack ()
	{
		Wait (2.1f);
		Click ("HomePageClick", "GameStart");
		Wait (2);
		// These exact positions and the zero scale are what the transition leaves once its
		// two-second wait is over.
		Assert.Equal (new Vector3 (-920, 305, 0), Obj ("HomePageUI/attrbg").transform.localPosition);
		Assert.Equal (Vector3.zero, Obj ("HomePageUI/startBtn").transform.localScale);
		Assert.Equal (new Vector3 (-495, 0, 0), Obj ("HomePageUI/configRole").transform.localPosition);
		Click ("HomePageClick", "Back");
		Wait (2);
		Assert.Equal (Vector3.zero, Obj ("HomePageUI/configPlay").transform.localScale);
		Assert.Equal (new Vector3 (-760, 0, 0), Obj ("HomePageUI/configRole").transform.localPosition);
		Assert.Equal (new Vector3 (-505, 305, 0), Obj ("HomePageUI/attrbg").transform.localPosition);
	}

	[Fact]
	public void PlayLoadsThePlaySceneShowingProgress ()
	{
		UILabel progress = Obj ("HomePageUI/progress").GetComponent<UILabel> ();
		Click ("HomePageClick", "Play");
		Assert.True (Obj ("HomePageUI/logoPage").activeSelf);
		// The tips label must hold a real tip rather than its placeholder text.
		Assert.DoesNotContain ("tips", Label ("HomePageUI/tips"));
		List<string> seen = new List<string> ();
		// The loop is capped at 500 steps, so a stalled load fails the test instead of hanging it,
		// and each step's text is recorded so that passing values can be checked.
		for (int i = 0; i < 500 && Engine.SceneName != "PlayScene"; i++) {
			seen.Add (progress.text);
			Engine.Step ();
		}
		Assert.Contains ("60%", seen);
		Assert.Equal ("100%", progress.text);
		Assert.Equal ("PlayScene", Engine.SceneName);
	}
}
