/*
 * Serves as the single access point for the player's HealthPlayer component. initPlayer must run
 * before anything else, because nearly every method reads or writes hp, and many also send to
 * uiDisplay. Combat, magic, shop, reward and level-up calls change fields on that component
 * directly. Most of them then call SendMessage on the tagged UI object with a method name so the
 * display can refresh. Per-level stat targets come from GameState, while the jewel balance is kept
 * in GameData under the PlayerJewel key rather than on the component.
 */
using UnityEngine;

public class HealthControl
{
    HealthPlayer hp;
    GameObject uiDisplay;

    /// <summary>
    /// Built lazily by GetInstance and shared for the rest of the run, so hp and uiDisplay stay
    /// bound until initPlayer is called again.
    /// </summary>
    static HealthControl instance = null;
    static readonly object syncRoot = new object();


    public static HealthControl GetInstance()
    {
        
        // Doing the null check inside the lock means two callers cannot both see null and each
        // build an instance.
        lock (syncRoot)
        {
            if (instance == null)
            {
                instance = new HealthControl();
            }
           
        }
        return instance;

    }

    /// <summary>
    /// Binds to the first objects found with the Player and PlayUi tags, so it has to be called
    /// after those objects exist in the scene, and again if they are replaced.
    /// </summary>
    public void initPlayer()
    {
        hp = GameObject.FindGameObjectWithTag("Player").GetComponent<HealthPlayer>();
        uiDisplay = GameObject.FindGameObjectWithTag("PlayUi");
    }

    public void HpRefresh()
    {
        // The playerHit message doubles as the general health-bar refresh; PlayerHit and the
        // health branch of UsePoint send it too.
        uiDisplay.SendMessage("playerHit");
    }

    /// <summary>
    /// Armour with def &gt;= 0 removes the share 0.06*def/(1+0.06*def) of the hit, which approaches
    /// but never reaches 100%. For def 10 that is 0.6/1.6 = 0.375, so a 100 hit costs 62.5. With
    /// the magic shield up, the result is further scaled by magicDunDef.
    /// </summary>
    public void PlayerHit(float damage)
    {
        if (hp.def >= 0)
        {
            if (hp.isMagicDun)
            {
                hp.CurrentHealth -= (damage - damage * (hp.def * 0.06f / (1 + 0.06f * hp.def))) * hp.magicDunDef;
            }
            else
            {
                hp.CurrentHealth -= (damage - damage * (hp.def * 0.06f / (1 + 0.06f * hp.def)));
            }

        }
        else
        {
            // Negative armour raises damage by the factor 2 - 0.94^(-def), which tends toward 2.
            // For def -10, 0.94^10 is about 0.539, so a 100 hit costs about 146. At def 0 both
            // formulas give a factor of 1.
            if (hp.isMagicDun)
            {
                hp.CurrentHealth -= damage * (2 - Mathf.Pow(0.94f, -hp.def)) * hp.magicDunDef;
            }
            else
            {
                hp.CurrentHealth -= damage * (2 - Mathf.Pow(0.94f, -hp.def));
            }
        }
        uiDisplay.SendMessage("playerHit");
    }

    public void UseMagic(int mp, string skillName)
    {
        hp.currentMp -= mp;
        uiDisplay.SendMessage("magicUsed");
        // A null or empty skillName only refreshes the MP display, and no skill tip is shown.
        if (skillName!=null&&skillName.Length > 0)
        {
            uiDisplay.SendMessage("SkillTipsOn", skillName);
        }
       
    }

    public void PlayerRecovery(float hit)
    {
        hp.CurrentHealth += hit;
    }

    public void UsePoint(bool isHp)
    {
        if (isHp)
        {
            // The flat 600 heal is capped at MaxHealth. With max 1000 and current 700 the gap is
            // 300, so health becomes 1000; with current 200 it becomes 800.
            if (hp.MaxHealth - hp.CurrentHealth < 600)
            {
                hp.CurrentHealth = hp.MaxHealth; 
            }
            else
            {
                hp.CurrentHealth += 600;
            }
            uiDisplay.SendMessage("playerHit");
        }
        else
        {
            // Mana follows the same rule with a flat 500.
            if (hp.MaxMp - hp.currentMp < 500)
            {
                hp.currentMp = hp.MaxMp;
            }
            else
            {
                hp.currentMp += 500;
            }
            uiDisplay.SendMessage("magicUsed");
        }
    }

