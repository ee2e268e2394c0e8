/*
 * Runs a three-tab shop panel for diamonds, coins and lives. Awake publishes the instance through
 * the static inst field. Start builds each tab's rows by cloning the previous row once per Infos
 * entry, fills in their labels and wires each button to OnClickStoreItemButton. SetStore and
 * ClickButton switch the highlighted tab and the visible window. Diamond rows hand a 1-based item
 * ID to the purchaser, while coin and life rows spend diamonds through UserInfo.SpendDiamond and
 * credit the reward only when it returns true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Store : StackUIBase
{
    [System.Serializable]
    public class Infos
    {
        /// <summary>
        /// Amount granted by one purchase of this row, shown on the row as "X" followed by the
        /// number.
        /// </summary>
        public int reward = 10;
        /// <summary>
        /// Diamond cost of a coin or life row; the diamond tab never reads it and takes its prices
        /// from the per-language lists instead.
        /// </summary>
        public int needMoney = 10;
    }

    /// <summary>
    /// Tab buttons in DIAMOND, COIN, LIFE order; SetStore tints each button's Image and its first
    /// child's Text.
    /// </summary>
    public List<Transform> buttons;
    /// <summary>
    /// Row containers in the same tab order; each must start with one template row, which Start
    /// clones for every further Infos entry.
    /// </summary>
    public List<GameObject> windows;
    /// <summary>
    /// colors[0] marks the selected tab and colors[1] the others, so the list needs at least two
    /// entries.
    /// </summary>
    public List<Color> colors;
    public List<Infos> diamondInfo;
    public List<Infos> coinInfo;
    public List<Infos> lifeInfo;
    /// <summary>
    /// Indexed by diamond row, so each language list needs at least as many entries as diamondInfo
    /// and as there are rows under windows[0].
    /// </summary>
    public List<float> chineseNeedMoney;
    public List<float> englishNeedMoney;
    public List<float> koreaNeedMoney;
    /// <summary>
    /// ClickButton casts its int argument to this enum, so index 0 is NONE, 1 DIAMOND, 2 COIN and 3
    /// LIFE.
    /// </summary>
    public enum StoreType
    {
        NONE,
        DIAMOND,
        COIN,
        LIFE
    }

    /// <summary>
    /// Starts as NONE, so the first SetStore call for any real tab always passes the repeat-click
    /// check.
    /// </summary>
    public StoreType curStoreType;

    /// <summary>
    /// Set in Awake; if several Store objects exist, the one that woke last is returned.
    /// </summary>
    static Store inst;
    public static Store GetInst()
    {
        return inst;
    }

    // Use this for initialization
    void Awake()
    {
        inst = this;
    }

    void Start()
    {
        // Cloning child i-1 and appending the clone makes it child i, so row i is child i only
        // when the window starts with exactly one row; the labels copied with the clone are
        // overwritten below.
        for (int i = 0; i < diamondInfo.Count; i++)
        {
            if (i != 0)
            {
                Transform tempTrans = Instantiate(windows[0].transform.GetChild(i - 1));
                // Passing false keeps the clone's local layout values instead of converting its
                // world position under the new parent.
                tempTrans.SetParent(windows[0].transform, false);
            }

            // Child 0 then child 1 of the row is the reward label; reward 10 gives "X10".
            windows[0].transform.GetChild(i).
                GetChild(0).GetChild(1).
                GetComponent<Text>().text = "X" + diamondInfo[i].reward;
            Button tempButton = windows[0].transform.GetChild(i).
                GetComponent<Button>();
            var curReward = diamondInfo[i].reward;
            // If the saved language matches none of the three, price stays 0 and the price label
            // keeps whatever text the clone copied.
            float price = 0;
            // 获取玩家选择的语言
            if (PlayerPrefs.GetString(UserInfo.LANGUAGE) == UserInfo.CHINESE)
            {
                // A price of 6 is shown as "6元".
                price = chineseNeedMoney[i];

                windows[0].transform.GetChild(i).
                  GetChild(1).
                  GetChild(0).
                  GetComponent<Text>().text = price + "元";
            }
            else if (PlayerPrefs.GetString(UserInfo.LANGUAGE) == UserInfo.ENGLISH)
            {
                price = englishNeedMoney[i];
                windows[0].transform.GetChild(i).
                  GetChild(1).
                  GetChild(0).
                  GetComponent<Text>().text = "$" + price;
            }
            else if (PlayerPrefs.GetString(UserInfo.LANGUAGE) == UserInfo.KOREA)
            {
                price = koreaNeedMoney[i];
                windows[0].transform.GetChild(i).
                  GetChild(1).
                  GetChild(0).
                  GetComponent<Text>().text = "￦" + price;
            }

            // The ID is 1-based, so row 0 buys item 1. It is copied into a per-iteration local
            // because the lambda would otherwise capture the shared loop variable and see its
            // final value.
            int buyID = i + 1;
            tempButton.onClick.AddListener(() =>
            {
                OnClickStoreItemButton(StoreType.DIAMOND, curReward, 0, buyID);
            });
        }

        for (int i = 0; i < coinInfo.Count; i++)
        {
            if (i != 0)
            {
                Transform tempTrans = Instantiate(windows[1].transform.GetChild(i - 1));
                tempTrans.SetParent(windows[1].transform, false);
            }

            windows[1].transform.GetChild(i).
                GetChild(0).GetChild(1).
                GetComponent<Text>().text = "X" + coinInfo[i].reward;
            // The coin tab's cost label sits one level deeper than the diamond tab's price label;
            // needMoney 10 shows as "X10".
            windows[1].transform.GetChild(i).
       GetChild(1).GetChild(0).GetChild(0).
       GetComponent<Text>().text = "X" + coinInfo[i].needMoney;
            Button tempButton = windows[1].transform.GetChild(i).
                GetComponent<Button>();
            var curReward = coinInfo[i].reward;
            var needMoney = coinInfo[i].needMoney;
            // Reward and cost are read from locals captured per row; buyID keeps its default
            // because only diamond purchases use it.
            tempButton.onClick.AddListener(() =>
            {
                OnClickStoreItemButton(StoreType.COIN, curReward, needMoney);
            });
        }

        for (int i = 0; i < lifeInfo.Count; i++)
        {
            if (i != 0)
            {
                Transform tempTrans = Instantiate(windows[2].transform.GetChild(i - 1));
                tempTrans.SetParent(windows[2].transform, false);
            }

            windows[2].transform.GetChild(i).
                GetChild(0).GetChild(1).
                GetComponent<Text>().text = "X" + lifeInfo[i].reward;
            windows[2].transform.GetChild(i).
       GetChild(1).GetChild(0).GetChild(0).
       GetComponent<Text>().text = "X" + lifeInfo[i].needMoney;
            Button tempButton = windows[2].transform.GetChild(i).
                GetComponent<Button>();
            var curReward = lifeInfo[i].reward;
            var needMoney = lifeInfo[i].needMoney;
            tempButton.onClick.AddListener(() =>
            {
                OnClickStoreItemButton(StoreType.LIFE, curReward, needMoney);
            });
        }
    }

    /// <summary>
    /// Hook from StackUIBase; here it only refreshes the diamond prices for the current language.
    /// </summary>
    public override void OnInit()
    {
        InitLanguage();
    }

    // 初始化语言
    public void InitLanguage()
    {
        // Relabels existing rows only; before Start has cloned them, only the template row.
        float price = 0;
        // Loops over the rows that exist now, reading the same language setting that Start uses.
        for (int i = 0; i < windows[0].transform.childCount; i++)
        {
            if (PlayerPrefs.GetString(UserInfo.LANGUAGE) == UserInfo.CHINESE)
            {
                price = chineseNeedMoney[i];

                windows[0].transform.GetChild(i).
                  GetChild(1).
                  GetChild(0).
                  GetComponent<Text>().text = price + "元";
            }
            else if (PlayerPrefs.GetString(UserInfo.LANGUAGE) == UserInfo.ENGLISH)
            {
                price = englishNeedMoney[i];
                windows[0].transform.GetChild(i).
                  GetChild(1).
                  GetChild(0).
                  GetComponent<Text>().text = "$" + price;
            }
            else if (PlayerPrefs.GetString(UserInfo.LANGUAGE) == UserInfo.KOREA)
            {
                price = koreaNeedMoney[i];
                windows[0].transform.GetChild(i).
                  GetChild(1).
                  GetChild(0).
                  GetComponent<Text>().text = "￦" + price;
            }
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Plays the click sound even when the chosen tab is already open, then recolors all three tab
    /// buttons and shows only the matching window.
    /// </summary>
    public void SetStore(StoreType type)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);
        // A repeated click on the open tab changes nothing; passing NONE sets the type but matches
        // no case below, so the UI stays as it was.
        if (curStoreType == type)
            return;

        curStoreType = type;

        switch (curStoreType)
        {
            case StoreType.DIAMOND:
                {
                    Transform buttonTrans = buttons[0];
                    Image image = buttonTrans.GetComponent<Image>();
                    Color color = colors[0];
                    buttonTrans.GetChild(0).GetComponent<Text>().color
                        = color;
                    image.color = color;

                    buttonTrans = buttons[1];
                    image = buttonTrans.GetComponent<Image>();
                    color = colors[1];
                    buttonTrans.GetChild(0).GetComponent<Text>().color
                        = color;
                    image.color = color;

                    buttonTrans = buttons[2];
                    image = buttonTrans.GetComponent<Image>();
                    color = colors[1];
                    buttonTrans.GetChild(0).GetComponent<Text>().color
                        = color;
                    image.color = color;

                    windows[0].SetActive(true);
                    windows[1].SetActive(false);
                    windows[2].SetActive(false);
                    break;
                }
            case StoreType.COIN:
                {
                    Transform buttonTrans = buttons[0];
                    Image image = buttonTrans.GetComponent<Image>();
                    Color color = colors[1];
                    buttonTrans.GetChild(0).GetComponent<Text>().color
                        = color;
                    image.color = color;

                    buttonTrans = buttons[1];
                    image = buttonTrans.GetComponent<Image>();
                    color = colors[0];
                    buttonTrans.GetChild(0).GetComponent<Text>().color
                        = color;
                    image.color = color;

                    buttonTrans = buttons[2];
                    image = buttonTrans.GetComponent<Image>();
                    color = colors[1];
                    buttonTrans.GetChild(0).GetComponent<Text>().color
                        = color;
                    image.color = color;

                    windows[0].SetActive(false);
                    windows[1].SetActive(true);
                    windows[2].SetActive(false);
                    break;
                }
            case StoreType.LIFE:
                {
                    Transform buttonTrans = buttons[0];
                    Image image = buttonTrans.GetComponent<Image>();
                    Color color = colors[1];
                    buttonTrans.GetChild(0).GetComponent<Text>().color
                        = color;
                    image.color = color;

                    buttonTrans = buttons[1];
                    image = buttonTrans.GetComponent<Image>();
                    color = colors[1];
                    buttonTrans.GetChild(0).GetComponent<Text>().color
                        = color;
                    image.color = color;

                    buttonTrans = buttons[2];
                    image = buttonTrans.GetComponent<Image>();
                    color = colors[0];
                    buttonTrans.GetChild(0).GetComponent<Text>().color
                        = color;
                    image.color = color;

                    windows[0].SetActive(false);
                    windows[1].SetActive(false);
                    windows[2].SetActive(true);
                    break;
                }
        }

    }

    /// <summary>
    /// Diamond rows go to the purchaser with buyID. Coin and life rows grant their reward only when
    /// SpendDiamond(needMoney) returns true, so a failed spend leaves all counters unchanged.
    /// </summary>
    void OnClickStoreItemButton(StoreType type, int reward, int needMoney = 0, int buyID = 1)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);
        switch (type)
        {
            case StoreType.DIAMOND:
                {
                    CompleteProject.Purchaser.GetInst().BuyLibao(buyID);
                    break;
                }
            case StoreType.COIN:
                {
                    if (UserInfo.SpendDiamond(needMoney))
                    {
                        // Credits coins straight to the in-memory UserInfo total.
                        UserInfo.GetInst().myCoin += reward;
                    }
                    break;
                }
            case StoreType.LIFE:
                {
                    if (UserInfo.SpendDiamond(needMoney))
                    {
                        // Without the life script the static count may not hold the saved one, so
                        // the reward is added to the saved count; it is saved either way.
                        if (InitScriptName.InitScript.Instance != null)
                        {
                            InitScriptName.InitScript.Lifes += reward;
                        }
                        else
                        {
                            InitScriptName.InitScript.Lifes = PlayerPrefs.GetInt("Lifes", InitScriptName.InitScript.CapOfLife) + reward;
                        }

                        // Written and saved immediately, so the new count is kept even if the game
                        // closes before any other save.
                        PlayerPrefs.SetInt("Lifes", InitScriptName.InitScript.Lifes);
                        PlayerPrefs.Save();

                        // Refreshes the main screen's life display only when it exists. With 3
                        // lives and a cap of 5 it shows "3/5" and a fill of 0.6; the float cast
                        // avoids integer division, which would give 0.
                        if (GameInst<MainUIManager>.GetInst() != null)
                        {
                            GameInst<MainUIManager>.GetInst().lifeCount.text = InitScriptName.InitScript.Lifes + "/" + InitScriptName.InitScript.CapOfLife;
                            GameInst<MainUIManager>.GetInst().lifeSlider.fillAmount = 
                                (float)InitScriptName.InitScript.Lifes / InitScriptName.InitScript.CapOfLife;
                        }

                        // HAVELIFE is a running total of lives bought. DAYHAVELIFE counts only
                        // today's purchases.
                        PlayerPrefs.SetInt(UserInfo.HAVELIFE, PlayerPrefs.GetInt(UserInfo.HAVELIFE, 0) + reward);
                        // With no saved date the default string is DateTime.MinValue; the date is
                        // written and parsed with the same culture's ToString and Parse.
                        System.DateTime haveLifeDate = System.DateTime.Parse(PlayerPrefs.GetString(UserInfo.HAVELIFEDATE, System.DateTime.MinValue.ToString()));
                        if (UserInfo.IsOneDay(haveLifeDate, System.DateTime.Today))
                        {
                            PlayerPrefs.SetInt(UserInfo.DAYHAVELIFE, PlayerPrefs.GetInt(UserInfo.DAYHAVELIFE, 0) + reward);
                        }
                        else
                        {
                            PlayerPrefs.SetString(UserInfo.HAVELIFEDATE, System.DateTime.Today.ToString());
                            // When IsOneDay reports a different day, the stored date moves to
                            // today and the daily count restarts at this purchase's reward.
                            PlayerPrefs.SetInt(UserInfo.DAYHAVELIFE, reward);
                        }
                    }
                    break;
                }
        }
    }

    public void ClickCloseWindow()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);
        // Closes the shop by popping the top entry off the UI stack.
        DataInst<UIManagerData>.Inst.PopUI();
    }

    public void ClickButton(int index)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);
        // The button's int argument is cast directly to StoreType, so buttons must pass 1 to 3.
        SetStore((StoreType)index);
    }
}
