/*
 * Runs the countdown of one UpgradeItem's timed upgrade and finishes it. ClickUpgrade stores the
 * start time in DateOfExit, seeds RestLifeTimer and flags the next level with state 1. While that
 * flag is set, Update first takes off the time elapsed since DateOfExit through CheckPassedTime,
 * then counts down each frame and shows the time and a diamond price. RestoreUpgrade ends the
 * build, either when the time runs out or when diamonds are paid, and saves the new level with
 * state 2. Pause and disable save the remaining time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeAddCounter : MonoBehaviour
{
    public string DateOfExit;
    public UpgradeItem upgradeItem;
    public UserInfo.UpgradeType curUpgradeType;
    Text text;
    static float TimeLeft;
    public bool startTimer = false;
    DateTime templateTime;
    /// <summary>
    /// Full duration in seconds of the level being built; Start and ClickUpgrade replace it with
    /// the config's useTime.
    /// </summary>
    public float TotalTimeForRestLife =60f;
    public float RestLifeTimer;
    public static DateTime DateOfRestLife;
    /// <summary>
    /// Diamond price to finish now: whole minutes left plus one, so 59 s costs 1 and 60 s costs 2.
    /// ClickTimeUp spends this amount.
    /// </summary>
    public int needDiamond;
    void Awake()
    {
        text = this.GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {
        // Needs upgradeItem.upgradesConfig to be set already, as UpgradeItem.Start sets it. Level
        // 30 is the cap, so only lower levels have a duration.
        int lv = upgradeItem.lv;
        if (lv < 30) {
            // Reads the next level's useTime from the saved level of the current airplane. This runs
            // before curUpgradeType is copied from upgradeItem below, so the key takes the item's
            // type, whose table upgradesConfig is.
            UpgradeConfig nextUpgradeConfig = upgradeItem.upgradesConfig.GetLVCfg(PlayerPrefs.GetInt(MainUIManager.airPlaneID + upgradeItem.curUpgradeType.ToString(), 0) + 1);
            TotalTimeForRestLife = nextUpgradeConfig.useTime;
        }
        
        curUpgradeType = upgradeItem.curUpgradeType;
        // Saved time and start are keyed by the type name, such as "MAGNETTimer". Missing keys
        // give 0 and an empty string.
        RestLifeTimer = PlayerPrefs.GetFloat(curUpgradeType.ToString() + "Timer");
        Debug.Log(curUpgradeType.ToString() + "Timer");
        DateOfExit = PlayerPrefs.GetString(curUpgradeType.ToString() + "DateOfExit", string.Empty);
        if (!startTimer) {
            if (DateTime.Now.Subtract(System.DateTime.Now).Days == 0) {
                DateOfRestLife = DateTime.Now;
                // The countdown starts only for a next level flagged 1. If the elapsed time
                // already exceeds the duration, CheckPassedTime finishes the upgrade and returns
                // false.
                if (upgradeItem.isUpgrade(MainUIManager.airPlaneID, curUpgradeType, upgradeItem.lv + 1) && CheckPassedTime()) {
                    
                    startTimer = true;
                }
            }
        }
    }

   
    /// Check升级过去了多长时间
    bool CheckPassedTime()
    {
        print(DateOfExit);
        // An empty or default-date start counts as now, so no time has elapsed yet.
        if (DateOfExit == string.Empty || DateOfExit == new DateTime()+"") {
            DateOfExit = DateTime.Now.ToString();
        }
        DateTime dateStart = DateTime.Parse(DateOfExit);
        if (DateTime.Now.Subtract(dateStart).TotalSeconds > TotalTimeForRestLife)
        {
            
            RestoreUpgrade(MainUIManager.airPlaneID, curUpgradeType, upgradeItem.lv + 1);
            RestLifeTimer = 0;
            return false;
        }
        else
        {
            // The elapsed seconds come off in one step: 100 s left and 30 s away leaves 70 s.
            TimeCount((float)System.DateTime.Now.Subtract(dateStart).TotalSeconds);
            return true;
        }
    }
    //显示剩余时间以及相关操作
    void TimeCount(float tick)
    {
        // A timer at zero or below restarts from the full duration, and this also clears
        // startTimer.
        if (RestLifeTimer <= 0)
        {
            ResetTimer();
        }
        RestLifeTimer -= tick;
        // The upgrade finishes once about one second remains, and only while the next level is
        // still flagged 1.
        if (RestLifeTimer <= 1)
        {
                if (upgradeItem.isUpgrade(MainUIManager.airPlaneID, curUpgradeType, upgradeItem.lv + 1))
                {
                    RestoreUpgrade(MainUIManager.airPlaneID, curUpgradeType, upgradeItem.lv + 1);
                    ResetTimer();
                }
                
        }
    }

    public void ResetTimer()
    {
        RestLifeTimer = TotalTimeForRestLife;
        startTimer = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!startTimer)
        {
            if (DateTime.Now.Subtract(System.DateTime.Now).Days == 0)
            {
                DateOfRestLife = DateTime.Now;
                if (upgradeItem.isUpgrade(MainUIManager.airPlaneID, curUpgradeType, upgradeItem.lv + 1) && CheckPassedTime())
                {

                    startTimer = true;
                }
            }
        }
        if (startTimer) {
            TimeCount(Time.deltaTime);
        }
        if (upgradeItem.isUpgrade(MainUIManager.airPlaneID, curUpgradeType, upgradeItem.lv + 1))
        {

            // With 125 s left, m is 2 and s is 5, the label reads "02:05" and the price is 3
            // diamonds.
            int m = Mathf.FloorToInt(RestLifeTimer / 60);
            int s = Mathf.FloorToInt(RestLifeTimer - m * 60);
            text.enabled = true;
            text.text = string.Format("{0:00}:{1:00}", m, s);
            needDiamond = (int)(RestLifeTimer / 60) + 1;
            upgradeItem.timeUpObj.transform.GetChild(0).GetComponent<Text>().text = "X" + needDiamond;
        }
        else if(upgradeItem.lv != 30){
            text.text = GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.upgrade);
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // On pause the remaining time is saved and the start moves to now. On resume startTimer is
        // cleared, so the next Update takes off the paused time through CheckPassedTime.
        if (pauseStatus)
        {
            if (RestLifeTimer > 0) {
                PlayerPrefs.SetFloat(curUpgradeType.ToString() + "Timer", RestLifeTimer);
            }
            DateOfExit = DateTime.Now.ToString();
            PlayerPrefs.SetString("DateOfExit", DateTime.Now.ToString());
            PlayerPrefs.Save();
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
        // The start time moves to now, as on pause, so the time already counted is not taken
        // off again when Update rechecks after OnEnable.
        DateOfExit = DateTime.Now.ToString();
        PlayerPrefs.SetFloat(curUpgradeType.ToString() + "Timer", RestLifeTimer);
        PlayerPrefs.SetString(curUpgradeType.ToString() + "DateOfExit", DateTime.Now.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// lv is the level being finished, one above upgradeItem.lv. chang is its place in a tier of
    /// ten: lv mod 10, with 0 read as 10.
    /// </summary>
    public void RestoreUpgrade(int planeID, UserInfo.UpgradeType upgradeType, int lv)
    {
        int chang = 0;
        if (lv % 10 == 0)
        {
            chang = 10;
        }
        else
        {
            chang = lv % 10;
        }
        // A new tier, such as level 11, clears bars 1 to 9 and lights bar 0. Otherwise this
        // level's bar and the one before are lit, so level 15 lights bars 4 and 3.
        if (chang == 1)  //11,21,31
        {
            for (int i = 1; i < 10; i++)
            {
                upgradeItem.elementsTrans.GetChild(i).gameObject.SetActive(false);
            }
            upgradeItem.elementsTrans.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            upgradeItem.elementsTrans.GetChild(chang - 1).gameObject.SetActive(true);
            if (chang - 2 >= 0)
            {
                upgradeItem.elementsTrans.GetChild(chang - 2).gameObject.SetActive(true);
            }
        }
        //升级按钮
        int round = (int)((lv - 1) / 10f);
        // round is (lv-1)/10. Level 11 gives 1 and sets colors[1] and star 0, while levels up to
        // 10 give 0 and change neither.
        if (round >= 1)
        {
            upgradeItem.colorImage.color = Upgrade.GetInst().colors[round];
            upgradeItem.stars.GetChild(round - 1).GetComponent<Image>().sprite = Upgrade.GetInst().activeStar;
        }
        upgradeItem.lv = upgradeItem.lv + 1;
        if (upgradeItem.developRed != null)
            GameObject.Destroy(upgradeItem.developRed);
        upgradeItem.upgradeButton.interactable = true;
        upgradeItem.timeUpObj.SetActive(false);
        // The level key gets the new level and this level's state becomes 2, so isUpgrade, which
        // looks for 1, now reports it finished.
        PlayerPrefs.SetInt(planeID + upgradeType.ToString(), lv);
        PlayerPrefs.SetInt(planeID + upgradeType.ToString() + lv, 2);
        upgradeItem.upgradeConfig = upgradeItem.upgradesConfig.GetLVCfg(PlayerPrefs.GetInt(MainUIManager.airPlaneID + curUpgradeType.ToString()));
        SetInit(lv);
        upgradeItem.SetNeedCoin();
        PlayerPrefs.SetInt(UserInfo.HAVEUPGRADE, PlayerPrefs.GetInt(UserInfo.HAVEUPGRADE, 0) + 1);
        // A missing date reads as DateTime.MinValue, which is never today, so the first count of a
        // day resets the daily total to 1.
        DateTime currDay = DateTime.Parse(PlayerPrefs.GetString(UserInfo.HAVEUPGRADEDATE, DateTime.MinValue.ToString()));
        if (UserInfo.IsOneDay(currDay, DateTime.Today))
        {
            PlayerPrefs.SetInt(UserInfo.DAYHAVEUPGRADE, PlayerPrefs.GetInt(UserInfo.DAYHAVEUPGRADE, 0) + 1);
        }
        else
        {
            PlayerPrefs.SetString(UserInfo.HAVEUPGRADEDATE, DateTime.Today.ToString());
            PlayerPrefs.SetInt(UserInfo.DAYHAVEUPGRADE, 1);
        }

        // Per-type totals and daily counts use keys built from the enum name, such as "HAVE" +
        // type and "DAYHAVE" + type, with the date under "HAVE" + type + "DATE".
        PlayerPrefs.SetInt("HAVE" + curUpgradeType.ToString(), PlayerPrefs.GetInt("HAVE" + curUpgradeType.ToString(), 0) + 1);
        DateTime typeDay = DateTime.Parse(PlayerPrefs.GetString("HAVE" + curUpgradeType.ToString() + "DATE", DateTime.MinValue.ToString()));
        if (UserInfo.IsOneDay(typeDay, DateTime.Today))
        {
            PlayerPrefs.SetInt("DAYHAVE" + curUpgradeType.ToString(), PlayerPrefs.GetInt("DAYHAVE" + curUpgradeType.ToString(), 0) + 1);
        }
        else
        {
            PlayerPrefs.SetString("HAVE" + curUpgradeType.ToString() + "DATE", DateTime.Today.ToString());
            PlayerPrefs.SetInt("DAYHAVE" + curUpgradeType.ToString(), 1);
        }

        for (int i = 0; i < 2; i++)
        {
            if (GameInst<MainUIManager>.GetInst() != null)
            {
                GameInst<MainUIManager>.GetInst().achievements[i].SetRed();
            }
        }
       
        Tianti.AppLogger.onLevelUp(curUpgradeType.ToString(), "" + (lv-1), ""+ lv, "@last");
    }

    /// <summary>
    /// The label shows current power, then "&gt;&gt;" and the next level's power below the cap, as
    /// in "12&gt;&gt;15". At level 30 the button is disabled and the max text shows instead.
    /// </summary>
    public void SetInit(int lv)
    {
        int selfPower = (int)upgradeItem.upgradeConfig.GetType().GetField("power" + PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1)).GetValue(upgradeItem.upgradeConfig);
        string nextPower = string.Empty;
        if (lv < 30)
        {
            UpgradeConfig nextUpgradeConfig = upgradeItem.upgradesConfig.GetLVCfg(PlayerPrefs.GetInt(MainUIManager.airPlaneID + curUpgradeType.ToString(), 0) + 1);
            nextPower = ">>" + (int)nextUpgradeConfig.GetType().GetField("power" + PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1)).GetValue(nextUpgradeConfig);
        }
        else if (lv == 30)
        {
            upgradeItem.upgradeButton.interactable = false;
            text.text = GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.max);
        }
        upgradeItem.developText.text = selfPower + nextPower;
    }
}
