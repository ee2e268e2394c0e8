/*
 * Drives a settings panel: it loads stored preferences into the language label, sliders, name
 * field and toggles, and writes each user change back to PlayerPrefs. Renaming runs a chain of
 * checks: empty input, network, a word list loaded from Resources, and a Bmob query for names
 * already taken. Only then does it create or update this player's GameScore record. Redeem codes
 * are fetched from Bmob by id, add coins when not yet used, and are then marked used. Start must
 * run first, because it fetches the BmobUnity component that both network paths call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using cn.bmob.api;
using cn.bmob.http;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.exception;
using DG.Tweening;
using Random = UnityEngine.Random;

public class SettingManager : MonoBehaviour
{
    public enum LanguageType
    {
        CHINESE = 0,
        ENGLISH = 1,
        KOREA = 2,
    }

    #region  Var

    public Toggle vibrateToggle;
    public Toggle enableADToggle;
    public GameObject restoreButton;
    public GameObject qqObj;
    public Text languageText;
    /// <summary>
    /// Index into the three languages, kept equal to the LanguageType value so ClickLanguage can
    /// step it and SetLanguage can branch on it.
    /// </summary>
    private int languageID;
    public LanguageType languageType;
    public Slider soundSlider, musicSlider;
    public InputField userName;
    public Text nameTipText;
    /// <summary>
    /// Last name the server accepted; every failed rename puts this back into the input field.
    /// </summary>
    private string lastName;
    #endregion
    /// <summary>
    /// Set in Awake, so GetInst returns the most recently awakened panel and null before any has
    /// awoken.
    /// </summary>
    private static SettingManager inst;
    public static SettingManager GetInst()
    {
        return inst;
    }


    private List<string> SentiWords = new List<string>();
    private bool isHave;
    Object[] texts;
    public BmobUnity bmobUnity;
    public InputField duihuanmaInputfield;
    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        // Both SetName and SetDuihuanma use this reference, so they need Start to have run.
        bmobUnity = LoadingManager.GetInst().GetComponent<BmobUnity>();
        if (restoreButton != null)
        {
            restoreButton.SetActive(false);
        }
        // A stored string that matches none of the three constants leaves languageType at its
        // Inspector value.
        string language = PlayerPrefs.GetString(UserInfo.LANGUAGE);
        if (language == UserInfo.CHINESE)
        {
            languageType = LanguageType.CHINESE;
        }
        else if (language == UserInfo.ENGLISH)
        {
            languageType = LanguageType.ENGLISH;
        }
        else if (language == UserInfo.KOREA)
        {
            languageType = LanguageType.KOREA;
        }
        languageID = (int)languageType;
        if (languageText != null)
        {
            // Calling SetLanguage here writes the chosen language back to PlayerPrefs and
            // refreshes the config texts and top bar on every open.
            SetLanguage();
        }
        if (soundSlider != null)
        {
            Debug.Log(PlayerPrefs.GetFloat(UserInfo.SOUND));
            // PlayerPrefs.GetFloat returns 0 for a missing key, so the sliders start at zero when
            // no value has been saved.
            soundSlider.value = PlayerPrefs.GetFloat(UserInfo.SOUND);
        }
        if (musicSlider != null)
        {
            Debug.Log(PlayerPrefs.GetFloat(UserInfo.MUSIC));
            musicSlider.value = PlayerPrefs.GetFloat(UserInfo.MUSIC);
        }
        if (nameTipText != null)
        {
            nameTipText.gameObject.SetActive(false);
        }
        if (userName != null)
        {
            lastName = userName.text = PlayerPrefs.GetString(UserInfo.NAME);
        }
        if (vibrateToggle != null)
        {
            // A stored 0 means enabled, and GetInt returns 0 for a missing key, so vibration and
            // ads start switched on.
            vibrateToggle.isOn = PlayerPrefs.GetInt(UserInfo.ISVIBRATE) == 0 ? true : false;
            // Listeners are attached after isOn is set, so loading the stored state neither plays
            // a sound nor writes the key back.
            vibrateToggle.onValueChanged.AddListener(SetVibrateEnable);
        }
        if (enableADToggle != null)
        {
            enableADToggle.isOn = PlayerPrefs.GetInt(UserInfo.ISAD) == 0 ? true : false;
            enableADToggle.onValueChanged.AddListener(SetShowADEnable);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// 设置语言
    /// </summary>
    public void SetLanguage()
    {
        // Each branch stores the language string, shows that language's own name on the label, and
        // shows the qqObj only for Chinese.
        if (languageID == 0)
        {
            PlayerPrefs.SetString(UserInfo.LANGUAGE, UserInfo.CHINESE);
            languageText.text = "中文";
            if (qqObj != null)
            {
                qqObj.SetActive(true);
            }
        }
        else if (languageID == 1)
        {
            PlayerPrefs.SetString(UserInfo.LANGUAGE, UserInfo.ENGLISH);
            languageText.text = "ENGLISH";
            if (qqObj != null)
            {
                qqObj.SetActive(false);
            }
        }
        else if (languageID == 2)
        {
            PlayerPrefs.SetString(UserInfo.LANGUAGE, UserInfo.KOREA);
            languageText.text = "한국어";
            if (qqObj != null)
            {
                qqObj.SetActive(false);
            }
        }
        //重设物品描述
        GetConfig.GetInst().GetLanguages();
        if (GameInst<MainUIManager>.GetInst() != null)
            GameInst<MainUIManager>.GetInst().SetTopUI();
    }

    /// <summary>
    /// 设置音效 
    /// </summary>
    /// <param name="value"></param>
    public void SetVolume(float value)
    {
        Debug.Log(value);
        // The value is saved before Volume is called, so anything that reads the stored key
        // already sees the new value.
        PlayerPrefs.SetFloat(UserInfo.SOUND, value);
        SoundManager.GetInst().Volume();
    }
    /// <summary>
    /// 设置背景音乐
    /// </summary>
    /// <param name="value"></param>
    public void SetMusic(float value)
    {
        Debug.Log(value);
        PlayerPrefs.SetFloat(UserInfo.MUSIC, value);
        SoundManager.GetInst().Volume();
    }


    /// <summary>
    /// 设置语言
    /// </summary>
    /// <param name="isRight">是否为右边选择，否则为左边</param>
    public void ClickLanguage(bool isRight)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);//播放音效
        // Steps cyclically through 0..2; for example, at 2 a right click gives 3, which wraps to
        // 0, and at 0 a left click gives -1, which wraps to 2.
        if (isRight)
        {
            languageID++;
            if (languageID > 2)
            {
                languageID = 0;
            }
        }
        else
        {
            languageID--;
            if (languageID < 0)
            {
                languageID = 2;
            }
        }
        SetLanguage();
        // Without a main UI there are no LanguageText children to refresh, so only the stored
        // language and label change.
        if (GameInst<MainUIManager>.GetInst() == null) return;
        var languageTexts = GameInst<MainUIManager>.GetInst().gameObject.GetComponentsInChildren<LanguageText>();
        foreach (LanguageText lang in languageTexts)
        {
            lang.SetLanguage(lang.languageTextEnum);
        }
    }

    public void ClickBack()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);

        // Removes the panel entirely, while ClickCloseWindow only hides it so it keeps its state
        // for reuse.
        Destroy(gameObject);
    }

    public void ClickCloseWindow()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);
        gameObject.SetActive(false);
    }

    //暂停中点击继续按钮
    public void ClickPauseContinue()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);
        Destroy(gameObject);
    }

    //恢复购买
    public void ClickRestore()
    {
    }
    //起名字
    public void SetName(string str)
    {
        // Every rejection path shows a localized tip and restores lastName, so the field never
        // shows a name that was not accepted.
        if (str == string.Empty)
        {
            nameTipText.gameObject.SetActive(true);
            nameTipText.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.failedNameNull);
            userName.text = lastName;
            return;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            nameTipText.gameObject.SetActive(true);
            nameTipText.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.failedNameNetwork);
            userName.text = lastName;
            return;
        }

        // Every text asset under the minganci resource folder is read and split into one entry per
        // line.
        texts = Resources.LoadAll("minganci");
        for (int i = 0; i < texts.Length; i++)
        {
            TextAsset text = Instantiate(texts[i]) as TextAsset;
            // Splitting on both '\n' and '\r' turns each CRLF line ending into an extra empty
            // entry; the check below skips these.
            SentiWords.AddRange(text.text.Split(new char[] { '\n', '\r' }));
        }

        if (SentiWords == null)
        {
            nameTipText.gameObject.SetActive(true);
            nameTipText.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.failedName);
            userName.text = lastName;
            return;
        }
        foreach (string word in SentiWords)
        {
            // Empty entries must be skipped because string.Contains("") is true for any name,
            // which would reject every name.
            if (str.Contains(word) && word.Equals(string.Empty) == false)
            {
                Debug.Log("包含敏感词汇:" + word + ",需要进行替换");
                nameTipText.gameObject.SetActive(true);
                nameTipText.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.minganci);

                userName.text = lastName;
                return;
            }
        }

        BmobQuery query = new BmobQuery();
        // Only the playername column is requested, because the query is used just to find a clash.
        query.Select(new string[] { "playername" });
        bmobUnity.Find<GameScore>(GameScore.TABLENAME, query, (resp, exception) =>
        {
            if (exception != null)
            {
                print("查询失败, 失败原因为： " + exception.Message);
                nameTipText.gameObject.SetActive(true);
                nameTipText.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.failedName);
                userName.text = lastName;
            }
            else
            {
                List<GameScore> results = resp.results;
                foreach (GameScore gameScore in results)
                {
                    print("获取的对象为： " + gameScore.playerName);
                    // The match is exact and case-sensitive, and any record whose name equals the
                    // new name rejects it, including this player's own current record.
                    if (gameScore.playerName == str)
                    {
                        nameTipText.gameObject.SetActive(true);
                        nameTipText.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.failedNameHave);
                        userName.text = lastName;
                        return;
                    }
                }
                // With no stored object id, the player has no server record yet, so one is
                // created; otherwise the existing record is updated by its id.
                if (PlayerPrefs.GetString(UserInfo.OBJECTID) == string.Empty)
                {
                    GameScore gameScore = new GameScore();
                    gameScore.playerName = str;
                    // A new record starts with score 0; its returned objectId is saved so that
                    // later renames take the update branch.
                    gameScore.score = 0;
                    bmobUnity.Create(GameScore.TABLENAME, gameScore, (createresp, createexception) =>
                    {
                        if (createexception != null)
                        {
                            print("保存失败, 失败原因为： " + createexception.Message);
                            //创建失败，名字不符合规范
                            nameTipText.gameObject.SetActive(true);
                            nameTipText.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.failedName);

                            userName.text = lastName;
                        }
                        else
                        {
                            print("保存成功, @" + createresp.createdAt);
                            lastName = str;
                            PlayerPrefs.SetString(UserInfo.NAME, str);
                            // Once this id is stored, ClickInitSetNameOK lets the player leave the
                            // initial naming panel.
                            PlayerPrefs.SetString(UserInfo.OBJECTID, createresp.objectId);
                            if (GameInst<MainUIManager>.GetInst() != null)
                            {
                                GameInst<MainUIManager>.GetInst().nameObj.SetActive(true);
                                GameInst<MainUIManager>.GetInst().SetTopUI();//重新设置一次Top
                            }
                        }
                    });
                }
                else
                {
                    // Only playerName is set on this object, which is then sent as the update for
                    // the record with the stored id.
                    GameScore gameScore = new GameScore();
                    gameScore.playerName = str;

                    bmobUnity.Update(GameScore.TABLENAME, PlayerPrefs.GetString(UserInfo.OBJECTID), gameScore, (upresp, upexception) =>
                    {
                        if (upexception != null)
                        {
                            //修改失败，都检测，但是查询不到
                            nameTipText.gameObject.SetActive(true);
                            nameTipText.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.failedName);

                            userName.text = lastName;
                            print("查询失败, 失败原因为： " + upexception.Message);
                            // When the server no longer has the record, clearing the stored id
                            // makes the next rename create a fresh record, and the name display is
                            // hidden.
                            if (upexception.Message.Contains("object not found for " + PlayerPrefs.GetString(UserInfo.OBJECTID)))
                            {
                                PlayerPrefs.SetString(UserInfo.OBJECTID, string.Empty);

                                GameInst<MainUIManager>.GetInst().nameObj.SetActive(false);
                            }
                        }
                        else
                        {
                            print("获取的对象为： " + upresp.updatedAt);
                            lastName = str;
                            PlayerPrefs.SetString(UserInfo.NAME, str);
                            if (GameInst<MainUIManager>.GetInst() != null)
                            {
                                GameInst<MainUIManager>.GetInst().nameObj.SetActive(true);

                                GameInst<MainUIManager>.GetInst().SetTopUI();//重新设置一次Top
                            }
                        }

                    });
                }
                // The name is kept (lastName and the save) only once the server has taken it, so a
                // failure goes back to the last name.
                userName.text = str;
                // The field shows the new name as soon as the requests are sent; a failing
                // callback later replaces it with lastName.
                nameTipText.gameObject.SetActive(false);


            }
        });
    }
    //获取兑换码
    public void SetDuihuanma(string duihuanma)
    {
        // The redeem code text is used directly as the object id of the Duihuanma record.
        bmobUnity.Get<Duihuanma>(Duihuanma.TABLENAME, duihuanma, (resp, exception) =>
        {
            // When no main UI exists, the callback stops here, so no coins are added and the code
            // is not marked used.
            if (GameInst<MainUIManager>.GetInst() == null)
            {
                return;
            }
            if (exception != null)
            {
                print("查询失败, 失败原因为： " + exception.Message);

                // Failure is reported by writing the message into the input field itself.
                duihuanmaInputfield.text = "兑换码输入有误";
            }
            else
            {
                Duihuanma duihuanmaBean = resp;
                // A code counts as unused when isGet is missing or false; for example, an unused
                // code with coinCount 100 adds 100 to myCoin and opens GetCoinTip showing 100.
                if (duihuanmaBean.isGet == null || !duihuanmaBean.isGet.Get())
                {
                    UserInfo.GetInst().myCoin += duihuanmaBean.coinCount.Get();
                    GetCoinTip getCoinTip = DataInst<UIManagerData>.Inst.OpenUI("GetCoinTip").GetComponent<GetCoinTip>();
                    getCoinTip.coinCount = duihuanmaBean.coinCount.Get();
                    getCoinTip.getCoinCount.text = duihuanmaBean.coinCount.Get().ToString();
                }
                else
                {
                    duihuanmaInputfield.text = "此兑换码已过期";
                }
                print("获取的对象为： " + duihuanmaBean.ToString());



                // This runs after every successful fetch, whether or not coins were granted, and
                // sends only isGet = true for that code's record.
                Duihuanma duihuanmaNewBean = new Duihuanma();
                duihuanmaNewBean.isGet = true;

                bmobUnity.Update(Duihuanma.TABLENAME, duihuanma, duihuanmaNewBean, (upresp, upexception) =>
                {
                    if (upexception != null)
                    {
                        print("查询失败, 失败原因为： " + upexception.Message);
                    }
                    else
                    {
                        print("获取的对象为： " + upresp.updatedAt);

                    }

                });
            }
        });
    }



    /// <summary>
    /// The stored object id shows whether a name has been registered on the server; without one, a
    /// NoNameTip is placed under the main UI and this panel stays open.
    /// </summary>
    public void ClickInitSetNameOK()
    {
        if (PlayerPrefs.GetString(UserInfo.OBJECTID) == string.Empty)
        {
            GameObject nonameTip = Instantiate(Resources.Load<GameObject>("UI/NoNameTip"));
            nonameTip.transform.SetParent(GameInst<MainUIManager>.GetInst().transform, false);

        }
        else
        {
            Destroy(gameObject);

            GameInst<MainUIManager>.GetInst().nameObj.SetActive(true);
            // The name text is filled from the stored name that SetName wrote on success.
            GameInst<MainUIManager>.GetInst().nameText.text = PlayerPrefs.GetString(UserInfo.NAME);
        }
    }

    /// <summary>
    /// 设置震动开关
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetVibrateEnable(bool isEnable)
    {
        // The click sound plays unless the setting was already off and stays off; for example,
        // with stored 1 (off) and isEnable true it plays and stores 0.
        if (PlayerPrefs.GetInt(UserInfo.ISVIBRATE) == 0 || isEnable)
        {
            SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);//播放音效
        }
        PlayerPrefs.SetInt(UserInfo.ISVIBRATE, isEnable ? 0 : 1);
    }
    /// <summary>
    /// 设置广告开关
    /// </summary>
    /// <param name="isEnable"></param>
    public void SetShowADEnable(bool isEnable)
    {
        // Same rule as for vibration: 0 stores enabled and 1 stores disabled, and the sound is
        // skipped only when the setting was off and remains off.
        if (PlayerPrefs.GetInt(UserInfo.ISAD) == 0 || isEnable)
        {
            SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);//播放音效
        }
        PlayerPrefs.SetInt(UserInfo.ISAD, isEnable ? 0 : 1);
    }
}