    public void BuyPoint(int coins)
    {
        hp.currentCoins -= coins;
        uiDisplay.SendMessage("BuyPoint");
    }

    public int GetPlayerMaxHp()
    {
        return (int)hp.MaxHealth;
    }

    public int GetPlayerMaxMp()
    {
        return (int)hp.MaxMp;
    }

    public void BuyItem(int coins)
    {
        hp.currentCoins -= coins;
    }

    public void SellItem(int coins)
    {
        hp.currentCoins += coins;
    }

    public void killEnemy(int exp,int coins)
    {
        if (GameConfig.stateBuffer) {
            // The buffer adds a rounded 50% to exp and 20% to coins: exp 10 becomes 15, and coins
            // 12 becomes 12 + round(2.4) = 14.
            hp.currentExp += (exp + Mathf.RoundToInt(exp * 0.5f));
            hp.currentCoins += (coins + Mathf.RoundToInt(coins * 0.2f));
        }
        else {
            hp.currentExp += exp;
            hp.currentCoins += coins;
        }
        uiDisplay.SendMessage("MoneyChange");
    }

    public int GetCurrentExp()
    {
        return hp.currentExp;
    }
    public void AddCurrentCoins(int coins)
    {
        hp.currentCoins += coins;
    }

    public void SetCurrentCoins(int coins)
    {
        hp.currentCoins = coins;
    }

    public int GetCurrentCoins()
    {
       return hp.currentCoins;
    }

    public int GetCurrentJewels()
    {
        // Jewels are read from GameData rather than from hp, so they do not depend on the player
        // object.
        return GameData.GetInt("PlayerJewel",0);
    }

    public void ChangeJewels(int jewel,bool isAdd)
    {
        if (isAdd)
        {
            GameData.SetInt("PlayerJewel", GameData.GetInt("PlayerJewel", 0)+jewel);
        }
        else {
            GameData.SetInt("PlayerJewel", GameData.GetInt("PlayerJewel", 0) - jewel);
        }
        // The new balance is flushed to storage before the UI is told that money changed.
        GameData.Flush();
        uiDisplay.SendMessage("MoneyChange");
    }

    public void SkillLevelUp()
    {
        uiDisplay.SendMessage("SkillLevelUp");
    }

    public void Levelup()
    {
        // The level is raised first so that GameState lookups use the new level, while
        // currentLevel - 1 still gives the previous level's base values.
        hp.currentLevel += 1;
        hp.currentExp = 0;

        float oldMaxHp = hp.MaxHealth;
        hp.MaxHealth = GameState.GetInstance().GetPlayerHp(hp.currentLevel);
        // Health keeps its deficit by gaining only the rise in max: 400 of 500, with a new max of
        // 600, becomes 500. At or above the new max it is clamped.
        if (hp.CurrentHealth < hp.MaxHealth)
        {
            hp.CurrentHealth += (hp.MaxHealth - oldMaxHp);
        }
        else {
            hp.CurrentHealth = hp.MaxHealth;
        }

        float oldMaxMp = hp.MaxMp;
        hp.MaxMp = GameState.GetInstance().GetPlayerMp(hp.currentLevel);
        if (hp.currentMp < hp.MaxMp)
        {
            hp.currentMp += (hp.MaxMp - oldMaxMp);
        }
        else {
            hp.currentMp = hp.MaxMp;
        }
      
         // A def within 3 of the old level's base counts as unmodified and snaps to the new base.
         // Otherwise the bonus is kept by adding the base increase; with base 10 rising to 14, a
         // def of 20 becomes 24.
         if (Mathf.Abs(hp.def - GameState.GetInstance().GetPlayerDef(hp.currentLevel - 1)) < 3)
        {
            hp.def = GameState.GetInstance().GetPlayerDef(hp.currentLevel);

        }
        else {
            hp.def = (hp.def + GameState.GetInstance().GetPlayerDef(hp.currentLevel) - GameState.GetInstance().GetPlayerDef(hp.currentLevel - 1));

        }


         if (Mathf.Abs(hp.damage - GameState.GetInstance().GetPlayerDamage(hp.currentLevel - 1)) < 3)
        {
            hp.damage = GameState.GetInstance().GetPlayerDamage(hp.currentLevel);

        }
        else {
            hp.damage = (hp.damage + GameState.GetInstance().GetPlayerDamage(hp.currentLevel)- GameState.GetInstance().GetPlayerDamage(hp.currentLevel-1));
        }

        // Magic damage is always reset to the level value, with no bonus carried over.
        hp.magicDamage = GameState.GetInstance().GetPlayerMagicDamage(hp.currentLevel);
        uiDisplay.SendMessage("LevelUp");
    }

