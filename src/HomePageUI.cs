/*
 * Drives the game's home screen. On load it applies the saved sound setting, fills the record
 * labels from saved data, shows the current character and starts a slow camera pan, with
 * background music after a delay. Update counts down the opening logo, swaps the camera between
 * two fixed poses every 180 seconds while the home page is showing, and refreshes the jewel count
 * once a second. Clicks arrive by object name in HomePageClick, which moves between the home and
 * config pages, toggles and saves sound, switches role or loads the play scene. State is shared
 * through GameConfig statics and GameData saved values.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HomePageUI : MonoBehaviour {
	/// <summary>
	/// 动画持续时间
	/// </summary>
	float animTime = 0.3f;
	/// <summary>
	/// 视角移动时间
	/// </summary>
	float moveTime = 180.0f;
	/// <summary>
	/// 是否是游戏首页
	/// </summary>
	bool isHomePage = true;
	/// <summary>
	/// 开场logo时间
	/// </summary>
	float startTime = 2.0f;
	bool isFirst = true;
	public UILabel gameTime;
	public UILabel killEnemy;
	public UILabel bestScore;
	public UILabel jewel;
	public UILabel progress;
	public UILabel tips;
	/// <summary>
	/// 角色名称
	/// </summary>
	public UILabel roleName;
	/// <summary>
	/// 角色描述
	/// </summary>
	public UILabel roleDesc;
	/// <summary>
	/// 玩家技能名称及描述
	/// </summary>
	public UILabel skill1Name;
	public UILabel skill2Name;
	public UILabel skill3Name;
	public UILabel skill4Name;
	public UILabel skill1Desc;
	public UILabel skill2Desc;
	public UILabel skill3Desc;
	public UILabel skill4Desc;
	/// <summary>
	/// 玩家技能icon
	/// </summary>
	public UISprite skill1Icon;
	public UISprite skill2Icon;
	public UISprite skill3Icon;
	public UISprite skill4Icon;
	/// <summary>
	/// 声音按钮
	/// </summary>
	public UISprite soundIcon;
	/// <summary>
	/// 充值界面
	/// </summary>
	public GameObject rechargeObj;
	/// <summary>
	/// 配置界面
	/// </summary>
	public GameObject configPage;
	/// <summary>
	/// logo界面
	/// </summary>
	public GameObject logoPage;
	/// <summary>
	/// 开始按钮
	/// </summary>
	public GameObject startBtn;
	/// <summary>
	/// 充值按钮
	/// </summary>
	public GameObject rechargeBtn;
	/// <summary>
	/// 记录容器
	/// </summary>
	public GameObject attrbg;
	/// <summary>
	/// 声音按钮
	/// </summary>
	public GameObject soundBtn;
	/// <summary>
	/// 配置界面开始按钮
	/// </summary>
	public GameObject configPlay;
	/// <summary>
	/// 配置界面返回按钮
	/// </summary>
	public GameObject configBack;
	/// <summary>
	/// 技能背景
	/// </summary>
	public GameObject configSkillBg;
	/// <summary>
	/// 角色容器
	/// </summary>
	public GameObject configRole;
	/// <summary>
	/// 技能
	/// </summary>
	public GameObject configSkill1;
	public GameObject configSkill2;
	public GameObject configSkill3;
	public GameObject configSkill4;
	/// <summary>
	/// 角色
	/// </summary>
	public GameObject knight;
	public GameObject paladin;
	public GameObject mage;

	/// <summary>
	/// 主摄像机
	/// </summary>
	public GameObject mainCamera;
	/// <summary>
	/// Picks the pose for the next timer expiry. Start pans to the moved pose with this false, so
	/// the first expiry goes to the reset pose and sets it true; the next goes back to the moved
	/// pose and clears it.
	/// </summary>
	bool isMove;
	/// <summary>
	/// Time.time of the last jewel refresh. It starts at 0, so the first refresh comes once the
	/// game clock passes one second.
	/// </summary>
	float refreshTime;
	static Dictionary<string, int> cl = null;
	void Awake() {
		//最大帧率设为60
		Application.targetFrameRate = 60;
		FunctionInterface.GetProduct();
		FunctionInterface.CheckOrder();
		//清空音效
		GameAudioManger.Clear();
		//读取游戏声音设置
		GameConfig.isSound = GameData.GetBool("GameSound", true);
		// The icon and the NGUI volume are set as a pair here and again in the SoundBtn case; the
		// two places must agree.
		if (GameConfig.isSound) {
			soundIcon.spriteName = "menu_an_sound";
			NGUITools.soundVolume = 1f;
		}
		else {
			soundIcon.spriteName = "menu_an_sound1";
			NGUITools.soundVolume = 0f;
		}
	}

	// Use this for initialization
	void Start() {
		// Once the logo has been shown this session it is hidden at once. Otherwise Update keeps
		// it up for startTime seconds.
		if (!GameConfig.isFirstLoad) {
			logoPage.SetActive(false);
		}
		GameConfig.currentScene = GameScene.HomePageScene;
		// Progress and tip text stay blank until Play turns the logo page into a loading screen.
		progress.text = string.Empty;
		tips.text = string.Empty;
		// The saved seconds are formatted by TimeUtils.secToTime. Prefixing string.Empty turns the
		// int values below into text.
		gameTime.text = string.Empty + TimeUtils.secToTime(GameData.GetInt("GameTime", 0));
		killEnemy.text = string.Empty + GameData.GetInt("KillEnemy", 0);
		bestScore.text = string.Empty + GameData.GetInt("GameScore", 0);
		// The title image path comes from the localized logoTitle value, so each language can load
		// its own texture from Resources.
		logoPage.transform.FindChild("Bg").FindChild("Title").GetComponent<UITexture>().mainTexture = Resources.Load("Texture/Logo/" + Localization.instance.Get("logoTitle")) as Texture;
		// Home widgets slide in, the selected role is shown, the first 180-second pan starts, and
		// music follows after 2.5 seconds.
		HomePageEnable();
		Role();
		MainCameraMove();
		StartCoroutine(PlayBgm());
	}
	void Update() {
		//监听按钮
		if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || Input.GetKeyDown(KeyCode.F12)) {
			FunctionInterface.ShowExitAD();
		}
		//刷新logo
		if (GameConfig.isFirstLoad) {
			startTime -= Time.deltaTime;
			if (startTime <= 0) {
				startTime = 0.0f;
				logoPage.SetActive(false);
				GameConfig.isFirstLoad = false;
			}
		}
		//视角刷新
		if (isHomePage && !GameConfig.isFirstLoad) {
			moveTime -= Time.deltaTime;
			if (moveTime <= 0) {
				moveTime = 0;
			}
			if (moveTime == 0.0f) {
				moveTime = 180.0f;
				if (!isMove) {
					MainCameraReset();
					isMove = true;
				}
				else {
					MainCameraMove();
					isMove = false;
				}
			}
		}
		// Reads the saved jewel count at most once per second instead of every frame.
		if (Time.time - refreshTime > 1.0f) {
			refreshTime = Time.time;
			RefreshJewel();
		}
	}

	/// <summary>
	/// Chooses the action by the clicked object's name; any other name does nothing.
	/// </summary>
	void HomePageClick(GameObject obj) {
		switch (obj.name) {
			case "Buy":
				// The recharge panel opens only when some network is reachable; otherwise the
				// click is ignored.
				if (Application.internetReachability != NetworkReachability.NotReachable) {
					rechargeObj.SetActive(true);
				}
			break;
			// Clearing isHomePage stops the Update camera cycle, so a timer expiry cannot start a
			// pan during the config view.
			case "GameStart":
				HomePageDisable();
				isHomePage = false;
				StartCoroutine(WaitConfigPage());
			break;
			case "SoundBtn":
				// The flag is saved and flushed at once, so the choice persists, and the camera's
				// AudioSource music starts or stops to match.
				GameConfig.isSound = !GameConfig.isSound;
				if (GameConfig.isSound) {
					soundIcon.spriteName = "menu_an_sound";
					NGUITools.soundVolume = 1f;
					GameData.SetBool("GameSound", GameConfig.isSound);
					mainCamera.GetComponent<AudioSource>().Play();
				}
				else {
					soundIcon.spriteName = "menu_an_sound1";
					NGUITools.soundVolume = 0f;
					GameData.SetBool("GameSound", GameConfig.isSound);
					mainCamera.GetComponent<AudioSource>().Stop();
				}
				GameData.Flush();
			break;
			case "Close":
				rechargeObj.SetActive(false);
			break;
			case "Back":
				ConfigDisable();
				isHomePage = true;
				StartCoroutine(WaitHomePage());
			break;
			case "Play":
				// The logo page is reused as the loading screen. Random.Range with ints excludes
				// the upper bound, so the key is one of tips1 to tips11.
				logoPage.SetActive(true);
				tips.text = Localization.instance.Get("tips" + UnityEngine.Random.Range(1, 12));
				if (GameConfig.isSound) {
					mainCamera.GetComponent<AudioSource>().Stop();
				}
				StartCoroutine(StartLoading("PlayScene"));
			break;
			case "Scoreloop":
			break;
			// The role ids 1 to 3 set here are the cases Role() switches on.
			case "Knight":
				GameConfig.currentRole = 1;
				Role();
			break;
			case "Paladin":
				GameConfig.currentRole = 2;
				Role();
			break;
			case "Mage":
				GameConfig.currentRole = 3;
				Role();
			break;
		}
	}
	/// <summary>
	/// 刷新钻石
	/// </summary>
	void RefreshJewel() {
		jewel.text = string.Empty + GameData.GetInt("PlayerJewel", 0);
	}

	IEnumerator PlayBgm() {
		yield return new WaitForSeconds(2.5f);
		if (GameConfig.isSound) {
			mainCamera.GetComponent<AudioSource>().Play();
		}
	}

	/// <summary>
	/// Both camera methods use 180-second tweens, the same as the Update timer period, so each pan
	/// lasts the full cycle.
	/// </summary>
	void MainCameraMove() {
		TweenPosition.Begin(mainCamera, 180.0f, new Vector3(-22.73346f, 7.100986f, -12.50435f));
		TweenRotation.Begin(mainCamera, 180.0f, Quaternion.Euler(new Vector3(15.33168f, 41.70784f, 3.58313f)));
	}

	void MainCameraReset() {
		TweenPosition.Begin(mainCamera, 180.0f, new Vector3(-8.613341f, 4.443227f, -16.301f));
		TweenRotation.Begin(mainCamera, 180.0f, Quaternion.Euler(new Vector3(-4.642578f, 0.0f, 0.0f)));
	}

	#region 界面手动                                                                                   
	/// <summary>
	/// The shown state: attrbg at x -505 and the buttons at full scale. HomePageDisable moves it to
	/// x -920 and scales the buttons to zero over the same animTime.
	/// </summary>
	void HomePageEnable() {
		TweenPosition.Begin(attrbg, animTime, new Vector3(-505, 305, 0));
		TweenScale.Begin(soundBtn, animTime, Vector3.one);
		TweenScale.Begin(startBtn, animTime, Vector3.one);
		TweenScale.Begin(rechargeBtn, animTime, Vector3.one);
	}

	void HomePageDisable() {
		TweenPosition.Begin(attrbg, animTime, new Vector3(-920, 305, 0));
		TweenScale.Begin(soundBtn, animTime, Vector3.zero);
		TweenScale.Begin(startBtn, animTime, Vector3.zero);
		TweenScale.Begin(rechargeBtn, animTime, Vector3.zero);
	}

	void ConfigEnable() {
		TweenScale.Begin(configPlay, animTime, Vector3.one);
		TweenScale.Begin(configBack, animTime, Vector3.one);
		TweenPosition.Begin(configSkillBg, animTime, new Vector3(642, 0, 0));
		TweenPosition.Begin(configRole, animTime, new Vector3(-495, 0, 0));
		TweenPosition.Begin(configSkill1, animTime, new Vector3(470, 300, 0));
		TweenPosition.Begin(configSkill2, animTime, new Vector3(470, 105, 0));
		TweenPosition.Begin(configSkill3, animTime, new Vector3(470, -95, 0));
		TweenPosition.Begin(configSkill4, animTime, new Vector3(470, -275, 0));
	}

	/// <summary>
	/// Moves each config widget back off screen. The skill slots leave by different routes (up,
	/// right, right, down), so the position sets here and in ConfigEnable must be kept in step.
	/// </summary>
	void ConfigDisable() {
		TweenScale.Begin(configPlay, animTime, Vector3.zero);
		TweenScale.Begin(configBack, animTime, Vector3.zero);
		TweenPosition.Begin(configSkillBg, animTime, new Vector3(985, 0, 0));
		TweenPosition.Begin(configRole, animTime, new Vector3(-760, 0, 0));
		TweenPosition.Begin(configSkill1, animTime, new Vector3(495, 500, 0));
		TweenPosition.Begin(configSkill2, animTime, new Vector3(815, 105, 0));
		TweenPosition.Begin(configSkill3, animTime, new Vector3(815 , -95, 0));
		TweenPosition.Begin(configSkill4, animTime, new Vector3(495, -520, 0));
	}
	#endregion


	#region 加载游戏                                                                
	/// <summary>
	/// The config widgets enter only after the 1.5-second camera move to the close-up pose has had
	/// time to finish.
	/// </summary>
	IEnumerator WaitConfigPage() {
		TweenPosition.Begin(mainCamera, 1.5f, new Vector3(-1.02f, 4.5f, -2.82f));
		TweenRotation.Begin(mainCamera, 1.5f, Quaternion.Euler(new Vector3(17.66f, 0f, 0f)));
		yield return new WaitForSeconds(1.5f);
		ConfigEnable();
	}

	/// <summary>
	/// Returns to the pose MainCameraReset uses, then brings back the home widgets and starts the
	/// pan to the moved pose, as Start does.
	/// </summary>
	IEnumerator WaitHomePage() {
		TweenPosition.Begin(mainCamera, 1.5f, new Vector3(-8.613341f, 4.443227f, -16.301f));
		TweenRotation.Begin(mainCamera, 1.5f, Quaternion.Euler(new Vector3(-4.642578f, 0.0f, 0.0f)));
		yield return new WaitForSeconds(1.5f);
		HomePageEnable();
		MainCameraMove();
		// Restarts the full 180-second cycle so the pan started just above is not cut short by
		// time left on the timer from before the config page opened; the next cycle resets.
		moveTime = 180.0f;
		isMove = false;
	}

	/// <summary>
	/// Holding activation back keeps progress below 0.9, so the label runs from 0% to about 90%:
	/// 0.45 shows "45%". The screen then waits 3 seconds before showing 100% and switching scenes.
	/// </summary>
	IEnumerator StartLoading(string scene) {
		AsyncOperation op = Application.LoadLevelAsync(scene);
		op.allowSceneActivation = false;
		while (op.progress < 0.9f) {
			progress.text = (int)(op.progress * 100) + "%";
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(3f);
		progress.text = "100%";
		op.allowSceneActivation = true;
	}
	#endregion

	#region 角色                                                                   
	/// <summary>
	/// Fills the character panel for roles 1 to 3; any other value leaves it unchanged.
	/// Descriptions get a two-space lead, and icons use the _dis sprite set.
	/// </summary>
	void Role() {
		switch (GameConfig.currentRole) {
			case 1:
				RoleDisplay(true, false, false);
				roleName.text = Localization.instance.Get("roleKnightName");
				roleDesc.text = "  " + Localization.instance.Get("roleKnightDesc");
				skill1Icon.spriteName = "knight_skill1_dis";
				skill2Icon.spriteName = "knight_skill2_dis";
				skill3Icon.spriteName = "knight_skill3_dis";
				skill4Icon.spriteName = "knight_skill4_dis";
				skill1Desc.text = Localization.instance.Get("roleKnightSkill1");
				skill2Desc.text = Localization.instance.Get("roleKnightSkill2");
				skill3Desc.text = Localization.instance.Get("roleKnigthSkill3");
				skill4Desc.text = Localization.instance.Get("roleKnightSkill4");
				skill1Name.text = Localization.instance.Get("roleKnightSkill1Name");
				skill2Name.text = Localization.instance.Get("roleKnightSkill2Name");
				skill3Name.text = Localization.instance.Get("roleKnightSkill3Name");
				skill4Name.text = Localization.instance.Get("roleKnightSkill4Name");
			break;
			case 2:
				RoleDisplay(false, true, false);
				roleName.text = Localization.instance.Get("rolePaladinName");
				roleDesc.text = "  " + Localization.instance.Get("rolePaladinDesc");
				skill1Icon.spriteName = "paladin_skill1_dis";
				skill2Icon.spriteName = "paladin_skill2_dis";
				skill3Icon.spriteName = "paladin_skill3_dis";
				skill4Icon.spriteName = "paladin_skill4_dis";
				skill1Desc.text = Localization.instance.Get("rolePaladinSkill1");
				skill2Desc.text = Localization.instance.Get("rolePaladinSkill2");
				skill3Desc.text = Localization.instance.Get("rolePaladinSkill3");
				skill4Desc.text = Localization.instance.Get("rolePaladinSkill4");
				skill1Name.text = Localization.instance.Get("rolePaladinSkill1Name");
				skill2Name.text = Localization.instance.Get("rolePaladinSkill2Name");
				skill3Name.text = Localization.instance.Get("rolePaladinSkill3Name");
				skill4Name.text = Localization.instance.Get("rolePaladinSkill4Name");
			break;
			case 3:
				RoleDisplay(false, false, true);
				roleName.text = Localization.instance.Get("roleMageName");
				roleDesc.text = "  " + Localization.instance.Get("roleMageDesc");
				skill1Icon.spriteName = "mage_skill1_dis";
				skill2Icon.spriteName = "mage_skill2_dis";
				skill3Icon.spriteName = "mage_skill3_dis";
				skill4Icon.spriteName = "mage_skill4_dis";
				skill1Desc.text = Localization.instance.Get("roleMageSkill1");
				skill2Desc.text = Localization.instance.Get("roleMageSkill2");
				skill3Desc.text = Localization.instance.Get("roleMageSkill3");
				skill4Desc.text = Localization.instance.Get("roleMageSkill4");
				skill1Name.text = Localization.instance.Get("roleMageSkill1Name");
				skill2Name.text = Localization.instance.Get("roleMageSkill2Name");
				skill3Name.text = Localization.instance.Get("roleMageSkill3Name");
				skill4Name.text = Localization.instance.Get("roleMageSkill4Name");
			break;
		}
	}

	/// <summary>
	/// Each call from Role passes exactly one true, so only the selected character model is active.
	/// </summary>
	void RoleDisplay(bool role1, bool role2, bool role3) {
		knight.SetActive(role1);
		paladin.SetActive(role2);
		mage.SetActive(role3);
	}
	#endregion
}
