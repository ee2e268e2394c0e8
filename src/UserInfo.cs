/*
 * Holds the PlayerPrefs key names used across the game and a lazily created shared instance whose
 * coin and diamond properties read and write those keys. SpendCoin and SpendDiamond check the
 * stored balance and subtract on success, or else open a shortage tip. The setters also refresh
 * the main UI labels when that UI exists. Static helpers return the pooled-object manager, the
 * world position of the screen's top-right corner, and whether two dates fall on the same calendar
 * day.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.U2D;

public class UserInfo
{
    private static UserInfo inst;

    /// <summary>
    /// Language names as saved strings, matching the LanguageType member names.
    /// </summary>
    public static string ENGLISH = "ENGLISH";
    public static string CHINESE = "CHINESE";
    public static string KOREA = "KOREA";
    public enum LanguageType
    {
        CHINESE,ENGLISH,KOREA
    }

    public static string LANGUAGE = "LANGUAGE";

    public static string CAR = "CAR";
    public static string LEVEL = "LEVEL";
    public static string AddSignNum = "AddSignNum";           //累积签到次数
    public static string AddSignData = "AddSignData";         //累计签到日期
    public static string ContinueSignNum = "ContinueSignNum"; //连续签到天数
    public static string ContinueSignData = "ContinueSignData"; //连续签到日期
    public static string SOUND = "SOUND";       //声音
    public static string MUSIC = "MUSIC";       //音乐
    public static string STAR = "STAR";         //关卡星星
    public static string ALLSTAR = "ALLSTAR";   //总星星
    public static string CHAPTER = "CHAPTER";   //章数

    /// <summary>
    /// Key of the selected airplane id; the upgrade code reads it with a default of 1 to pick the
    /// power and money fields.
    /// </summary>
    public static string AIRPLANE = "AIRPLANE"; //飞机

    public static string MISSILLECOUNT = "MISSILLECOUNT"; //炸弹数量
    
    public static string NAME = "NAME";                  //玩家的名字()
    public static string OBJECTID = "OBJECTID";          //玩家 ID

    public static string BESTSCORE = "BESTSCORE";      //最好成绩
    public static string ISVIBRATE = "ISVIBRATE";      //是否震动

    public static string GETGIFTCOUNT = "GETGIFTCOUNT";   //可以领取礼物的次数（每三个小时增加一次）

    public static string ISAD = "ISAD"; 
    public static string YEAR = "YEAR"; //保存年份
    public static string MONTH = "MONtH"; //保存月份
    public static string DAY = "DAY"; //保存几天
    public static string ISGIFT = "ISGIFT"; //保存Vip是否今天领取礼物
    
    
    /// <summary>
    /// 保存当前领取礼物的日期
    /// </summary>
    public static string GIFTDATA = "GIFTDATA";

    #region 当天成就
    /// <summary>
    /// 保存当天成就个数
    /// </summary>
    public static string DAYACHIEVEMENT = "DAYACHIEVEMENT";

    /// <summary>
    /// 保存总体成就
    /// </summary>
    public static string ACHIEVEMENT = "ACHIEVEMENT";

    /// <summary>
    /// 保存当天日期
    /// </summary>
    public static string DAYACHIEVEMENTDATE = "DAYACHIEVEMENTDATE";
    /// <summary>
    /// 保存是否领取
    /// </summary>
    public static string ISACHIEVEMENT = "ISACHIEVEMENT";
    /// <summary>
    /// 保存是否领取当天成就
    /// </summary>
    public static string ISDAYACHIEVEMENT = "ISDAYACHIEVEMENT";
    #endregion

    #region 关闭特效累计
    /// <summary>
    /// Keys come in threes: total, date of last count and daily count. RestoreUpgrade updates the
    /// HAVEUPGRADE three and restarts the daily count when the saved date is not today.
    /// </summary>
    public static string HAVEMATCH = "HAVEMATCH"; //“累计⑨⑨⑨”
    public static string HAVEMATCHDATE = "HAVEMATCHDATE"; //“累计⑨⑨⑨”
    public static string DAYHAVEMATCH = "DAYHAVEMATCH"; //“当日⑨⑨⑨”

    public static string HAVECOIN = "HAVECOIN"; //“累计⑨⑨⑨”
    public static string HAVECOINDATE = "HAVECOINDATE"; //“累计⑨⑨⑨”
    public static string DAYHAVECOIN = "DAYHAVECOIN"; //“当日⑨⑨⑨”

    public static string HAVEUPGRADE = "HAVEUPGRADE"; //“累计强化飞机X次”
    public static string HAVEUPGRADEDATE = "HAVEUPGRADEDATE"; //“累计强化飞机X次”
    public static string DAYHAVEUPGRADE = "DAYHAVEUPGRADE"; //“当日强化飞机X次”

    public static string HAVEHEART = "HAVEHEART"; //“累计强化飞机子弹散射角X次”
    public static string HAVEHEARTDATE = "HAVEHEARTDATE"; //“累计强化飞机子弹散射角X次”
    public static string DAYHAVEHEART = "DAYHAVEHEART"; //“当日强化飞机子弹散射角X次”

    public static string HAVELIFE = "HAVELIFE"; //“累计强化飞机生命X次”
    public static string HAVELIFEDATE = "HAVELIFEDATE"; //“累计强化飞机生命X次”
    public static string DAYHAVELIFE = "DAYHAVELIFE"; //“当日强化飞机生命X次”

    /// <summary>
    /// RestoreUpgrade builds per-type keys as "HAVE", "DAYHAVE" and "HAVE"+"DATE" around the
    /// UpgradeType name, which yields these strings for MAINGUN, LIFE and MAGNET.
    /// </summary>
    public static string HAVEMAINGUN = "HAVEMAINGUN"; //“累计强化飞机主炮X次”
    public static string HAVEMAINGUNDATE = "HAVEMAINGUNDATE"; //“累计强化飞机主炮X次”
    public static string DAYHAVEMAINGUN = "DAYHAVEMAINGUN"; //“当日强化飞机主炮X次”

    public static string HAVEBLOOD = "HAVEBLOOD"; //“累计强化飞机副炮X次”
    public static string HAVEBLOODDATE = "HAVEBLOODDATE"; //“累计强化飞机副炮X次”
    public static string DAYHAVEBLOOD = "DAYHAVEBLOOD"; //“当日强化飞机副炮X次”

    public static string HAVEMAGNET = "HAVEMAGNET"; //“累计强化飞机磁力吸附X次”
    public static string HAVEMAGNETDATE = "HAVEMAGNETDATE"; //“累计强化飞机磁力吸附X次”
    public static string DAYHAVEMAGNET = "DAYHAVEMAGNET"; //“当日强化飞机磁力吸附X次”

    public static string HAVEDESTROYPLAN = "HAVEDESTROYPLAN"; //“累计强化飞机技能X次”
    public static string HAVEDESTROYPLANDATE = "HAVEDESTROYPLANDATE"; //“累计强化飞机技能X次”
    public static string DAYHAVEDESTROYPLAN = "DAYHAVEDESTROYPLAN"; //“当日强化飞机技能X次”

    public static string HAVELEVEL = "HAVELEVEL"; //“累计关卡X次”
    public static string HAVELEVELDATE = "HAVELEVELDATE"; //“累计关卡X次”
    public static string DAYHAVELEVEL = "DAYHAVELEVEL"; //“当日关卡X次”

    public static string HAVEBOSS = "HAVEBOSS"; //“累计Boss关卡X次”
    public static string HAVEBOSSDATE = "HAVEBOSSDATE"; //“累计Boss关卡X次”
    public static string DAYHAVEBOSS = "DAYHAVEBOSS"; //“当日Boss关卡X次”
    #endregion
    /// <summary>
    /// 拥有的金币总数
    /// </summary>
    public static string MYCOIN = "MYCOIN";

    /// <summary>
    /// 拥有的钻石数量
    /// </summary>
    public static string MYDIAMOND = "MYDIAMOND";

    /// <summary>
    /// World x of the screen's top-right corner through the main camera, recomputed on each read;
    /// screenY gives the y.
    /// </summary>
    public static float screenX
    {
        get { return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height)).x; }
    }

    public static float screenY
    {
        get { return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height)).y; }
    }

    /// <summary>
    /// Created on the first call and shared after that; myCoin and myDiamond are reached through
    /// this instance.
    /// </summary>
    public static UserInfo GetInst()
    {
        if (inst == null)
        {
            inst = new UserInfo();
        }
        return inst;
    }

    /// <summary>
    /// Caches only the last pool that myPoolManager returned.
    /// </summary>
    static PathologicalGames.SpawnPool _mPoolManager;
    /// <summary>
    /// Returns the spawn pool named "Pool", creating and registering it on the first read and
    /// looking it up after that.
    /// </summary>
    public static SpawnPool myPoolManager
    {
        get
        {
            if (!PoolManager.Pools.ContainsKey("Pool"))
            {
                _mPoolManager = PathologicalGames.PoolManager.Pools.Create("Pool");
                _mPoolManager.poolName = "Pool";
                PathologicalGames.PoolManager.Pools.Add("Pool", _mPoolManager);
            }
            else
            {
                _mPoolManager = PathologicalGames.PoolManager.Pools["Pool"];
            }
            return _mPoolManager;
        }
    }

    private int _mMyCoin;
    public int myCoin
    {
        get
        {
            // Each read goes to PlayerPrefs, so the field only keeps the last value seen; a
            // missing key reads as 0.
            _mMyCoin = PlayerPrefs.GetInt(MYCOIN);
            return _mMyCoin;
        }
        set
        {
            // Writes straight through to PlayerPrefs and updates the money label only when a
            // MainUIManager instance exists.
            _mMyCoin = value;
            PlayerPrefs.SetInt(MYCOIN, _mMyCoin);
            if (GameInst<MainUIManager>.GetInst() != null)
            {
                GameInst<MainUIManager>.GetInst().myMoneyText.text = _mMyCoin.ToString();
            }
        }
    }

    public static bool SpendCoin(int spendCoin)
    {
        // A zero cost always succeeds; on shortage the prompt gets the cost and shows the missing
        // amount, for example cost 100 with 40 owned shows 60.
        if (spendCoin <= GetInst().myCoin)
        {
            // The setter saves the reduced balance and refreshes the label.
            GetInst().myCoin -= spendCoin;
            return true;
        }
        else
        {
            GameObject noCoinTip = DataInst<UIManagerData>.Inst.OpenUI("NoCoinTip");
            noCoinTip.GetComponent<NoDiamondTip>().curStoreType = Store.StoreType.COIN;
            noCoinTip.GetComponent<NoDiamondTip>().needCoin = spendCoin;
            noCoinTip.GetComponent<NoDiamondTip>().Init();

            return false;
        }
    }

    private int _mDiamond;
    public int myDiamond
    {
        get
        {
            _mDiamond = PlayerPrefs.GetInt(MYDIAMOND);
            return _mDiamond;
        }
        set
        {
            _mDiamond = value;
            PlayerPrefs.SetInt(MYDIAMOND, _mDiamond);
            // The diamond label follows the same rule as the coin label.
            if (GameInst<MainUIManager>.GetInst() != null)
            {
                GameInst<MainUIManager>.GetInst().myDiamondText.text = _mDiamond.ToString();
            }
        }
    }

    public static bool SpendDiamond(int spendDiamond)
    {
        // Same flow as SpendCoin on the diamond balance: 30 owned and a cost of 5 leaves 25 and
        // returns true.
        if (spendDiamond <= GetInst().myDiamond)
        {
            GetInst().myDiamond -= spendDiamond;
            return true;
        }
        else
        {
            GameObject noDiamondTip = DataInst<UIManagerData>.Inst.OpenUI("NoDiamondTip");
            noDiamondTip.GetComponent<NoDiamondTip>().curStoreType = Store.StoreType.DIAMOND;
            // needCoin is the tip's only cost field, so it also carries the diamond cost here.
            noDiamondTip.GetComponent<NoDiamondTip>().needCoin = spendDiamond;
            noDiamondTip.GetComponent<NoDiamondTip>().Init();

            return false;
        }
    }

    public enum PropType
    {
        DOLLAR,DOLLARS,SPEEDUP,DOUBLE
    }

    /// <summary>
    /// These names go into PlayerPrefs keys and reflection field names, such as "2MAGNET" for the
    /// level and "2MAGNET5" for level 5's state on airplane 2. Renaming a member therefore loses
    /// saved data.
    /// </summary>
    public enum UpgradeType
    {
        MAINGUN, LIFE, MAGNET, SUBGUN, SKILL
    }

    public Transform TimeStrip;
    static Transform doubleStripTrans;
    static Transform speedUpStripTrans;

    static SpriteAtlas propAtlas;

    public static int addMoneyCount = 1;
    public static int carSpeed = 1;

    /// <summary>
    /// Compares calendar dates only: 23:59 and 00:01 on the next day give false, while two times on
    /// one day give true.
    /// </summary>
    public static bool IsOneDay(System.DateTime t1, System.DateTime t2)
    {
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }

    /// <summary>
    /// False only for the PCTEST purchaser type set in UserConfig; true for any other type.
    /// </summary>
    public bool IsBuyCoin()
    {
        if (UserConfig.GetInst().curPurchaserType == CompleteProject.Purchaser.PurchaserType.PCTEST)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
