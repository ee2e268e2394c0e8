/*
 * Keeps a daily allowance of up to five gifts and refills one every 600 seconds, showing "n/5" on
 * countText and an mm:ss countdown on this object's Text. The count lives in PlayerPrefs and in
 * the giftCount field, which the getGiftCount setter writes together. The countdown lives in
 * InitScript.RestGiftTimer. GIFTDATA holds the last saved time: Start compares its date with today
 * to refill on a new day, and Update measures the time since it to credit gifts earned while away.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GiftAddCounter : MonoBehaviour
{
    public Button giftButton;
    public Text countText;

    private Text text;
    private static float TimeLeft;
    private static bool startTimer;
    [HideInInspector]
    private DateTime templateTime;
    private float TotalTimeForRestLife = 600f;

    public static DateTime today;

    public static DateTime getGiftday;

    public DateTime dateOfExit;

    private int _mGetGiftCount;
    /// <summary>
    /// The getter reads PlayerPrefs rather than the field, so giftCount and the saved value stay
    /// equal only if every change goes through this setter. Setting 0 disables the button, and only
    /// the isGift setter makes it interactable again.
    /// </summary>
    public int getGiftCount
    {
        get
        {
            return PlayerPrefs.GetInt(UserInfo.GETGIFTCOUNT);
        }
        set
        {
            _mGetGiftCount =this. giftCount = value;
            if (_mGetGiftCount == 0)
            {
                giftButton.interactable = false;
            }
            countText.text = giftCount + "/5";
            PlayerPrefs.SetInt(UserInfo.GETGIFTCOUNT, giftCount);
        }
    }

    private bool _mIsGift;
    /// <summary>
    /// True marks the gift as taken: the Animator stops, the scale returns to one so the button
    /// isn't left at a size the animation reached, and clicks are refused.
    /// </summary>
    public bool isGift
    {
        get
        {
            return _mIsGift;
        }
        set
        {
            _mIsGift = value;
            if (_mIsGift)
            {
                if (giftButton.GetComponent<Animator>() != null)
                    giftButton.GetComponent<Animator>().enabled = false;
                giftButton.transform.localScale = Vector3.one;
                giftButton.interactable = false;
            }
            else
            {
                if (giftButton.GetComponent<Animator>() != null)
                    giftButton.GetComponent<Animator>().enabled = true;
                giftButton.interactable = true;
            }
        }
    }

    #region 单例

    private static GiftAddCounter inst;
    //对象访问器，类属性，也是单例实现要素
    public static GiftAddCounter GetInst()
    {
        return inst;
    }
    private void Awake()
    {
        inst = this;//将当前对象，存入对象仓库
    }
    #endregion

    public int giftCount;

    private void Start()
    {
        text = GetComponent<Text>();
        
        today = DateTime.Today;
        // A missing key parses as DateTime.MinValue, which is never today, so a first run starts
        // with five.
        getGiftday = DateTime.Parse(PlayerPrefs.GetString(UserInfo.GIFTDATA, DateTime.MinValue.ToString()));
        if (!IsOneDay(today, getGiftday))
        {
            getGiftCount = 5;
            // A new day also clears the taken flag, read into isGift below, as RestoreGift does.
            PlayerPrefs.SetInt(UserInfo.ISGIFT, 0);
        }
        else
        {
            // The self-assignment runs the setter, so the field and the label pick up the saved
            // count.
            getGiftCount = getGiftCount;
        }

        isGift = PlayerPrefs.GetInt(UserInfo.ISGIFT) == 0 ? false : true;
    }

    bool IsOneDay(DateTime t1, DateTime t2)
    {
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day ;
    }

    bool CheckPassedTime()
    {
        print(InitScriptName.InitScript.DateOfExit);
        dateOfExit = DateTime.Parse(PlayerPrefs.GetString(UserInfo.GIFTDATA));
        if (DateTime.Now.Subtract(dateOfExit).TotalSeconds > TotalTimeForRestLife) // 超过600秒
        {
            RestoreGift();
            // The saved time moves on by the 600 s just paid, so the next check counts only the rest.
            PlayerPrefs.SetString(UserInfo.GIFTDATA, dateOfExit.AddSeconds(TotalTimeForRestLife).ToString());
            InitScriptName.InitScript.RestGiftTimer = 0;     //初始化剩余时间
            return false;
        }
        else
        {
            TimeCount((float)DateTime.Now.Subtract(dateOfExit).TotalSeconds);
            return true;
        }
    }

    /// <summary>
    /// Subtracts tick from the shared countdown, starting a fresh 600 s period first if it has run
    /// out. Once the countdown is at or below 1 s and there is room for a gift, one is credited.
    /// </summary>
    void TimeCount(float tick)
    {
        if (InitScriptName.InitScript.RestGiftTimer <= 0)    //当剩余时间小于等于0
        {
            ResetTimer();    //重置计时器
        }
        InitScriptName.InitScript.RestGiftTimer -= tick;              //按照刷新设置值递减
        if (InitScriptName.InitScript.RestGiftTimer <= 1 && giftCount < 5)
        {
            RestoreGift();
            // ResetTimer makes the next Update check again; it measures from this restore.
            PlayerPrefs.SetString(UserInfo.GIFTDATA, DateTime.Now.ToString());
            ResetTimer();   //重置计时器
        }
    }

    void ResetTimer()
    {
        InitScriptName.InitScript.RestGiftTimer = TotalTimeForRestLife;   //初始化剩余时间
        startTimer = false;
    }

    private void Update()
    {
        if (!startTimer)
        {
            if (DateTime.Now.Subtract(DateTime.Now).Days == 0)
            {
                dateOfExit = DateTime.Now;
                // After 1500 s away, the first frame credits one gift and moves the saved time on
                // by 600 s. CheckPassedTime then returns false, so the next frame sees 900 s and
                // credits another. The third frame sees 300 s and counts down from 600 − 300 =
                // 300.
                if (giftCount < 5 && CheckPassedTime())
                {
                    startTimer = true;
                }
            }
        }
        if (startTimer)
        {
            TimeCount(Time.deltaTime);
        }
        if (giftCount < 5)
        {
            //using math formula to convert tick to 分:秒
            int minutes = Mathf.FloorToInt(InitScriptName.InitScript.RestGiftTimer / 60);
            int seconds = Mathf.FloorToInt(InitScriptName.InitScript.RestGiftTimer - minutes * 60);

            text.enabled = true;
            text.text = string.Format("{0:00}:{1:00}", minutes, seconds);

            InitScriptName.InitScript.timeForReps = text.text;
        }
        else
        {
            text.text = string.Empty;
        }
    }

    /// <summary>
    /// Saving the time on pause and clearing startTimer on resume lets the next Update count the
    /// whole time away.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            PlayerPrefs.SetString(UserInfo.GIFTDATA, System.DateTime.Now.ToString());
            // 保存时间
        }
        else
        {
            startTimer = false;
        }
    }


    void OnEnable()
    {
        startTimer = false;
    }
    void OnDisable()
    {
        PlayerPrefs.SetString(UserInfo.GIFTDATA, System.DateTime.Now.ToString());
    }

    //用于点击领取
    public void ClickGift()
    {
        GameObject obj = Instantiate(Resources.Load<GameObject>("UI/WatchADTip"));
        obj.transform.SetParent(GameInst<MainUIManager>.GetInst().transform, false);
    }

    /// <summary>
    /// Adds one gift, up to the cap of five, and clears the taken flag both in PlayerPrefs and on
    /// the button.
    /// </summary>
    public void RestoreGift()
    {
        if (getGiftCount < 5)
        {
            getGiftCount += 1;
        }
        else
        {
            getGiftCount = 5;
        }

        PlayerPrefs.SetInt(UserInfo.ISGIFT, 0);
        isGift = false;
    }
}
