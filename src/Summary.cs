/*
 * Drives the end-of-level result screen. Start runs once and does everything else: it shows a
 * banner ad and picks the level config, either from LoadingManager or level 1 as a fallback. For a
 * passed normal level it fills the labels and awards up to three stars saved in PlayerPrefs. It
 * then adds the run's coins to the lifetime and daily totals, saves and uploads a new best score
 * through Bmob, logs the result and credits the coins to UserInfo. Update shows the double-coin
 * button while a Unity ad is ready, and the click handlers hide the banner and load a scene.
 */
using System;
using System.Collections.Generic;
using cn.bmob.api;
using cn.bmob.http;
using cn.bmob.io;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Summary : GameInst<Summary>
{
    /// <summary>
    /// Stays null when no LoadingManager exists, for example when this scene is started on its own.
    /// </summary>
    LoadingManager loadingManager = null;

    /// <summary>
    /// Replaced in Start by the component on the LoadingManager object whenever one exists; used
    /// only for the best-score upload.
    /// </summary>
    public BmobUnity bmobUnity;

    public Sprite activeSatrSprite;
    public List<Image> starImages;
    public Text sceneIDText;
    public Text sceneNameText;
    public Text addScoreText;
    public Text scoreText;
    public Text mission1Text;
    public Text mission3Text;
    public Text coinCountText;
    public Text timeText;
    public Text bestScoreText;
    public GameObject doubleButton;

    /// <summary>
    /// Level labels and stars are filled only when this is true, and it is the pass flag sent to
    /// the logger for normal levels.
    /// </summary>
    public bool isPass = true;

    public GameObject giftObj;

    private static BmobCallback<cn.bmob.response.UpdateCallbackData> mb;

    // Use this for initialization
    void Start()
    {
        // 开启广告并开广告功能
        GameInst<AdsTest>.GetInst().ShowBanner();

        loadingManager = LoadingManager.GetInst();

        // 获取服务器请求脚本
        if (loadingManager != null)
            bmobUnity = loadingManager.GetComponent<BmobUnity>();


        SceneConfig sceneConfig = null;
        // Endless mode and a missing LoadingManager both fall back to the config with ID 1.
        if (LoadingManager.GetInst() != null && !DataInst<GameManagerData>.Inst.IsFinityWar)
        {
            sceneConfig = LoadingManager.GetInst().sceneConfig;
            if (giftObj != null)
            {
                // Random.Range with ints excludes the upper bound, so this is 0 or 1: on even
                // level IDs the gift shows half the time and adds one to MISSILLECOUNT.
                if (sceneConfig.ID % 2 == 0 && UnityEngine.Random.Range(0, 2) == 0)
                {
                    giftObj.SetActive(true);
                    PlayerPrefs.SetInt(UserInfo.MISSILLECOUNT, PlayerPrefs.GetInt(UserInfo.MISSILLECOUNT) + 1);
                }
            }

        }
        else
        {
            sceneConfig = GetConfig.GetInst().scenesConfig.GetIDCfg(1);
        }

        if (LoadingManager.GetInst() != null && !DataInst<GameManagerData>.Inst.IsFinityWar)
        {
            if (PlayerPrefs.GetString(UserInfo.LANGUAGE) == UserInfo.CHINESE)
            {
                sceneNameText.text = sceneConfig.name;
            }
            else
            {
                sceneNameText.text = string.Empty;
            }

            if (isPass)
            {
                int sceneID = sceneConfig.ID;
                if (sceneID < 10)
                {
                    // Pads to two digits: level 7 shows "07" and level 12 shows "12".
                    sceneIDText.text = "0" + sceneID.ToString();
                }
                else
                {
                    sceneIDText.text = sceneID.ToString();
                }

                addScoreText.text = 0 + "%";

                // The localized text is a format string whose {0} receives the level's score
                // target; the next line does the same for the time limit.
                mission1Text.text = string.Format(GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.needScore), sceneConfig.needScore);

                mission3Text.text = string.Format(GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.needTime), sceneConfig.needTime);

                // 按难度偏移关卡ID, 区分各难度的星级存档
                sceneID += LoadingManager.GetInst().diffcultInt * 10000;

                // PlayerPrefs keys are strings, so this concatenates: level 7 on difficulty 1
                // becomes 10007 followed by UserInfo.STAR and "1". A star already saved is only
                // displayed again; a new one is saved and added to ALLSTAR once.
                if (PlayerPrefs.GetInt(sceneID + UserInfo.STAR + 1) == 0)
                {
                    if (GameInst<GameUIManager>.GetInst().score >= sceneConfig.needScore)
                    {
                        PlayerPrefs.SetInt(sceneID + UserInfo.STAR + 1, 1);
                        starImages[0].sprite = activeSatrSprite;

                        PlayerPrefs.SetInt(UserInfo.ALLSTAR, PlayerPrefs.GetInt(UserInfo.ALLSTAR) + 1);
                    }
                }
                else
                {
                    starImages[0].sprite = activeSatrSprite;
                }

                scoreText.text = GameInst<GameUIManager>.GetInst().score + "";

                if (PlayerPrefs.GetInt(sceneID + UserInfo.STAR + 2) == 0)
                {
                    // The second star needs the hero's blood to equal maxBlood when the screen
                    // opens.
                    if (GameInst<Hero>.GetInst().blood == GameInst<Hero>.GetInst().maxBlood)
                    {
                        PlayerPrefs.SetInt(sceneID + UserInfo.STAR + 2, 1);
                        starImages[1].sprite = activeSatrSprite;

                        PlayerPrefs.SetInt(UserInfo.ALLSTAR, PlayerPrefs.GetInt(UserInfo.ALLSTAR) + 1);
                    }
                }
                else
                {
                    starImages[1].sprite = activeSatrSprite;
                }

                if (PlayerPrefs.GetInt(sceneID + UserInfo.STAR + 3) == 0)
                {
                    // The third star needs playTimes at or below the level's needTime.
                    if (GameInst<GameManager>.GetInst().playTimes <= sceneConfig.needTime)
                    {
                        PlayerPrefs.SetInt(sceneID + UserInfo.STAR + 3, 1);
                        starImages[2].sprite = activeSatrSprite;

                        PlayerPrefs.SetInt(UserInfo.ALLSTAR, PlayerPrefs.GetInt(UserInfo.ALLSTAR) + 1);
                    }
                }
                else
                {
                    starImages[2].sprite = activeSatrSprite;
                }
            }
        }

        // Coin count, time and coin totals below are updated in every mode, including endless.
        coinCountText.text = "X" + GameInst<GameUIManager>.GetInst().coinCount;

        if (timeText != null)
        {
            // Formatted with two decimals, so 12.5 shows as "12.50".
            timeText.text = GameInst<GameUIManager>.GetInst().times.ToString("f2");
        }

        // 刷新钻石数量
        PlayerPrefs.SetInt(UserInfo.HAVECOIN, PlayerPrefs.GetInt(UserInfo.HAVECOIN, 0) +
            GameInst<GameUIManager>.GetInst().coinCount);

        // Same daily counter rule as life purchases: coins add to DAYHAVECOIN while IsOneDay
        // matches the saved date, and otherwise the date resets to today and the count restarts.
        System.DateTime time = System.DateTime.Parse(PlayerPrefs.GetString(UserInfo.HAVECOINDATE, System.DateTime.MinValue.ToString()));
        if (UserInfo.IsOneDay(time, System.DateTime.Today))
        {
            PlayerPrefs.SetInt(UserInfo.DAYHAVECOIN, PlayerPrefs.GetInt(UserInfo.DAYHAVECOIN, 0) +
                GameInst<GameUIManager>.GetInst().coinCount);
        }
        else
        {
            PlayerPrefs.SetString(UserInfo.HAVECOINDATE, System.DateTime.Today.ToString());
            PlayerPrefs.SetInt(UserInfo.DAYHAVECOIN, GameInst<GameUIManager>.GetInst().coinCount);
        }

        int bestScore = PlayerPrefs.GetInt(UserInfo.BESTSCORE);
        // Only a strictly higher score is saved locally and sent to the GameScore row named by the
        // stored OBJECTID; a failed upload is only printed.
        if (GameInst<GameUIManager>.GetInst().score > bestScore)
        {
            PlayerPrefs.SetInt(UserInfo.BESTSCORE, GameInst<GameUIManager>.GetInst().score);

            GameScore gameScore = new GameScore();
            gameScore.score = GameInst<GameUIManager>.GetInst().score;
            gameScore.useTime = GameInst<GameUIManager>.GetInst().times.ToString("f2");
            bmobUnity.Update(GameScore.TABLENAME, PlayerPrefs.GetString(UserInfo.OBJECTID), gameScore, (resp, exception) => {
                if (exception != null)
                {
                    print("查询失败, 失败原因为： " + exception.Message);
                }
            });
        }

        if (bestScoreText != null)
        {
            bestScoreText.text = PlayerPrefs.GetInt(UserInfo.BESTSCORE).ToString();
        }

        // Endless runs are always logged as not passed under "ENDLESS"; normal levels log isPass
        // and their level ID.
        if (DataInst<GameManagerData>.Inst.IsFinityWar)
        {
            scoreText.text = GameInst<GameUIManager>.GetInst().score.ToString();

            // 打点
            Obberel.AppLogger.onPassFail(false);

            // 当前失败的关
            Obberel.AppLogger.onSubEnd("ENDLESS");
        }
        else
        {
            // 打点
            Obberel.AppLogger.onPassFail(isPass);

            // 当前结束的关
            Obberel.AppLogger.onSubEnd(sceneConfig.ID + "");
        }

        // 将本局游戏玩家获得的钻石添加到总账上
        UserInfo.GetInst().myCoin += GameInst<GameUIManager>.GetInst().coinCount;
    }

    // Update is called once per frame
    void Update()
    {
        // 控制双倍广告按钮的激活与失活
        if (doubleButton != null)
        {
            // Only the Unity ad type toggles the button, using the "summary" placement; for other
            // types its state is left as it is.
            if (UserConfig.GetInst().curADType == AdsTest.ADTYPE.UNITY)
            {
                doubleButton.SetActive(Advertisement.IsReady("summary"));
            }
        }
    }

    // 单击获得双倍钻石按钮
    public void ClickGetDoubleCoin()
    {
        // Plays the double-coin ad; this method grants nothing itself.
        GameInst<AdsTest>.GetInst().ShowSummaryAd();
    }

    public void ClickRetry()
    {
        GameInst<AdsTest>.GetInst().HideBanner();
        SceneConfig sceneConfig = null;
        if (LoadingManager.GetInst() != null)
        {
            sceneConfig = LoadingManager.GetInst().sceneConfig;
        }
        else
        {
            sceneConfig = GetConfig.GetInst().scenesConfig.GetIDCfg(1);
        }

        // 扣除挑战所需体力值
        if (InitScriptName.InitScript.Instance.SpendLife(sceneConfig.life))
        {
            LoadingManager.GetInst().ShowLoading();
            // 重新读取相应级别游戏
            SceneManager.LoadScene("02");
        }
    }

    public void ClickInMain()
    {
        GameInst<AdsTest>.GetInst().HideBanner();
        LoadingManager.GetInst().ShowLoading();
        // 转入主界面
        SceneManager.LoadScene("Main");
        // Sets the screen the main scene should open on: 1 here, 2 for upgrades and 3 after a
        // normal level's Next.
        LoadingManager.GetInst().mainUIIndex = 1;
    }

    public void ClickNext()
    {
        GameInst<AdsTest>.GetInst().HideBanner();
        // Endless mode goes back to the main screen with index 1; normal levels use index 3.
        if (DataInst<GameManagerData>.Inst.IsFinityWar)
        {
            LoadingManager.GetInst().ShowLoading();

            // 转入主界面
            SceneManager.LoadScene("Main");
            LoadingManager.GetInst().mainUIIndex = 1;
        }
        else
        {
            LoadingManager.GetInst().ShowLoading();

            Application.LoadLevel("Main");
            LoadingManager.GetInst().mainUIIndex = 3;
        }
    }

    public void ClickInUpgrade()
    {
        GameInst<AdsTest>.GetInst().HideBanner();
        LoadingManager.GetInst().ShowLoading();
        // 转入主界面, 进入升级界面
        SceneManager.LoadScene("Main");
        LoadingManager.GetInst().mainUIIndex = 2;
    }
}
