/*
 * Drives the in-game HUD. Start pulls the player's level-based stats from the HealthControl and
 * GameState singletons into cached maxima and recovery rates, then fills every label. Each frame,
 * Update regenerates HP and MP through HealthControl, mirrors attack, defence and experience, and
 * runs the 30-second countdown between waves that advances GameConfig.currentLevel and respawns
 * enemies and bosses. The private handlers for hits, level-ups, rebirth, item changes and
 * purchases re-read those singletons and refresh the matching widgets, so the cached playerMaxHp,
 * playerMaxMp and recovery rates must be refreshed whenever the player's stats change. Button
 * handlers toggle pause and help through Time.timeScale, show and sell equipment, use medicine,
 * and run a two-step skill upgrade: LevelUpClick shows the eligible buttons and sets GameConfig
 * flags, then skillLevelUpClick spends a point and clears them.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class PlayUI : MonoBehaviour
{
    //playeHp
    public UISlider playerHpSlider;
    //playerMp
    public UISlider playerMpSlider;
    //playerHpNum
    public UILabel playerHpNum;
    //playerMpNum
    public UILabel playerMpNum;
    //playerHpRecovery
    public UILabel playerHpRecovery;
    //playerMpRecovery
    public UILabel playerMpRecovery;
    //playerAttack
    public UILabel playerDamage;
    //playerMagicDamage
    public UILabel playerMagicDamage;
    //playerDef
    public UILabel playerDef;
    //playerLevel
    public UILabel playerLevelNum;
    //playerCoins
    public UILabel playerCoinsNum;
    //playerJewels
    public UILabel playerJewelsNum;
    //playerHpPoint
    public UILabel playerHpPointNum;
    public UILabel playerMpPointNum;
    //skill1
    public UILabel skill1;
    public UILabel skill2;
    public UILabel skill3;
    public UILabel skill4;
    //skill1point
    public UILabel skill1Point;
    public UILabel skill2Point;
    public UILabel skill3Point;
    public UILabel skill4Point;
    public UILabel attrPoint;
    //装备显示
    public UISprite[] item;
    /// <summary>
    /// Its depth is set to -1 while the help page is shown and back to 1 when help closes.
    /// </summary>
    public Camera headIcon;
    public UILabel currentLv;
    public UILabel enemyNum;
    public UILabel enemyTime;
    //playerExpSlider
    public UISprite playerExpSlider;
    //skill icons
    public UISprite skill1icon;
    public UISprite skill2icon;
    public UISprite skill3icon;
    public UISprite skill4icon;
    public UISprite attackIcon;

    //装备信息
    public GameObject itemInfo;
    //技能升级按钮
    public GameObject skillLevel1;
    public GameObject skillLevel2;
    public GameObject skillLevel3;
    public GameObject skillLevel4;
    public GameObject attrLevel;
    //技能升级按钮组
    public GameObject levelupBtn;
    //暂停
    public GameObject pause;
    public GameObject help;
    //提示
    public GameObject tips;
    public GameObject stateTips;

    public GameObject gameOverUI;

    private HealthControl hc;
    private GameState gs;

    private float recoveryHpTime;

    /// <summary>
    /// Cached from GameState in Start and from HealthControl in LevelUp, Reborn and ChangeItem;
    /// Update compares current HP and MP against these to decide whether to regenerate.
    /// </summary>
    private int playerMaxHp;//玩家最大血量
    private int playerMaxMp;//玩家最大魔法值
    private int playerLevelUpExp;//玩家升级需要的经验
    private float hpRecoveryPoint;//血量回复
    private float mpRecoveryPoint;//魔法值回复

    /// <summary>
    /// Time.time when ItemClick opened the item panel; Update hides the panel once more than two
    /// seconds have passed while isItemAttr is set.
    /// </summary>
    private float itemAttrTime;
    private bool isItemAttr;

    private string levelupString;//升级

    private int levelUpIndex;//升级的技能
    /// <summary>
    /// True while LevelUpClick has the upgrade panel open; SkillLevelUp only refreshes skill labels
    /// while it is true.
    /// </summary>
    private bool levelUpDisplay;//是否显示升级技能

    //是否CD
    private bool enemyIsCD;
    //提示动画控制
    private bool isTipsAnim;
    //当前层数
    private string lvStr;
    /// <summary>
    /// Localized prefixes for the enemy count and countdown labels, cached once in Start.
    /// </summary>
    private string enemyNumStr;
    private string enemyCDStr;
    //敌人重生时间
    private float enemyCDTime;

    //出售索引
    private int sellIndex;

    /// <summary>
    /// 初始化音效和装备栏
    /// </summary>
    void Awake()
    {
        // Called only to obtain the audio manager instance before Start runs; the return value is
        // discarded.
        GameAudioManger.GetInstance();
        // Blanks all six equipment slot sprites, so no icon shows until ChangeItem fills them.
        for (int i = 0; i < 6; i++)
        {
            item[i].spriteName = string.Empty;
        }
    }

    /// <summary>
    /// 初始化参数
    /// </summary>
    void Start()
    {
        // Recorded so that RechargeUI.BuyResult credits jewels to the live HealthControl rather
        // than to saved data while in play.
        GameConfig.currentScene = GameScene.PlayScene;
        //******基础数据初始化
        hc = HealthControl.GetInstance();
        // Runs before the stat lookups below, which all key on hc.GetCurrentLevel().
        hc.initPlayer();
        gs = GameState.GetInstance();
        gs.StateInit();
        gs.StartGame();
        // On first launch the saved FirstHelp flag is false, so help opens and the game is frozen
        // with timeScale 0; HelpClick later unfreezes it and saves the flag.
        if (!GameData.GetBool("FirstHelp",false))
        {
            help.SetActive(true);
            headIcon.depth = -1f;
            Time.timeScale = 0f;
        }
        else
        {
            help.SetActive(false);
        }
        // The help image path comes from a localized key, so each language can load its own
        // texture from Resources/Texture/Help.
        help.GetComponent<UITexture>().mainTexture = Resources.Load("Texture/Help/"+Localization.instance.Get("helpPage")) as Texture;
        //新手礼物
        hc.AddCurrentCoins(800);
        itemInfo.SetActive(false);
        pause.SetActive(false);
        //******数值初始化******
        //玩家等级
        playerLevelNum.text = string.Empty + hc.GetCurrentLevel();
        //最大血量
        playerMaxHp = gs.GetPlayerHp(hc.GetCurrentLevel());
        //最大魔法值
        playerMaxMp = gs.GetPlayerMp(hc.GetCurrentLevel());
        //玩家升级需要经验
        playerLevelUpExp = gs.GetLevelUpExp(hc.GetCurrentLevel());
        //玩家血量回复速度
        hpRecoveryPoint = gs.GetPlayerHpRecovery(hc.GetCurrentLevel());
        //玩家魔法值回复
        mpRecoveryPoint = gs.GetPlayerMpRecovery(hc.GetCurrentLevel());
        //玩家攻击力
        playerDamage.text = string.Empty + gs.GetPlayerDamage(hc.GetCurrentLevel());
        //玩家防御力
        playerDef.text = string.Empty + gs.GetPlayerDef(hc.GetCurrentLevel());
        playerMagicDamage.text = string.Empty + gs.GetPlayerMagicDamage(hc.GetCurrentLevel());
        //设置玩家血量UI
        playerHpNum.text = playerMaxHp + "/" + playerMaxHp;
        //魔法UI
        playerMpNum.text = playerMaxMp + "/" + playerMaxMp;
        //经验UI
        playerExpSlider.fillAmount = 0f;
        //金币
        playerCoinsNum.text = string.Empty + hc.GetCurrentCoins();
        //宝石
        playerJewelsNum.text = string.Empty + hc.GetCurrentJewels();
        //药品
        playerHpPointNum.text = string.Empty + gs.GetHealthPoint();
        playerMpPointNum.text = string.Empty + gs.GetMagicPoint();
        //技能属性UI
        //技能1
        skill1.text = string.Empty;
        skill2.text = string.Empty;
        skill3.text = string.Empty;
        skill4.text = string.Empty;
        //技能1等级
        skill1Point.text = string.Empty;
        skill2Point.text = string.Empty;
        skill3Point.text = string.Empty;
        skill4Point.text = string.Empty;
        attrPoint.text = string.Empty;
        //技能可升级按钮
        skillLevel1.SetActive(false);
        skillLevel2.SetActive(false);
        skillLevel3.SetActive(false);
        skillLevel4.SetActive(false);
        attrLevel.SetActive(false);
        // The level-up button starts visible with the current skill point count, even when that
        // count is zero.
        levelupBtn.SetActive(true);
        //状态提示
        stateTips.SetActive(false);
        //重生提示
        enemyTime.text = string.Empty;
        //升级
        levelupString = Localization.instance.Get("levelup");
        levelupBtn.transform.FindChild("Label").GetComponent<UILabel>().text = levelupString + " + " + gs.GetSkillPoint();
        // The font size is stored as text in the localization table and parsed as an integer; a
        // non-numeric entry throws here.
        enemyNum.fontSize = int.Parse(Localization.instance.Get("enemyFontSize"));
        enemyTime.fontSize = int.Parse(Localization.instance.Get("enemyFontSize"));

        //Skill Icon
        switch(GameConfig.currentRole)
        {
            // Roles 1 to 3 each get their own attack and skill sprites; any other role value
            // leaves the icons as they are in the scene.
            case 1:
                attackIcon.spriteName = "game_jn_1";
                skill1icon.spriteName = "knight_skill1";
                skill2icon.spriteName = "knight_skill2";
                skill3icon.spriteName = "knight_skill3";
                skill4icon.spriteName = "knight_skill4";
                break;
            case 2:
                attackIcon.spriteName = "game_jn_3";
                skill1icon.spriteName = "paladin_skill1";
                skill2icon.spriteName = "paladin_skill2";
                skill3icon.spriteName = "paladin_skill3";
                skill4icon.spriteName = "paladin_skill4";
                break;
            case 3:
                attackIcon.spriteName = "game_jn_2";
                skill1icon.spriteName = "mage_skill1";
                skill2icon.spriteName = "mage_skill2";
                skill3icon.spriteName = "mage_skill3";
                skill4icon.spriteName = "mage_skill4";
                break;
        }

        // Localized prefix for the level label that Update writes every frame.
        lvStr = Localization.instance.Get("currentLv");
        enemyNumStr = Localization.instance.Get("currentEnemyNum");
        enemyCDStr = Localization.instance.Get("enemyCD");
    }

    void Update()
    {
        // Regeneration runs only while the player is alive; the stat labels, experience and wave
        // countdown below update regardless.
        if (!hc.IsDead())
        {
            //玩家血量回复
            if (hc.PlayerCurrentHealth() < playerMaxHp)
            {
                //回血
                hc.PlayerRecovery(hpRecoveryPoint / (1 / Time.deltaTime));
                //血量百分比
                playerHpSlider.value = hc.PlayerCurrentHealth() / playerMaxHp;
                //文字
                playerHpNum.text = Mathf.RoundToInt(hc.PlayerCurrentHealth()) + "/" + playerMaxHp;
                // The +rate text shows only while regenerating and is blanked once HP reaches the
                // cached maximum.
                playerHpRecovery.text = "+" + hpRecoveryPoint.ToString("0.0");
            }
            else
            {
                playerHpRecovery.text = string.Empty;
            }
            if (hc.PlayerCurrentMp() < playerMaxMp)
            {
                //回魔
                hc.PlayerMpRecovery(mpRecoveryPoint / (1 / Time.deltaTime));
                //魔法值百分比
                playerMpSlider.value = hc.PlayerCurrentMp() / playerMaxMp;
                //文字
                playerMpNum.text = Mathf.RoundToInt(hc.PlayerCurrentMp()) + "/" + playerMaxMp;
                playerMpRecovery.text = "+" + mpRecoveryPoint.ToString("0.0");
            }
            else
            {
                playerMpRecovery.text = string.Empty;
            }
        }
        //属性回显
        playerDef.text = string.Empty + hc.GetPlayerDef();
        playerDamage.text = string.Empty + hc.GetPlayerDamage();
        playerMagicDamage.text = string.Empty + hc.GetPlayerMagicDamage();
        // Fill is current experience over the amount needed for the next level, cast to float to
        // avoid integer division; 150 of 600 gives 0.25.
        playerExpSlider.fillAmount = (float)hc.GetCurrentExp() / playerLevelUpExp;
        currentLv.text = lvStr + " :" + GameConfig.currentLevel;
        enemyNum.text = enemyNumStr + " :" + gs.GetEnemyCount();
        //重生时间计算
        if (enemyIsCD)
        {
            // The countdown that EnemyCD starts at 30 seconds; the label shows the seconds left,
            // truncated.
            enemyCDTime -= Time.deltaTime;
            enemyTime.text = enemyCDStr + " :" + (int)enemyCDTime;
            if (enemyCDTime <= 0f)
            {
                // Levels stop at 30; at or above it the countdown simply ends without loading
                // another wave.
                if (GameConfig.currentLevel < 30)
                {
                    GameConfig.runTimes ++;
                    GameConfig.currentLevel++;
                    // Reaching level 30 slides in the last-wave tip.
                    if (GameConfig.currentLevel == 30)
                    {
                        tips.GetComponent<UILabel>().text = Localization.instance.Get("lastOne");
                        TipsAnim();
                    }
                    enemyCDTime = 0;
                    enemyTime.text = string.Empty;
                    // Enemies are reloaded first, then LoadBoss checks whether the new level is a
                    // boss level.
                    LoadEnemy();
                    LoadBoss();
                }
                // Cleared in both branches, so each EnemyCD call yields exactly one countdown.
                enemyIsCD = false;
            }
        }
        //装备信息显示
        if ((Time.time - itemAttrTime) > 2 && isItemAttr)
        {
            // Hides the item panel that ItemClick opened once its two seconds are up.
            itemInfo.SetActive(false);
            isItemAttr = false;
        }
    }
    /// <summary>
    /// 重新加载怪物
    /// </summary>
    private void LoadEnemy()
    {
        // Resets enemy sounds, then tells every object tagged EnemyRefresh to load its enemies;
        // each tagged object needs an AIManger component.
        GameAudioManger.enemyAudio.InitSound();
        GameObject[] enemyRefresh = GameObject.FindGameObjectsWithTag("EnemyRefresh");
        for (int i = 0, length = enemyRefresh.Length; i < length; i++)
        {
            enemyRefresh[i].GetComponent<AIManger>().LoadEnemy();
        }
    }
    /// <summary>
    /// 加载BOSS
    /// </summary>
    private void LoadBoss()
    {
        // Bosses appear at levels 10, 20 and 30, and level / 10 picks boss 1, 2 or 3; an object
        // tagged BossRefresh must exist.
        if (GameConfig.currentLevel == 10 || GameConfig.currentLevel == 20 || GameConfig.currentLevel == 30)
        {
            StateTipsOn(Localization.instance.Get("bossRefresh"));
            GameObject.FindGameObjectWithTag("BossRefresh").GetComponent<BossManager>().InitBoss(GameConfig.currentLevel / 10);
        }
    }
    /// <summary>
    /// 游戏结束
    /// </summary>
    IEnumerator GameCompleted()
    {
        // Shows the completion tip, waits, then ends the game; the GameConfig.GameOver check keeps
        // the game from ending a second time if it is already over.
        tips.GetComponent<UILabel>().text = Localization.instance.Get("gameCompleted");
        TipsAnim();
        // WaitForSeconds uses scaled time, so pausing with timeScale 0 delays the end screen.
        yield return new WaitForSeconds(4f);
        if (!GameConfig.GameOver)
        {
            GameState.GetInstance().GameOver(true);
            gameOverUI.SetActive(true);
            gameOverUI.SendMessage("GameOver");
            GameConfig.GameOver = true;
        }
    }

    //ui相关逻辑
    private void playerHit()
    {
        // Redraws the HP bar and text from HealthControl against the cached maximum; the label
        // rounds to the nearest whole number.
        playerHpSlider.value = hc.PlayerCurrentHealth() / playerMaxHp;
        playerHpNum.text = Mathf.RoundToInt(hc.PlayerCurrentHealth()) + "/" + playerMaxHp;
    }
    private void magicUsed()
    {
        // Same redraw for MP against the cached MP maximum.
        playerMpSlider.value = hc.PlayerCurrentMp() / playerMaxMp;
        playerMpNum.text = Mathf.RoundToInt(hc.PlayerCurrentMp()) + "/" + playerMaxMp;
    }
    /// <summary>
    /// 玩家升级状态
    /// </summary>
    private void LevelUp()
    {
        GameAudioManger.playerAudio.PlayerLevelUp();
        //玩家等级
        playerLevelNum.text = string.Empty + hc.GetCurrentLevel();
        //属性点提升
        playerMaxHp = hc.GetPlayerMaxHp();
        playerMaxMp = hc.GetPlayerMaxMp();
        playerHit();
        magicUsed();
        //玩家升级需要经验
        playerLevelUpExp = gs.GetLevelUpExp(hc.GetCurrentLevel());
        //玩家血量回复速度
        hpRecoveryPoint = gs.GetPlayerHpRecovery(hc.GetCurrentLevel());
        //玩家魔法值回复
        mpRecoveryPoint = gs.GetPlayerMpRecovery(hc.GetCurrentLevel());
        //经验UI
        playerExpSlider.fillAmount = 0;
        //升级按钮
        levelupBtn.SetActive(true);
        levelupBtn.transform.FindChild("Label").GetComponent<UILabel>().text = levelupString + " + " + gs.GetSkillPoint();
    }
    /// <summary>
    /// 玩家重生
    /// </summary>
    private void Reborn()
    {
        // Shows full bars without reading current HP or MP, using the latest maxima from
        // HealthControl.
        playerMaxHp = hc.GetPlayerMaxHp();
        playerMaxMp = hc.GetPlayerMaxMp();
        playerHpNum.text = playerMaxHp + "/" + playerMaxHp;
        playerMpNum.text = playerMaxMp + "/" + playerMaxMp;
        playerHpSlider.value = 1;
        playerMpSlider.value = 1;
    }
    /// <summary>
    /// 状态提示
    /// </summary>
    /// <param name="tips">提示</param>
    private void StateTipsOn(string tips)
    {
        // Activates the state tip label and replaces its text; Start is the only place in this
        // class that hides it.
        stateTips.SetActive(true);
        stateTips.GetComponent<UILabel>().text = tips;
    }
    /// <summary>
    /// 技能提示
    /// </summary>
    private void SkillTipsOn(string tips)
    {
        // Spawns a SkillTips instance from the SkillCache pool as a child of this object and sets
        // its label text; that pool must exist in PoolManager.
        PoolManager.Pools["SkillCache"].Spawn("SkillTips", this.transform).GetComponent<UILabel>().text = tips;
    }
    /// <summary>
    /// 是否需要CD
    /// </summary>
    private void EnemyCD()
    {
        // Below level 30 this starts the 30-second countdown that Update runs and pays a coin
        // reward. At 30 or above it only starts the ending, and only once GameConfig.BossCount is
        // zero.
        if (GameConfig.currentLevel < 30)
        {
            enemyIsCD = true;
            enemyCDTime = 30;
            //add coins
            int coins = (GameConfig.currentLevel - 1) * 50 + 200;
            hc.AddCurrentCoins(coins);
            MoneyChange();
            //提示
            tips.GetComponent<UILabel>().text = Localization.instance.Get("levelCompleted") + "   " + coins;
            TipsAnim();
        }
        else
        {
            //通关
            if (GameConfig.BossCount == 0)
            {
                StartCoroutine(GameCompleted());
            }
        }
    }
    private void TipsAnim()
    {
        // Each call flips isTipsAnim, so successive calls alternate the nine-second tween target
        // between x -1366 and x 1366.
        isTipsAnim = !isTipsAnim;
        if (isTipsAnim)
        {
            TweenPosition.Begin(tips, 9, new Vector3(-1366, 0, 0));
        }
        else
        {
            TweenPosition.Begin(tips, 9, new Vector3(1366, 0, 0));
        }
    }
    /// <summary>
    /// 加点对应UI
    /// </summary>
    private void SkillLevelUp()
    {
        // Labels are refreshed only while the upgrade panel is open, which is why
        // skillLevelUpClick calls this before clearing levelUpDisplay.
        if (levelUpDisplay)
        {
            // Each skill label shows a base value plus a per-level step for the current role. For
            // example, role 1's skill 1 at level 3 shows 75 + 15*(3-1) = 105. Skills still at
            // level 0 keep blank labels.
            if (gs.GetSkillLevel(1) > 0)
            {
                switch(GameConfig.currentRole)
                {
                    case 1:
                        skill1.text = string.Empty + (75 + 15 * (gs.GetSkillLevel(1) - 1));
                        break;
                    case 2:
                        skill1.text = string.Empty + (90 + 20 * (gs.GetSkillLevel(1) - 1));
                        break;
                    case 3:
                        skill1.text = string.Empty + (130 + 25 * (gs.GetSkillLevel(1) - 1));
                        break;
                }
                skill1Point.text = "Lv." + gs.GetSkillLevel(1);
            }
            if (gs.GetSkillLevel(2) > 0)
            {
                switch(GameConfig.currentRole)
                {
                    case 1:
                        skill2.text = string.Empty + (50 + 10 * (gs.GetSkillLevel(2) - 1));
                        break;
                    case 2:
                        skill2.text = string.Empty + (80 + 20 * (gs.GetSkillLevel(2) - 1));
                        break;
                    case 3:
                        skill2.text = string.Empty + (100 + 20 * (gs.GetSkillLevel(2) - 1));
                        break;
                }
                skill2Point.text = "Lv." + gs.GetSkillLevel(2);
            }
            if (gs.GetSkillLevel(3) > 0)
            {
                switch(GameConfig.currentRole)
                {
                    case 1:
                        skill3.text = string.Empty + (90 + 10 * (gs.GetSkillLevel(3) - 1));
                        break;
                    case 2:
                        skill3.text = string.Empty + (100 + 20 * (gs.GetSkillLevel(3) - 1));
                        break;
                    case 3:
                        skill3.text = string.Empty + (150 + 30 * (gs.GetSkillLevel(3) - 1));
                        break;
                }
                skill3Point.text = "Lv." + gs.GetSkillLevel(3);
            }
            if (gs.GetSkillLevel(4) > 0)
            {
                switch(GameConfig.currentRole)
                {
                    case 1:
                        skill4.text = string.Empty + (140 + 30 * (gs.GetSkillLevel(4) - 1));
                        break;
                    case 2:
                        skill4.text = string.Empty + (200 + 50 * (gs.GetSkillLevel(4) - 1));
                        break;
                    case 3:
                        skill4.text = string.Empty + (250 + 100 * (gs.GetSkillLevel(4) - 1));
                        break;
                }
                skill4Point.text = "Lv." + gs.GetSkillLevel(4);
            }
            //基础属性提升判断
            if (gs.GetSkillLevel(5) > 0)
            {
                attrPoint.text = "Lv." + gs.GetSkillLevel(5);
                hc.ChangeItem();
            }
        }
    }
    /// <summary>
    /// 物品变更
    /// </summary>
    private void ChangeItem()
    {
        //最大血量和魔法值
        playerMaxHp = hc.GetPlayerMaxHp();
        playerMaxMp = hc.GetPlayerMaxMp();
        // These labels print the current values unrounded, unlike playerHit and magicUsed.
        playerHpNum.text = hc.PlayerCurrentHealth() + "/" + playerMaxHp;
        playerMpNum.text = hc.PlayerCurrentMp() + "/" + playerMaxMp;
        hpRecoveryPoint = gs.GetPlayerHpRecovery(hc.GetCurrentLevel());
        //玩家魔法值回复
        mpRecoveryPoint = gs.GetPlayerMpRecovery(hc.GetCurrentLevel());
        ItemManger itemManger = ItemManger.GetInstance();
        int[] itemArray = itemManger.GetItemArray();
        for (int i = 0; i < 6; i++)
        {
            // A slot value of 0 means empty; any other id n shows the sprite "item" + n, so id 7
            // becomes item7.
            if (itemArray[i] != 0)
            {
                item[i].spriteName = ("item" + itemArray[i]);
            }
            else
            {
                item[i].spriteName = string.Empty;
            }
        }
        MoneyChange();
    }
    /// <summary>
    /// ui－购买属性
    /// </summary>
    private void BuyPoint()
    {
        // Redraws both medicine counts from GameState, then coins and jewels.
        playerHpPointNum.text = string.Empty + gs.GetHealthPoint();
        playerMpPointNum.text = string.Empty + gs.GetMagicPoint();
        MoneyChange();
    }
    /// <summary>
    /// 金钱－宝石变更
    /// </summary>
    private void MoneyChange()
    {
        playerCoinsNum.text = string.Empty + hc.GetCurrentCoins();
        playerJewelsNum.text = string.Empty + hc.GetCurrentJewels();
    }
    private void ItemClick(GameObject obj)
    {
        ItemManger itemManger = ItemManger.GetInstance();
        // The slot index comes from the button name, so Button3 becomes 2. Buttons must be named
        // Button1 to Button6, and any other name makes the parse throw.
        int index = int.Parse(obj.name.Replace("Button", string.Empty)) - 1;
        if (itemManger.GetItemArray()[index] != 0)
        {
            sellIndex = index;
            int price = itemManger.GetItemPrice(sellIndex);
            // The sell price is a quarter of the item price, using integer division, so 250
            // becomes 62.
            price /= 4;
            // Starts the two-second display timer that Update checks.
            itemAttrTime = Time.time;
            isItemAttr = true;
            itemInfo.SetActive(true);
            // Keys such as item7 and itemDesc7 are set on the UILocalize components and also
            // looked up at once to fill the labels.
            string itemName = itemInfo.transform.FindChild("ItemName").GetComponent<UILocalize>().key = "item" + itemManger.GetItemArray()[sellIndex];
            string itemDesc = itemInfo.transform.FindChild("ItemDesc").GetComponent<UILocalize>().key = "itemDesc" + itemManger.GetItemArray()[sellIndex];
            itemInfo.transform.FindChild("ItemName").GetComponent<UILabel>().text = Localization.instance.Get(itemName);
            itemInfo.transform.FindChild("ItemDesc").GetComponent<UILabel>().text = Localization.instance.Get(itemDesc);
            itemInfo.transform.FindChild("SellBtn").FindChild("Label").GetComponent<UILabel>().text = string.Empty + price;
        }
    }
    private void ItemSell(GameObject obj)
    {
        // The price is read back from the sell button label, so it depends on ItemClick having
        // written it for the same sellIndex.
        int price = int.Parse(itemInfo.transform.FindChild("SellBtn").FindChild("Label").GetComponent<UILabel>().text);
        ItemManger.GetInstance().SellEquipment(sellIndex);
        hc.SellItem(price);
        hc.ChangeItem();
        itemInfo.SetActive(false);
    }
    private void HelpClick(GameObject obj)
    {
        // Restores the head camera depth and timeScale 1, and saves FirstHelp only once, so Start
        // no longer opens help.
        headIcon.depth = 1f;
        help.SetActive(false);
        Time.timeScale = 1f;
        if (!GameData.GetBool("FirstHelp",false))
        {
            GameData.SetBool("FirstHelp",true);
            GameData.Flush();
        }
    }
    private void HelpBtnClick(GameObject obj)
    {
        // Reopens help and freezes the game, as Start does on first launch.
        headIcon.depth = -1f;
        help.SetActive(true);
        Time.timeScale = 0;
    }
    private void PauseClick(GameObject obj)
    {
        // Ignored once the game is over; the clicked object's name selects pause, resume or exit.
        if (!GameConfig.GameOver)
        {
            switch (obj.name)
            {
                case "PauseBtn":
                    pause.SetActive(true);
                    GameAudioManger.playerAudio.PlayerStopRunSound();
                    Time.timeScale = 0;
                    GameConfig.isPause = true;
                    break;
                case "Resume":
                    pause.SetActive(false);
                    Time.timeScale = 1;
                    GameConfig.isPause = false;
                    break;
                case "Exit":
                    // Saves GameConfig.bufferTime and resets timeScale before loading scene 0, so
                    // the next scene does not start frozen.
                    GameData.SetInt("BufferTime", GameConfig.bufferTime);
                    GameData.Flush();
                    Time.timeScale = 1;
                    GameConfig.isPause = false;
                    Application.LoadLevel(0);
                    break;
            }
        }
    }
    private void PointClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "HpMedicine":
                if (!hc.IsDead() )
                {                   
                    // Medicine is used only with stock left and HP below the maximum. With stock
                    // at full HP nothing happens; with none left, a tip is sent to StateTipsOn on
                    // the object tagged PlayUi.
                    if (gs.GetHealthPoint() > 0 && hc.PlayerCurrentHealth() < hc.GetPlayerMaxHp())
                    {
                        gs.UseHealthPoint();
                        GameAudioManger.playerAudio.PlayerUsePoint();
                        playerHpPointNum.text = string.Empty + gs.GetHealthPoint();
                    }
                    else if (gs.GetHealthPoint() <= 0)
                    {
                        GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn", "No medicine, please go to the store to get");
                        GameAudioManger.playerAudio.PlayerStoreSound(false);
                    }
                }
                break;
            case "MpMedicine":
                if (!hc.IsDead() )
                {                   
                    // Same rules for MP medicine against the MP maximum.
                    if (gs.GetMagicPoint() > 0 && hc.PlayerCurrentMp() < hc.GetPlayerMaxMp())
                    {
                        gs.UseMagicPoint();
                        GameAudioManger.playerAudio.PlayerUsePoint();
                        playerMpPointNum.text = string.Empty + gs.GetMagicPoint();
                    }
                    else if (gs.GetMagicPoint() <= 0)
                    {
                        GameObject.FindGameObjectWithTag("PlayUi").SendMessage("StateTipsOn", "No medicine, please go to the store to get");
                        GameAudioManger.playerAudio.PlayerStoreSound(false);
                    }
                }
                break;
        }
    }
    private bool GetSkillCha(int index)
    {
        // Each case puts the requested skill's level in level1 and the other two of skills 1 to 3
        // in level2 and level3. If the requested skill is strictly the highest, it may rise only
        // while skill points exceed its level; otherwise the result is true. For example, skill 1
        // at 3 with the others at 1 and 2 and 3 points gives 3-3=0, so false. Any other index
        // returns true.
        int level1 = 0, level2 =0, level3 =0;
        bool isLevel = true;
        switch (index)
        {
            case 1:
                level1 = gs.GetSkillLevel(1);
                level2 = gs.GetSkillLevel(2);
                level3 = gs.GetSkillLevel(3);
                if (level1 > level2 && level1 > level3)
                {
                    if (gs.GetSkillPoint() - level1 > 0)
                    {
                        isLevel = true;
                    }
                    else
                    {
                        isLevel = false;
                    }
                }
                else
                {
                    isLevel = true;
                }
                break;
            case 2:
                level2 = gs.GetSkillLevel(1);
                level1 = gs.GetSkillLevel(2);
                level3 = gs.GetSkillLevel(3);
                if (level1 > level2 && level1 > level3)
                {
                    if (gs.GetSkillPoint() - level1 > 0)
                    {
                        isLevel = true;
                    }
                    else
                    {
                        isLevel = false;
                    }
                }
                else
                {
                    isLevel = true;
                }
                break;
            case 3:
                level2 = gs.GetSkillLevel(1);
                level3 = gs.GetSkillLevel(2);
                level1 = gs.GetSkillLevel(3);
                if (level1 > level2 && level1 > level3)
                {
                    if (gs.GetSkillPoint() - level1 > 0)
                    {
                        isLevel = true;
                    }
                    else
                    {
                        isLevel = false;
                    }
                }
                else
                {
                    isLevel = true;
                }
                break;
        }
        return isLevel;
    }
    /// <summary>
    /// 技能层级提升
    /// </summary>
    private void LevelUpClick(GameObject obj)
    {
        // The first click opens the panel and the second closes it. Opening shows eligible buttons
        // only when points remain, but levelUpDisplay becomes true either way.
        if (!levelUpDisplay)
        {
            if (gs.GetSkillPoint() > 0)
            {
                if (GetSkillCha(1))
                {
                    // Skills 1 to 3 cap at level 10.
                    if (gs.GetSkillLevel(1) < 10)
                    {
                        skillLevel1.SetActive(true);
                        GameConfig.skill1_levelup = true;
                    }
                }
                if (GetSkillCha(2))
                {
                    if (gs.GetSkillLevel(2) < 10)
                    {
                        skillLevel2.SetActive(true);
                        GameConfig.skill2_levelup = true;
                    }
                }
                if (GetSkillCha(3))
                {
                    if (gs.GetSkillLevel(3) < 10)
                    {
                        skillLevel3.SetActive(true);
                        GameConfig.skill3_levelup = true;
                    }
                }
                // Skill 4 caps at 5 and also needs player level / 8, an integer, to exceed its
                // level. At player level 16, 16/8 = 2, so it can reach level 2.
                if (gs.GetSkillLevel(4) < 5 && ((hc.GetCurrentLevel() / 8) > gs.GetSkillLevel(4)))
                 {
                    skillLevel4.SetActive(true);
                    GameConfig.skill4_levelup = true;
                }
                // The attribute upgrade is offered whenever points remain.
                attrLevel.SetActive(true);
                GameConfig.attr_levelup = true;
            }
            levelUpDisplay = true;
        }
        else
        {
            // Closing the panel clears every upgrade flag and hides all the buttons.
            GameConfig.skill1_levelup = false;
            GameConfig.skill2_levelup = false;
            GameConfig.skill3_levelup = false;
            GameConfig.skill4_levelup = false;
            GameConfig.attr_levelup = false;
            skillLevel1.SetActive(false);
            skillLevel2.SetActive(false);
            skillLevel3.SetActive(false);
            skillLevel4.SetActive(false);
            attrLevel.SetActive(false);
            levelUpDisplay = false;
        }
    }
    /// <summary>
    /// 层级提升
    /// </summary>
    private void skillLevelUpClick(GameObject obj)
    {
        // Skills 1 to 4 need both their GameConfig flag and a visible button; the Attack upgrade
        // checks only its flag.
        switch (obj.name)
        {
            case "Skill1":
                if (GameConfig.skill1_levelup)
                {
                    if (skillLevel1.activeInHierarchy)
                    {
                        levelUpIndex = 1;
                        gs.SkillLevelUp(1);
                    }
                }
                break;
            case "Skill2":
                if (GameConfig.skill2_levelup)
                {
                    if (skillLevel2.activeInHierarchy)
                    {
                        levelUpIndex = 2;
                        gs.SkillLevelUp(2);
                    }
                }
                break;
            case "Skill3":
                if (GameConfig.skill3_levelup)
                {
                    if (skillLevel3.activeInHierarchy)
                    {
                        levelUpIndex = 3;
                        gs.SkillLevelUp(3);
                    }
                }
                break;
            case "Skill4":
                if (GameConfig.skill4_levelup)
                {
                    if (skillLevel4.activeInHierarchy)
                    {
                        levelUpIndex = 4;
                        gs.SkillLevelUp(4);
                    }
                }
                break;
            case "Attack":
                if (GameConfig.attr_levelup)
                {
                    levelUpIndex = 5;
                    gs.SkillLevelUp(5);
                }
                break;
        }
        // Every click closes all upgrades, even one that spent nothing, so each opening of the
        // panel allows at most one upgrade.
        GameConfig.skill1_levelup = false;
        GameConfig.skill2_levelup = false;
        GameConfig.skill3_levelup = false;
        GameConfig.skill4_levelup = false;
        GameConfig.attr_levelup = false;
        skillLevel1.SetActive(false);
        skillLevel2.SetActive(false);
        skillLevel3.SetActive(false);
        skillLevel4.SetActive(false);
        attrLevel.SetActive(false);
        // The level-up button either shows the remaining point count or hides at zero.
        if (gs.GetSkillPoint() > 0)
        {
            levelupBtn.transform.FindChild("Label").GetComponent<UILabel>().text = levelupString + " + " + gs.GetSkillPoint();
        }
        else
        {
             levelupBtn.SetActive(false);
        }
        // Runs while levelUpDisplay is still true, which SkillLevelUp requires, so it must stay
        // before the flag is cleared.
        SkillLevelUp();
        levelUpDisplay = false;
    }
    /// <summary>
    /// 玩家死亡响应
    /// </summary>
    private void PlayerDead()
    {
        
    }
}
