/*
 * Runs the main menu scene. Start connects btnInfinityWarStart to InfinityWarStart, fills the life
 * gauge from InitScript, reads the saved aircraft id, and opens the window whose index
 * LoadingManager carries. It then refreshes the name bar, hides the loading screen and starts
 * background music. SetUIState keeps one of the main, upgrade and level windows active,
 * remembering the shown one so the next switch can hide it. The click handlers play the click
 * sound, then switch windows, open the store through UIManagerData, or instantiate Resources
 * prefabs under this transform. SetTopUI asks Bmob for the saved GameScore record to show the
 * player name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using cn.bmob.api;
using cn.bmob.tools;
using cn.bmob.response;
using cn.bmob.io;
using cn.bmob.exception;
using cn.bmob.http;
using UnityEngine.Advertisements;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// 主界面UI管理器
/// </summary>
public class MainUIManager : GameInst<MainUIManager>
{
    /// <summary>
    /// The values are cast from plain ints by ClickWindow and from LoadingManager.mainUIIndex, so
    /// their order (NONE 0, MAIN 1, UPGRADE 2, LEVEL 3) is what those callers rely on. NONE has no
    /// case in SetUIState, so uiWindow keeps its previous value.
    /// </summary>
    public enum UIState
    {
        NONE,
        MAIN,
        UPGRADE,
        LEVEL,
    }
    public GiftAddCounter giftAddCount;
    public GameObject movieButtonObj;
    public Button btnInfinityWarStart;
	public BmobUnity bmobUnity;
	public List<Achievement> achievements;
	public List<Color> colors;
    public Image lifeSlider;
    public Text lifeCount;

  
        
    /// <summary>
    /// 主界面窗口
    /// </summary>
    public GameObject mainWindow;
    /// <summary>
    /// 升级窗口
    /// </summary>
    public GameObject upgradeWindow;
    /// <summary>
    /// 关卡窗口
    /// </summary>
    public GameObject levelWindow;

    /// <summary>
    /// Starts at NONE, so the first SetUIState call from Start passes the same-state guard unless
    /// the index is 0.
    /// </summary>
    public UIState curUIState;

    /// <summary>
    /// uiWindow is the window to show now; lastUIWindow keeps the same reference so the next switch
    /// can hide it.
    /// </summary>
    public GameObject uiWindow;
	public GameObject lastUIWindow;

    /// <summary>
    /// Static, so it is shared by every instance. Start loads it from PlayerPrefs, with 1 as the
    /// default.
    /// </summary>
    public static int airPlaneID;
    public Text myMoneyText;
    public Text myDiamondText;

    public GameObject nameObj;
    public Text nameText;

	void Start()
    {
        btnInfinityWarStart.onClick.AddListener(InfinityWarStart);

		if(bmobUnity == null)
		{
			bmobUnity=LoadingManager.GetInst().GetComponent<BmobUnity> ();
		}

		Debug.Log (LoadingManager.GetInst());

        // With 3 lives and a cap of 5 this shows "3/5".
        lifeCount.text = InitScriptName.InitScript.Lifes + "/" + InitScriptName.InitScript.CapOfLife;




        // Zero lives empties the gauge directly. Otherwise both counts are cast to float so the
        // ratio is not truncated by integer division: 3 of 5 gives 0.6.
        if (InitScriptName.InitScript.Lifes == 0)
        {
            lifeSlider.fillAmount = 0;
        }
        else
        {
            lifeSlider.fillAmount = (float)InitScriptName.InitScript.Lifes / (float)InitScriptName.InitScript.CapOfLife;
        }

        UserInfo.GetInst().myCoin = UserInfo.GetInst().myCoin;
        UserInfo.GetInst().myDiamond = UserInfo.GetInst().myDiamond;
        airPlaneID = PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1);


        // The first window shown comes from LoadingManager.mainUIIndex. Whatever loads this scene
        // can choose the upgrade or level window by setting that index first.
        SetUIState((UIState)LoadingManager.GetInst().mainUIIndex);

        SetTopUI();

        if (LoadingManager.GetInst() != null)
        {
            LoadingManager.GetInst().ShowLoading(false);
        }

        // The clip is loaded from Resources by path and copied with Instantiate before
        // SoundManager plays it.
        AudioClip ac = Instantiate(Resources.Load<AudioClip>("Sound/22 090 G"));

        SoundManager.GetInst().PlayGroundMusic(ac);

    }

    void Update()
    {
        if (movieButtonObj != null)
        {
            // Only for Unity Ads, the movie button is shown each frame exactly when the
            // rewardedVideo placement is ready. Other ad types leave the button as it is.
            if (UserConfig.GetInst().curADType == AdsTest.ADTYPE.UNITY)
            {
                movieButtonObj.SetActive(Advertisement.IsReady("rewardedVideo"));
            }
        }
    }

    /// <summary>
    /// 切换游戏状态
    /// </summary>
    /// <param name="state"></param>
    public void SetUIState(UIState state)
    {
        // Repeated clicks on the open tab do nothing, so the window is not hidden and shown again.
        if (curUIState == state) return;
		// lastUIWindow is null before the first switch. mainWindow is hidden explicitly because it
		// can be active in the scene before anything recorded it.
		if(lastUIWindow!=null)
		{
        lastUIWindow.SetActive(false);
		}
		mainWindow.SetActive (false);
        curUIState = state;
        switch (curUIState)
        {
            case UIState.MAIN:

                uiWindow = lastUIWindow = mainWindow;
                break;
            case UIState.UPGRADE:
                uiWindow = lastUIWindow = upgradeWindow;
                break;
            case UIState.LEVEL:
                uiWindow = lastUIWindow = levelWindow;
                break;
        }
        // Runs after the switch, so the chosen window ends up as the only one of the three that is
        // active.
        uiWindow.SetActive(true);
    }

    /// <summary>
    /// 切换窗口
    /// </summary>
    /// <param name="index"></param>
    public void ClickWindow(int index)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        // The button's int parameter is cast straight to UIState: 2 opens the upgrade window.
        SetUIState((UIState)index);
    }

    public void InfinityWarStart()
    {
        Debug.Log(" InfinityWarStart  ");
        LoadingManager.GetInst().ShowLoading(true);
        // LoadSceneAsync with the default single mode replaces this scene. FinityWarInit runs in
        // the completed callback, after scene "02" has finished loading.
        SceneManager.LoadSceneAsync("02").completed += (s) =>
        {
            Debug.Log("02 load");
            DataInst<GameManagerData>.Inst.FinityWarInit();
        };
    }

    /// <summary>
    /// 打开窗口
    /// </summary>
    /// <param name="window"></param>
    public void ClickWindow(GameObject window)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        window.SetActive(true);
    }

    /// <summary>
    /// 进入商店
    /// </summary>
    public void ClickStore(int storeType)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        // SetStore runs only when ShowUIPushStack returns a window. The int is cast to
        // Store.StoreType, so button values must match that enum.
        GameObject obj = DataInst<UIManagerData>.Inst.ShowUIPushStack("Store", true);
        if (obj != null)
        {
            obj.GetComponent<Store>().SetStore((Store.StoreType)storeType);
        }
    }

    public void SetTopUI()
    {
        // An empty saved object id means no name record exists. The name bar stays hidden and no
        // request is sent.
        if (PlayerPrefs.GetString(UserInfo.OBJECTID) == string.Empty)
        {
            nameObj.SetActive(false);
            return;
        }

        // The lookup is asynchronous. The callback can arrive after this menu is gone, which is
        // why it checks that the instance still exists.
        bmobUnity.Get<GameScore>(GameScore.TABLENAME, PlayerPrefs.GetString(UserInfo.OBJECTID), (resp, exception) =>
        {
            if (GameInst<MainUIManager>.GetInst() == null)
            {
                return;
            }
            //如果只是需要查询数据,可以在这里处理业务逻辑...
            if (exception != null)
            {//异常处理
                print("查询失败, 失败原因为： " + exception.Message);

                // Only the "object not found" message for this id clears the saved id. Later
                // launches then skip the lookup and ClickRanking asks for a name. Other errors
                // keep the id, so the lookup is tried again next time.
                if (exception.Message.Contains("object not found for " + PlayerPrefs.GetString(UserInfo.OBJECTID)))
                {
                    PlayerPrefs.SetString(UserInfo.OBJECTID, string.Empty);
                    nameObj.SetActive(false);
                }

                return;
            }
            // The Get<GameScore> call means resp holds the loaded record, so its playerName can be
            // shown at once.
            GameScore gs = resp as GameScore;//获得查询到的对象, 会自动赋值, 可以直接使用

            nameObj.SetActive(true);
            nameText.text = gs.playerName;
            print("获取的对象为： " + gs.ToString());
        });
    }

    /// <summary>
    /// 点击排行榜
    /// </summary>
    public void ClickRanking()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);

        // Without a saved id, the ChangeNameTip prefab opens instead of the ranking.
        if (PlayerPrefs.GetString(UserInfo.OBJECTID) == string.Empty)
        {
            GameObject nameObj = Instantiate(Resources.Load("UI/ChangeNameTip")) as GameObject;
            // SetParent with worldPositionStays false keeps the prefab's own local layout under
            // this UI root.
            nameObj.transform.SetParent(transform, false);
            return;
        }
        GameObject ranking = Instantiate(Resources.Load("UI/Ranking")) as GameObject;
        ranking.transform.SetParent(transform, false);
    }

    //点击指挥部
    public void ClickCommand()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        // The command button always opens the ToBeContinuedTip prefab.
        GameObject headQuarter = Instantiate(Resources.Load<GameObject>("UI/ToBeContinuedTip"));
        headQuarter.transform.SetParent(transform, false);
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    /// <param name="window"></param>
    public void ClickCloseWindow(GameObject window)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        window.SetActive(false);
    }

    /// <summary>
    /// 点击设置窗口
    /// </summary>
    public void ClickSettingWindow()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
        // Each click instantiates a new Setting panel under this transform.
        GameObject setting = Instantiate(Resources.Load<GameObject>("UI/Setting"));
        setting.transform.SetParent(transform, false);
    }
}
