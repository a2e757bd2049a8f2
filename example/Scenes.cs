// Builds in code what the game's two scenes and their prefabs hold (no scene files), and
// registers them with the engine stand-in: scene 0 is the home page, then "PlayScene".
using System;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Registers one builder method per scene name. The names are the member names of GameScene.
	/// </summary>
	public static void Register ()
	{
		Engine.RegisterScene ("HomePageScene", BuildHome);
		Engine.RegisterScene ("PlayScene", BuildPlay);
	}

	/// <summary>
	/// Parenting goes through Transform.parent, which keeps the new object's world pose at the
	/// origin. Under a moved or turned parent, the child's local pose is therefore not zero.
	/// </summary>
	static GameObject Child (GameObject parent, string name)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Returns the added component rather than the child object, so callers reach the object again
	/// through .gameObject.
	/// </summary>
	static T Child<T> (GameObject parent, string name) where T : Component
	{
		return Child (parent, name).AddComponent<T> ();
	}

	/// <summary>
	/// Makes a root object with the given tag and adds the components in the order listed. This is
	/// also the order in which GetComponent searches them.
	/// </summary>
	static GameObject Make (string name, string tag, params Type[] components)
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		foreach (Type t in components)
			go.AddComponent (t);
		return go;
	}

	// Gives every unset public object field of the script a child named after the field.
	static void Wire (Component script)
	{
		// Only public instance fields are scanned, so properties and private fields never get
		// generated children.
		foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			// Fields that are already set are kept. Wire therefore has to run after the links made
			// by hand, or it would replace them with empty children.
			if (f.GetValue (script) != null)
				continue;
			// A GameObject field gets the bare child, a Transform field gets the child's
			// transform, and any other Component type gets a child carrying that component.
			// Arrays, strings and all other field types are left as they are.
			if (f.FieldType == typeof (GameObject))
				f.SetValue (script, Child (script.gameObject, f.Name));
			else if (f.FieldType == typeof (Transform))
				f.SetValue (script, Child (script.gameObject, f.Name).transform);
			else if (typeof (Component).IsAssignableFrom (f.FieldType))
				f.SetValue (script, Child (script.gameObject, f.Name).AddComponent (f.FieldType));
		}
	}

	static void MainCamera ()
	{
		// The MainCamera tag is what Camera.main and the lookup in BuildHome search for.
		Make ("Main Camera", "MainCamera", typeof (Camera), typeof (AudioSource));
	}

	/// <summary>
	/// Builds the recharge panel under parent and returns it hidden. Its labels Price1 to Price5
	/// line up with packs 0 to 4 of DataManger.GetRechargeData.
	/// </summary>
	static GameObject Recharge (GameObject parent)
	{
		GameObject panel = Child (parent, "Recharge");
		RechargeUI recharge = panel.AddComponent<RechargeUI> ();
		Child<UILabel> (Child (panel, "Dialog"), "Label");
		// The array is filled by hand because Wire leaves array fields untouched.
		recharge.price = new UILabel[5];
		for (int i = 0; i < 5; i++)
			recharge.price[i] = Child<UILabel> (panel, "Price" + (i + 1));
		// Deactivated last, after its children exist, so the panel and all its children start
		// hidden.
		panel.SetActive (false);
		return panel;
	}

	static void BuildHome ()
	{
		MainCamera ();
		HomePageUI home = new GameObject ("HomePageUI").AddComponent<HomePageUI> ();
		// This works only because MainCamera ran first and left its object active, since
		// FindGameObjectWithTag skips inactive objects.
		home.mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
		home.logoPage = Child (home.gameObject, "logoPage");
		Child<UITexture> (Child (home.logoPage, "Bg"), "Title");
		home.rechargeObj = Recharge (home.gameObject);
		// Wired after logoPage and rechargeObj are set, so only the fields still null get
		// generated children.
		Wire (home);
		new GameObject ("Wheel").AddComponent<Wheel> ().vector = new Vector3 (0, 1, 0);
	}

	static void BuildPlay ()
	{
		MainCamera ();
		// The hero takes its stats in its first Update, before PlayUI's Update reads them; PlayUI's
		// Start begins the run before the refresh points load waves.
		GameObject hero = Make ("Hero", "Player", typeof (SphereCollider), typeof (Animator), typeof (HealthPlayer), typeof (DurationUI));
		GameObject ui = Make ("PlayUI", "PlayUi", typeof (PlayUI));
		PlayUI play = ui.GetComponent<PlayUI> ();
		// Six item buttons, Button1 to Button6, are filled by hand because Wire skips arrays.
		play.item = new UISprite[6];
		for (int i = 0; i < 6; i++)
			play.item[i] = Child<UISprite> (ui, "Button" + (i + 1));
		play.tips = Child<UILabel> (ui, "tips").gameObject;
		play.stateTips = Child<UILabel> (ui, "stateTips").gameObject;
		play.stateTips.AddComponent<TipsUtil> ().time = 2;
		play.help = Child<UITexture> (ui, "help").gameObject;
		play.levelupBtn = Child (ui, "levelupBtn");
		Child<UILabel> (play.levelupBtn, "Label");
		play.itemInfo = Child (ui, "itemInfo");
		Child<UILabel> (play.itemInfo, "ItemName").gameObject.AddComponent<UILocalize> ();
		Child<UILabel> (play.itemInfo, "ItemDesc").gameObject.AddComponent<UILocalize> ();
		Child<UILabel> (Child (play.itemInfo, "SellBtn"), "Label");
		// One recharge panel is shared: DeadUI and the store below are given this same object.
		GameObject recharge = Recharge (ui);
		play.gameOverUI = new GameObject ("GameOverUI");
		// GameOverUI is wired while still active and only then hidden. The castle below links to
		// this same object.
		Wire (play.gameOverUI.AddComponent<GameOverUI> ());
		play.gameOverUI.SetActive (false);
		// Wired after every field above is set, so those fields are kept.
		Wire (play);

		DeadUI dead = new GameObject ("DeadUI").AddComponent<DeadUI> ();
		dead.recharge = recharge;
		Wire (dead);

		hero.GetComponent<HealthPlayer> ().deadUI = dead.gameObject;
		hero.GetComponent<DurationUI> ().parentTransform = ui.transform;
		Wire (hero.AddComponent<LocomotionPlayer> ());
		// Each part is first parented at the world origin and then set directly to local (0, 1,
		// 1). That is also its world position, because the hero sits at the origin with no parent.
		foreach (string part in new string[] { "HEAD", "BODY", "BODY001", "Hammer", "IceBall", "SkillFireWall" })
			Child (hero, part).transform.localPosition = new Vector3 (0, 1, 1);
		Wire (new GameObject ("HeroManager").AddComponent<HeroManager> ());

		GameObject castle = Make ("Castle", "Castle", typeof (BoxCollider), typeof (CastleUI));
		castle.GetComponent<CastleUI> ().gameOver = play.gameOverUI;
		Wire (castle.GetComponent<CastleUI> ());
		new GameObject ("Store").AddComponent<StoreItemClick> ().recharge = recharge;

		// The prefabs dictionary is keyed by object name, which is the name later passed to Spawn.
		SpawnPool pool = new GameObject ("SkillCache").AddComponent<SpawnPool> ();
		pool.poolName = "SkillCache";
		Pooled (pool, Make ("SkillTips", "Untagged", typeof (UILabel), typeof (TipsUtil)));
		// Changes made to a stored prefab after Pooled reach every later spawn, because the pool
		// clones the stored object itself.
		pool.prefabs["SkillTips"].GetComponent<TipsUtil> ().time = 1;
		pool.prefabs["SkillTips"].GetComponent<TipsUtil> ().isAnim = true;
		Pooled (pool, Make ("iceBallBase", "Untagged", typeof (IceBall), typeof (SphereCollider)));
		Pooled (pool, Make ("KnightSkillWeaponX", "Untagged", typeof (KnightSkillWeaponX), typeof (Rigidbody), typeof (BoxCollider)));
		Pooled (pool, Make ("KnightSkillStorm", "Untagged", typeof (KnightSkillStorm), typeof (SphereCollider), typeof (AudioSource)));
		GameObject hammer = Make ("PriestSkillHammer", "Untagged", typeof (PriestSkillHammer));
		Child<PriestSkillHammerHit> (hammer, "PriestSkillHammerHit").gameObject.AddComponent<BoxCollider> ();
		Pooled (pool, hammer);
		Pooled (pool, Make ("PriestSkillLight", "Untagged", typeof (PriestSkillLight)));
		Pooled (pool, Make ("PriestSkillSuperLight", "Untagged", typeof (PriestSkillSuperLight), typeof (BoxCollider)));
		Pooled (pool, Make ("SkillLight", "Untagged", typeof (SkillLight), typeof (Rigidbody), typeof (BoxCollider)));
		Pooled (pool, Make ("SkillFireWall", "Untagged", typeof (SkillFireWall), typeof (BoxCollider)));
		Pooled (pool, Make ("SkillIceStar", "Untagged", typeof (SkillIceStar), typeof (Rigidbody)));
		Pooled (pool, Make ("MonsterArrow", "Untagged", typeof (MonsterArrow), typeof (BoxCollider)));
		pool.prefabs["MonsterArrow"].GetComponent<MonsterArrow> ().damage = 50;
		Pooled (pool, Make ("MonsterFireBall", "Untagged", typeof (MonsterFireBall), typeof (SphereCollider)));
		pool.prefabs["MonsterFireBall"].GetComponent<MonsterFireBall> ().damage = 80;
		Pooled (pool, Make ("MonsterLightBall", "Untagged", typeof (MonsterLightBall), typeof (SphereCollider)));
		pool.prefabs["MonsterLightBall"].GetComponent<MonsterLightBall> ().damage = 100;
		Pooled (pool, Make ("TowerBall", "Untagged", typeof (TowerBall), typeof (Rigidbody), typeof (AudioSource), typeof (SphereCollider)));
		Pooled (pool, Make ("Enemy", "Enemy", typeof (HealthAI), typeof (AI), typeof (BoxCollider)));
		// Boss shares the Enemy tag but gets no AI component, and only its HealthAI is marked as
		// boss.
		Pooled (pool, Make ("Boss", "Enemy", typeof (HealthAI), typeof (BoxCollider)));
		pool.prefabs["Boss"].GetComponent<HealthAI> ().isBoss = true;
		// These two go to the engine as resources under a path key instead of into the pool, and
		// they are not passed to MakeAsset here.
		Engine.RegisterResource ("Magic/TowerBoom", Make ("TowerBoom", "Untagged", typeof (TowerBoom), typeof (AudioSource), typeof (SphereCollider)));
		Engine.RegisterResource ("Skill/SkillDuration", Make ("SkillDuration", "Untagged", typeof (UISprite), typeof (DurationDisplay)));

		// The two refresh points carry their own tags and sit on the z axis at 30 and 40.
		Make ("EnemyRefresh", "EnemyRefresh", typeof (AIManger)).transform.position = new Vector3 (0, 0, 30);
		Make ("BossRefresh", "BossRefresh", typeof (BossManager)).transform.position = new Vector3 (0, 0, 40);
	}

	/// <summary>
	/// Turns the prefab into an asset and files it under its name. A later prefab with the same
	/// name replaces the earlier one.
	/// </summary>
	static void Pooled (SpawnPool pool, GameObject prefab)
	{
		Engine.MakeAsset (prefab);
		pool.prefabs[prefab.name] = prefab;
	}
}
