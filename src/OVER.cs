/*
 * Drives the continue-or-quit popup shown when a run ends. InitData resets a ten-second countdown,
 * and Update ticks it down and draws it as a digit sprite, calling ClickCancel when it runs out.
 * The player can pay diamonds through ClickCoin or watch an ad through ClickContinue.
 * ContinueSuccess raises the shared continue counter, pops the popup and revives the hero, while
 * ClickCancel opens the endless or the normal summary screen.
 */
using UnityEngine;

public class OVER : StackUIBase
{
    public GameObject movieButtonObj;  //广告按钮
    public UnityEngine.UI.Image overTimeImage;   //弹框倒计时窗口

    private bool _mIsOverTime = true;

    /// <summary>
    /// Setting it false stops the countdown and hides its image; setting it true does not show the
    /// image again, which is why InitData activates the image explicitly.
    /// </summary>
    private bool isOverTime
    {
        get { return _mIsOverTime; }
        set{
            _mIsOverTime = value;
            if (!_mIsOverTime && overTimeImage != null)
            {
                overTimeImage.gameObject.active = false;
            } 
        }
    }
    public GameObject moviButton;
    public UnityEngine.UI.Text needCoin;

    private float closeTimes = 10;

    private static OVER inst;

    public static OVER GetInst()
    {
        return inst;
    }
    void OnDisable()
    {
    }
    void OnEnable()
    {
    }
	void Awake () 
    {
        inst = this;
	}
	void Start () 
    {

	}
    public void InitData()
    {
        // The cost is continueMatchIndex + 1, so the first continue shows X1 and, after one
        // successful continue, the next shows X2.
        needCoin.text = "X" + (GameInst<GameUIManager>.GetInst().continueMatchIndex + 1).ToString();
        closeTimes = 10;
        isOverTime = true;
        overTimeImage.gameObject.SetActive(true);
    }
	
	void Update () 
    {
        if(isOverTime)
        {
            //倒计时
            closeTimes -= Time.deltaTime;           
            // Truncation picks the digit: 9.4 seconds left shows sprite 9, 0.3 shows sprite 0, and
            // a small negative such as -0.02 also truncates to 0 on the frame that triggers
            // ClickCancel.
            overTimeImage.sprite = GameInst<GameUIManager>.GetInst().numberSprites[(int)closeTimes];
            if (closeTimes <= 0)
            {
                ClickCancel();
            }
        }
        

        // The ad button is shown only while the Unity Ads placement "continue" is ready, and only
        // when the configured ad type is UNITY.
        if(movieButtonObj != null && UserConfig.GetInst().curADType == AdsTest.ADTYPE.UNITY)
        {
            movieButtonObj.SetActive(UnityEngine.Advertisements.Advertisement.IsReady("continue"));
        }
	}

    /// <summary>
    /// 点击看广告继续
    /// </summary>
    public void ClickContinue()
    {
        //播放广告
        isOverTime = false;
        GameInst<AdsTest>.GetInst().ShowContinueAd();
    }

    /// <summary>
    /// 点击取消继续
    /// </summary>
    public void ClickCancel()
    {
        DataInst<UIManagerData>.Inst.PopUI(string.Empty, false);
        if (DataInst<GameManagerData>.Inst.IsFinityWar)
        {
            GameObject go = Instantiate(Resources.Load("UI/EndLessSummary")) as GameObject;
            go.transform.SetParent(GameInst<GameUIManager>.GetInst().transform, false);
        }
        else
        {
            GameObject go = Instantiate(Resources.Load("UI/GameOverSummary")) as GameObject;
            go.transform.SetParent(GameInst<GameUIManager>.GetInst().transform, false);
        }        
    }

    //继续成功
    public void ContinueSuccess()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        GameInst<GameUIManager>.GetInst().continueMatchIndex += 1;
        DataInst<UIManagerData>.Inst.PopUI(string.Empty, false);
        GameInst<Hero>.Inst.HeroReLive();
    }

    /// <summary>
    /// 点击开始续费游戏
    /// </summary>
    public void ClickCoin()
    {
        isOverTime = false;
        bool isSpent = UserInfo.SpendDiamond(GameInst<GameUIManager>.GetInst().continueMatchIndex + 1);
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);
        // The popup is hidden whether or not the diamonds were spent; only a successful spend
        // continues the run.
        gameObject.SetActive(false);
        if (isSpent)
        {           
            ContinueSuccess();
        }
    }
}