    public void Reborn()
    {
        hp.MaxHealth = GameState.GetInstance().GetPlayerHp(hp.currentLevel);
        hp.CurrentHealth = hp.MaxHealth;
        hp.MaxMp = GameState.GetInstance().GetPlayerMp(hp.currentLevel);
        hp.currentMp = hp.MaxMp;
        uiDisplay.SendMessage("Reborn");
    }

    public void EnemyCD() {

        uiDisplay.SendMessage("EnemyCD");
    }

    public void ChangeItem()
    {
        // Max health and mana are recomputed the same way as in Levelup, but defence, damage and
        // the other stats are overwritten with GameState values outright.
        float oldMaxHp = hp.MaxHealth;
        hp.MaxHealth = GameState.GetInstance().GetPlayerHp(hp.currentLevel);
        if (hp.CurrentHealth < hp.MaxHealth)
        {
            hp.CurrentHealth += (hp.MaxHealth - oldMaxHp);
        }
        else {
            hp.CurrentHealth = hp.MaxHealth;
        }

        float oldMaxMp = hp.MaxMp;
        hp.MaxMp = GameState.GetInstance().GetPlayerMp(hp.currentLevel);
        if (hp.currentMp < hp.MaxMp)
        {
            hp.currentMp += (hp.MaxMp - oldMaxMp);
        }
        else {
            hp.currentMp = hp.MaxMp;
        }

        hp.def = GameState.GetInstance().GetPlayerDef(hp.currentLevel);
        hp.damage = GameState.GetInstance().GetPlayerDamage(hp.currentLevel);
        hp.magicDamage = GameState.GetInstance().GetPlayerMagicDamage(hp.currentLevel);
        hp.crit = GameState.GetInstance().GetPlayerCritProbability();
        hp.vampire = GameState.GetInstance().GetPlayerVampire();
        hp.armorWeaken = GameState.GetInstance().GetPlayerEnemyArmor();
        uiDisplay.SendMessage("ChangeItem");
    }

    public int GetCurrentLevel()
    {
        return hp.currentLevel;
    } 

    public void SetCurrentLevel(int level)
    {
        hp.currentLevel = level;
    } 

    public void PlayerMpRecovery(float mp)
    {
        hp.currentMp += mp;
    }

    public bool IsPlayerMagicDun() {
        return hp.isMagicDun;
    }

    public float GetPlayerDef()
    {
        return hp.def;
    }

    /// <summary>
    /// Assigns the given value rather than adding to the current defence.
    /// </summary>
    public void PlayerDefUp(int def)
    {
        hp.def = def;
    }

    public int GetPlayerMagicDamage()
    {
        return hp.magicDamage;
    }

    public void PlayerMagicDamageUp(int damage)
    {
        hp.magicDamage = damage;
    }
    public int GetPlayerDamage()
    {
        return hp.damage;
    }

    public void PlayerDamageUp(int damage)
    {
        hp.damage = damage;
    }

    public float PlayerCurrentHealth()
    {
        // Negative stored health is reported as 0, while the stored value itself is left
        // unchanged.
        if (hp.CurrentHealth < 0)
        {
            return 0;
        }
        return hp.CurrentHealth;
    }

    public float PlayerCurrentMp()
    {
        if (hp.currentMp < 0)
        {
            return 0;
        }
        return hp.currentMp;
    }

    public bool IsDead()
    {
        return hp.Dead;
    }

    public void SetDead(bool isDead)
    {
        hp.Dead = isDead;
    }

    public void SetIsOnce(bool isOnce)
    {
        hp.isOnce = isOnce;
    }
}
