/*
 * Serializable configuration data. Each row class holds public fields for one entry, and each
 * wrapper holds a list of rows plus lookups. Every GetLVCfg, GetIDCfg and GetIndexCfg scans its
 * list from the front, returns the first row whose key matches, and returns null when none does.
 * Callers must therefore check for null, and a duplicate key hides the later rows. GetCount
 * reports only the list length, not the range of key values. GameManager picks a level's spawn
 * lists from a SceneConfig, and LanguagesConfig hands back its first language entry.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One upgrade level row. LV is the key that GetLVCfg matches; the other fields are plain values
/// read by callers.
/// </summary>
[Serializable]
public class UpgradeConfig
{
    public int LV;
    public int power1, money1;
    public int useTime;
    public UpgradeConfig() { }
}
[Serializable]
public class UpgradesConfig
{
    public List<UpgradeConfig> upgradesConfig;
    public UpgradesConfig() { }

    /// <summary>
    /// Matches on the LV field, not on list position. With rows for LV 1, 2 and 5, GetLVCfg(3)
    /// returns null even though GetCount() is 3.
    /// </summary>
    public UpgradeConfig GetLVCfg(int lv)
    {
        for (int i = 0; i < upgradesConfig.Count; i++)
        {
            if (upgradesConfig[i].LV == lv)
                return upgradesConfig[i];
        }
        return null;
    }

    /// <summary>
    /// Counts rows only; use GetLVCfg to check whether a given level exists.
    /// </summary>
    public int GetCount()
    {
        return upgradesConfig.Count;
    }
}
/// <summary>
/// Same shape as UpgradeConfig but with a single power and money pair, keyed by LV.
/// </summary>
[Serializable]
public class MainGunUpgradeConfig
{
    public int LV;
    public int power, money;
    public MainGunUpgradeConfig() { }
}
[Serializable]
public class MainGunUpgradesConfig
{
    public List<MainGunUpgradeConfig> mainGunUpgrades;
    public MainGunUpgradesConfig() { }

    /// <summary>
    /// Linear scan on LV: the first matching row wins, and a missing level gives null.
    /// </summary>
    public MainGunUpgradeConfig GetLVCfg(int lv)
    {
        for (int i = 0; i < mainGunUpgrades.Count; i++)
        {
            if (mainGunUpgrades[i].LV == lv)
                return mainGunUpgrades[i];
        }
        return null;
    }

    public int GetCount()
    {
        return mainGunUpgrades.Count;
    }
}
/// <summary>
/// Life upgrade row keyed by LV, with the same fields as the main gun row.
/// </summary>
[Serializable]
public class LifeUpgradeConfig
{
    public int LV;
    public int power, money;
    public LifeUpgradeConfig() { }
}
[Serializable]
public class LifeUpgradesConfig
{
    public List<LifeUpgradeConfig> lifeUpgrades;
    public LifeUpgradesConfig() { }

    /// <summary>
    /// The same first-match, null-on-miss scan, run over lifeUpgrades.
    /// </summary>
    public LifeUpgradeConfig GetLVCfg(int lv)
    {
        for (int i = 0; i < lifeUpgrades.Count; i++)
        {
            if (lifeUpgrades[i].LV == lv)
                return lifeUpgrades[i];
        }
        return null;
    }

    public int GetCount()
    {
        return lifeUpgrades.Count;
    }
}

/// <summary>
/// Magnet upgrade row, also keyed by LV.
/// </summary>
[Serializable]
public class MagnetUpgradeConfig
{
    public int LV;
    public int power, money;
    public MagnetUpgradeConfig() { }
}
[Serializable]
public class MagnetUpgradesConfig
{
    public List<MagnetUpgradeConfig> magnetUpgrades;
    public MagnetUpgradesConfig() { }

    /// <summary>
    /// First-match scan over magnetUpgrades by LV; returns null when no row matches.
    /// </summary>
    public MagnetUpgradeConfig GetLVCfg(int lv)
    {
        for (int i = 0; i < magnetUpgrades.Count; i++)
        {
            if (magnetUpgrades[i].LV == lv)
                return magnetUpgrades[i];
        }
        return null;
    }

    /// <summary>
    /// Row count only, so it does not show which LV values are present.
    /// </summary>
    public int GetCount()
    {
        return magnetUpgrades.Count;
    }
}


/// <summary>
/// One achievement row with two separate keys, ID and index, each searched by its own lookup. The
/// same row type serves the daily list in AchievementsDaysConfig.
/// </summary>
[Serializable]
public class AchievementConfig
{
    public int ID;
    public int index;
    public int type;
    public int count;
    public int rewardType;
    public int reward;
    public AchievementConfig() { }
}
[Serializable]
public class AchievementsConfig
{
    public List<AchievementConfig> achievements;
    public AchievementsConfig() { }

    /// <summary>
    /// Searches by ID only; a row whose index equals the argument is not returned.
    /// </summary>
    public AchievementConfig GetIDCfg(int id)
    {
        for (int i = 0; i < achievements.Count; i++)
        {
            if (achievements[i].ID == id)
                return achievements[i];
        }
        return null;
    }
    /// <summary>
    /// Searches the index field, so list order plays no part: index 0 need not be the first row.
    /// </summary>
    public AchievementConfig GetIndexCfg(int index)
    {
        for (int i = 0; i < achievements.Count; i++)
        {
            if (achievements[i].index == index)
                return achievements[i];
        }
        return null;
    }

    public int GetCount()
    {
        return achievements.Count;
    }
}

/// <summary>
/// Daily achievements reuse AchievementConfig rows in a separate list with the same pair of
/// lookups.
/// </summary>
[Serializable]
public class AchievementsDaysConfig
{
    public List<AchievementConfig> achievementsDays;
    public AchievementsDaysConfig() { }

    /// <summary>
    /// Returns the first row in achievementsDays with this ID, or null.
    /// </summary>
    public AchievementConfig GetIDCfg(int id)
    {
        for (int i = 0; i < achievementsDays.Count; i++)
        {
            if (achievementsDays[i].ID == id)
                return achievementsDays[i];
        }
        return null;
    }
    /// <summary>
    /// Returns the first row in achievementsDays whose index field matches, or null.
    /// </summary>
    public AchievementConfig GetIndexCfg(int index)
    {
        for (int i = 0; i < achievementsDays.Count; i++)
        {
            if (achievementsDays[i].index == index)
                return achievementsDays[i];
        }
        return null;
    }

    public int GetCount()
    {
        return achievementsDays.Count;
    }
}
//英雄配置
[Serializable]
public class HeroConfig
{
    public int ID;//英雄ID
    /// <summary>
    /// A second key, searched by GetIndexCfg separately from ID.
    /// </summary>
    public int index;
    public int price;
    public string path;
    public List<int> fire;//开火样式
    public List<int> fireMoney;
    public HeroConfig() { }
}
[Serializable]
public class HerosConfig
{
    public List<HeroConfig> heros;
    public HerosConfig() { }

    /// <summary>
    /// Returns the first hero with this ID, or null.
    /// </summary>
    public HeroConfig GetIDCfg(int id)
    {
        for (int i = 0; i < heros.Count; i++)
        {
            if (heros[i].ID == id)
                return heros[i];
        }
        return null;
    }
    /// <summary>
    /// Returns the first hero whose index field matches, or null.
    /// </summary>
    public HeroConfig GetIndexCfg(int index)
    {
        for (int i = 0; i < heros.Count; i++)
        {
            if (heros[i].index == index)
                return heros[i];
        }
        return null;
    }

    public int GetCount()
    {
        return heros.Count;
    }
}

/// <summary>
/// Per-level settings. GameManager reads ID, enemyBornPrefab and armyBornPrefab from the entry
/// chosen for the scene.
/// </summary>
[Serializable]
public class SceneConfig
{
    public string name;//场景名称
    public string ground;//场景地面
    /// <summary>
    /// GameManager uses this as the level number in PlayerPrefs progress keys and passes it as text
    /// to AppLogger.onSubStart.
    /// </summary>
    public int ID;//关卡ID
    public int life;//生命数量
    public int enemyPower;//怪物威力
    public int todayLast;//今日记录
    public int needStar;//所需星星
    public int needScore;//所需分数
    public int needTime;//所需时间
    #region 出兵列表
    /// <summary>
    /// GameManager.SetRound loads these from Resources/EnemyBorn in order, one per call; the call
    /// after the last entry clears the level.
    /// </summary>
    public List<string> enemyBornPrefab;//怪物生成器
    /// <summary>
    /// Also loaded from Resources/EnemyBorn, but SetLoopRound cycles through them and wraps back to
    /// the first entry.
    /// </summary>
    public List<string> armyBornPrefab;//军队生成器
    public List<string> fortPrefab;//陷阱
    #endregion
    /// <summary>
    /// Held as a double, so fractional multipliers fit as well as whole ones.
    /// </summary>
    public double addBlood;//场景增加怪物血量倍数
    public List<int> fortTime;//陷阱触发时间
    public SceneConfig() { }
}
[Serializable]
public class ScenesConfig
{
    /// <summary>
    /// Searched by the ID field, so the order of scenes in the list does not affect lookups.
    /// </summary>
    public List<SceneConfig> scenes;
    public ScenesConfig() { }

    /// <summary>
    /// GameManager calls this with 1 when no LoadingManager exists; an ID with no row yields null.
    /// </summary>
    public SceneConfig GetIDCfg(int id)
    {
        for (int i = 0; i < scenes.Count; i++)
        {
            if (scenes[i].ID == id)
                return scenes[i];
        }
        return null;
    }

    public int GetCount()
    {
        return scenes.Count;
    }
}

/// <summary>
/// Gun row, found by ID or by index through GunsConfig.
/// </summary>
[Serializable]
public class GunConfig
{
    public int ID;//英雄ID
    public int index;
    public int heat;
    public int gunType;//枪支类型
    public int moveSpeed;
    public int price;
    public string path;//枪路径
    public string spritePath;//枪图片路径
    public string bullet;//子弹
    public double shootSpeed;//射速
    public double range;//射程
    public double addHot;
    public double cutHot;
    public List<int> fire;//开火样式
    public List<int> fireMoney;
    public List<int> offset;//偏移子弹
    public GunConfig() { }
}
[Serializable]
public class GunsConfig
{
    public List<GunConfig> guns;
    public GunsConfig() { }

    /// <summary>
    /// Returns the first gun with this ID, or null.
    /// </summary>
    public GunConfig GetIDCfg(int id)
    {
        for (int i = 0; i < guns.Count; i++)
        {
            if (guns[i].ID == id)
                return guns[i];
        }
        return null;
    }
    /// <summary>
    /// Returns the first gun whose index field matches; list position plays no part.
    /// </summary>
    public GunConfig GetIndexCfg(int index)
    {
        for (int i = 0; i < guns.Count; i++)
        {
            if (guns[i].index == index)
                return guns[i];
        }
        return null;
    }

    public int GetCount()
    {
        return guns.Count;
    }
}

/// <summary>
/// Cannon row: the GunConfig fields plus count, without addHot and cutHot.
/// </summary>
[Serializable]
public class CannonConfig
{
    public int ID;//英雄ID
    public int index;
    public int heat;
    public int gunType;//枪支类型
    public int moveSpeed;
    public int count;
    public int price;
    public string path;//枪路径
    public string spritePath;//枪图片路径
    public string bullet;//子弹
    public double shootSpeed;//射速
    public double range;//射程
    public List<int> fire;//开火样式
    public List<int> fireMoney;
    public List<int> offset;//偏移子弹

    public CannonConfig() { }
}
[Serializable]
public class CannonsConfig
{
    public List<CannonConfig> cannons;
    public CannonsConfig() { }

    /// <summary>
    /// Returns the first cannon with this ID, or null.
    /// </summary>
    public CannonConfig GetIDCfg(int id)
    {
        for (int i = 0; i < cannons.Count; i++)
        {
            if (cannons[i].ID == id)
                return cannons[i];
        }
        return null;
    }
    /// <summary>
    /// Returns the first cannon whose index field matches, or null.
    /// </summary>
    public CannonConfig GetIndexCfg(int index)
    {
        for (int i = 0; i < cannons.Count; i++)
        {
            if (cannons[i].index == index)
                return cannons[i];
        }
        return null;
    }

    public int GetCount()
    {
        return cannons.Count;
    }
}

/// <summary>
/// Helicopter row: the GunConfig fields without price, spritePath, addHot and cutHot.
/// </summary>
[Serializable]
public class HelicopterConfig
{
    public int ID;//英雄ID
    public int index;
    public int heat;
    public int gunType;//枪支类型
    public int moveSpeed;
    public string path;//枪路径
    public string bullet;//子弹
    public double shootSpeed;//射速
    public double range;//射程
    public List<int> fire;//开火样式
    public List<int> fireMoney;
    public List<int> offset;//偏移子弹

    public HelicopterConfig() { }
}

[Serializable]
public class HelicoptersConfig
{
    public List<HelicopterConfig> helicopters;
    public HelicoptersConfig() { }

    /// <summary>
    /// Returns the first helicopter with this ID, or null.
    /// </summary>
    public HelicopterConfig GetIDCfg(int id)
    {
        for (int i = 0; i < helicopters.Count; i++)
        {
            if (helicopters[i].ID == id)
                return helicopters[i];
        }
        return null;
    }
    /// <summary>
    /// Returns the first helicopter whose index field matches, or null.
    /// </summary>
    public HelicopterConfig GetIndexCfg(int index)
    {
        for (int i = 0; i < helicopters.Count; i++)
        {
            if (helicopters[i].index == index)
                return helicopters[i];
        }
        return null;
    }

    public int GetCount()
    {
        return helicopters.Count;
    }
}

/// <summary>
/// Package row with three separate price fields held as doubles and an int getMoney amount.
/// </summary>
[Serializable]
public class LibaoConfig
{
    public int ID;
    public int getMoney;
    public double ChinaNeedMoney;
    public double AmericaNeedMoney;
    public double KoreaNeedMoney;
    public string name;
    public LibaoConfig() { }
}
[Serializable]
public class LibaosConfig
{
    public List<LibaoConfig> libaos;
    public LibaosConfig() { }

    /// <summary>
    /// Returns the first package with this ID, or null; this type has no index lookup.
    /// </summary>
    public LibaoConfig GetIDCfg(int id)
    {
        for (int i = 0; i < libaos.Count; i++)
        {
            if (libaos[i].ID == id)
                return libaos[i];
        }
        return null;
    }

    public int GetCount()
    {
        return libaos.Count;
    }
}

/// <summary>
/// One string field for each UI text entry in a single language.
/// </summary>
[Serializable]
public class LanguageConfig
{
    public string touch;
    public string bag;
    public string store;
    public string weapon;
    public string upgrade;
    public string info;
    public string achieve;
    public string setting;
    public string fight;
    public string accept;
    public string claim;
    public string reward;
    public string cangku;
    public string use;
    public string buy;
    public string repair;
    public string complete;
    public string hurt;
    public string danjia;
    public string naijiu;
    public string speed;
    public string mainGun;
    public string subGun;
    public string upEnergeTime;
    public string downEnergeTime;
    public string myInfo;
    public string shadishu;
    public string baotou;
    public string baotouLv;
    public string jiluDate;
    public string danchangShadi;
    public string baotouLianji;
    public string story;
    public string kefu;
    public string freeGold;
    public string moveSpeed;
    public string slow;
    public string fast;
    public string volume;
    public string buyAllGuns;
    public string yuanjia;
    public string retry;
    public string resume;
    public string exit;
    public string riqi;
    public string renwujiangli;
    public string zongjiangli;
    public string renwuwancheng;
    public string siwang;
    public string jixuciguanqia;
    public string congtouzailai;
    public string tips;
    public string zombieNotMove;
    public string restore;
    public string getGold;
    public string freeResurrection;
    public string sound;
    public string music;
    public string score;
    public string continued;
    public string back;
    public string moreGame;
    public string options;
    public string freeCoins;
    public string freeCoins2;
    public string play;
    public string selectLevel;
    public string youHave;
    public string noGold;
    public string whatchAD;
    public string watch;
    public string mainMenu;
    public string earned;
    public string bestScore;
    public string crashed;
    public string free;
    public string cancel;
    public string ranking;
    public string trophies;
    public string reviews;
    public string buyCoin;
    public string onceBuy;
    public string save;
    public string waiting;
    public string coin;
    public string removeAD;
    public string mission;
    public string or;
    public string toBeContinued;
    public string Resurrection;//复活
    public string easy;//简单
    public string normal;//正常
    public string hard;//宇宙
    public string used;//已使用
    public string level;//层
    public string missile;//导弹
    public string prop;//道具
    public string gun;//武器
    public string character;//角色
    public string killZombie;//杀死僵尸
    public string continuousKillZombie;//连续击杀僵尸
    public string wreckDrum;//破坏油桶
    public string killAllZombies;//清场
    public string onlyUseGun;//仅使用机枪
    public string moreBloodSuccess;//在不吃血包的情况下成功
    public string useBloodBag;//吃血包
    public string useMissile;//使用导弹
    public string wreckCar;//破坏载具
    public string getBox;//开宝箱
    public string returnd;//返回
    public string chapter;
    public string endLess;
    public string completeMatch;
    public string getMoneyInGame;
    public string refitcar;
    public string takeMedical;
    public string takeDrone;
    public string takeFire;
    public string takeSpeedUp;
    public string takeStone;
    public string destroyCar;
    public string byPass;
    public string haveCar;
    public string destroyMyCar;
    public string completeReward;
    public string firstCompleteReward;
    public string allStarCompleteReward;
    public string killReward;
    public string summary;
    public string needScore;
    public string needTime;
    public string next;
    public string needStar;
    public string developing;
    public string life;
    public string magnet;
    public string travelDistance;
    public string travelGet;
    public string destroyCars;
    public string getsprintEffect;
    public string killBOSS;
    public string get;
    public string geted;
    public string ok;
    public string buyLife;
    public string upgradeMainGun;
    public string upgradeBlood;
    public string upgradeMagnet;
    public string destroyAirplane;
    public string failedName;//ls输入非法
    public string failedNameNull;//输入为空
    public string minganci;//输入敏感词"輸入敏感詞汇"
    public string failedNameHave;//保存失败
    public string failedNameNetwork;//保存失败，请联网
    public string max;
    public string renameTip;//重命名提示
    public string enterName;
    public string me;
    public string career;
    public string leaderboards;
    public string objectives;
    public string dailyObjectives;
    public string gift;
    public string dailyGift;
    public string vibrate;
    public string commander;
    public string giftCode;
    public string diamond;
    public string energy;
    public string skill;
    public string name;
    public string fullBlood;
    public string noEnergy;
    public string buyEnergy;
    public string useTime;
    public string pause;
    public string relive;
    public string noCrystal;
    public string showAD;
    public string getCrystal;
}
/// <summary>
/// Wrapper whose GetCfg ignores every entry after the first.
/// </summary>
[Serializable]
public class LanguagesConfig
{
    public List<LanguageConfig> languages;
    public LanguagesConfig() { }

    /// <summary>
    /// Always returns the first entry, so the list must hold at least one language or the indexing
    /// throws.
    /// </summary>
    public LanguageConfig GetCfg()
    {
        LanguageConfig curLanguageConfig = languages[0];
        return curLanguageConfig;
    }
}
