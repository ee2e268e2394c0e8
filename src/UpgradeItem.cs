/*
 * One upgrade row for the current airplane. It loads the saved level from PlayerPrefs under the
 * airplane id plus the type name, draws the ten tier bars, stars and colour, and prices the next
 * level. ClickUpgrade spends coins, flags the next level with state 1 and seeds the linked
 * UpgradeAddCounter, which later finishes the build. ClickTimeUp finishes the build at once for
 * diamonds. Start rebuilds the view after a reload, with or without a running build.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeItem : MonoBehaviour
{
    public Transform stars;
    public Image colorImage;
    public UpgradeAddCounter upgradeAddCounter;
    public GameObject developRed;
    public UserInfo.UpgradeType curUpgradeType;
    public Text needCoin;
    public UpgradeConfig upgradeConfig;
    public Text developText; //开发度
    public Button upgradeButton; //升级按钮
    public Transform elementsTrans;
    public int lv;
    public UpgradesConfig upgradesConfig;
    public UpgradeConfig nextUpgradeConfig;
    public GameObject timeUpObj;
    int moneyCount;
    void Start()
    {
        Debug.Log("+++" + MainUIManager.airPlaneID + curUpgradeType.ToString());
        // On airplane 2, MAGNET reads the key "2MAGNET"; a missing key gives level 0.
        lv = PlayerPrefs.GetInt(MainUIManager.airPlaneID + curUpgradeType.ToString());
        Debug.Log("LV" + lv);
        upgradeButton.onClick.AddListener(ClickUpgrade);
        upgradesConfig = new UpgradesConfig();
           
        // The level table is a config field named after the type, such as "MAGNETSUpgradesConfig",
        // found by reflection.
        upgradesConfig = GetConfig.GetInst().GetType().GetField(curUpgradeType.ToString() + "SUpgradesConfig").GetValue(GetConfig.GetInst()) as UpgradesConfig;
        if (upgradeConfig == null)
        {
            upgradeConfig = upgradesConfig.GetLVCfg(PlayerPrefs.GetInt(MainUIManager.airPlaneID + curUpgradeType.ToString()));
            SetNeedCoin();
            // With a build running, this lights bars 0 to chang-2, sets colour and stars from
            // lv/10, and puts the marker on bar chang. At level 9, chang is 10, so bars 0 to 8
            // light and the marker sits on bar 9.
            if (isUpgrade(MainUIManager.airPlaneID, curUpgradeType, lv + 1))
            {
                int chang = 0;
                if ((lv + 1) % 10 == 0)
                {
                    chang = 10;
                }
                else
                {
                    chang = lv  % 10;
                }
                for (int i = 0; i < chang-1; i++)
                {
                    elementsTrans.GetChild(i).gameObject.SetActive(true);
                }
                // The tier of the level being built, as ClickUpgrade shows it.
                int round = (int)(lv / 10f);
                this.colorImage.color = Upgrade.GetInst().colors[round];
                for (int i = 0; i < round; i++)
                {
                    stars.GetChild(i).GetComponent<Image>().sprite = Upgrade.GetInst().activeStar;
                }
                upgradeButton.interactable = false;
                developRed = (GameObject)GameObject.Instantiate(Resources.Load("developRed"));
                developRed.transform.SetParent(transform, false);
                // From level 9, 19 or 29 the marker sits on the tenth bar, as in ClickUpgrade.
                if (chang == 10)
                {
                    chang = 9;
                }
                developRed.transform.position = elementsTrans.GetChild(chang).position;
                developText.text = GetLanguage.GetInst() .SetLanguage(GetLanguage.LanguageTextEnum.developing);
                timeUpObj.SetActive(true);
                timeUpObj.transform.GetChild(0).GetComponent<Text>().text = "X" + (int)(upgradeAddCounter.RestLifeTimer/60);
            }
            else
            {
                
                // With no build running, one bar is lit per level in the tier. Level 15 lights
                // bars 0 to 4 in tier 1 with one star; level 10 lights all ten in tier 0.
                if (lv > 0)
                {
                    int chang = 0;
                    if (lv % 10 == 0)
                    {
                        chang = 10;
                    }
                    else
                    {
                        chang = lv  % 10;
                    }
                    for (int i = 0; i < chang ; i++)
                    {
                        elementsTrans.GetChild(i).gameObject.SetActive(true);
                    }
                    int round = (int)((lv - 1) / 10f);
                    this.colorImage.color = Upgrade.GetInst().colors[round];
                    for (int i = 0; i < round; i++)
                    {
                        stars.GetChild(i).GetComponent<Image>().sprite = Upgrade.GetInst().activeStar;
                    }
                }
                upgradeAddCounter.SetInit(lv);
            }
            timeUpObj.GetComponent<Button>().onClick.AddListener(() => ClickTimeUp());
            }

    }
    void Update()
    {

    }

    /// <summary>
    /// Reads the next level's price into moneyCount and the coin label; Start and a finished
    /// upgrade call it.
    /// </summary>
    public void SetNeedCoin()
    {
        if (lv < 30)
        {
            nextUpgradeConfig = upgradesConfig.GetLVCfg(PlayerPrefs.GetInt(MainUIManager.airPlaneID + curUpgradeType.ToString()) + 1);
            Debug.Log("money" + PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1));
            // The price field is "money" plus the airplane id, read by reflection. At the cap,
            // moneyCount keeps its last value and the label is blank.
            moneyCount = (int)(nextUpgradeConfig
                .GetType().GetField("money" + PlayerPrefs.GetInt(UserInfo.AIRPLANE, 1)).GetValue(nextUpgradeConfig));               
            needCoin.text = "X" + moneyCount.ToString();
        }
        else
        {
            needCoin.text = string.Empty;
        }
    }
    public void ClickUpgrade()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.upgrade, 5f);
        // SpendCoin opens the shortage tip itself, so a failure only returns, after the sound has
        // already played.
        if (!UserInfo.SpendCoin(moneyCount))
        {          
            return;
        }
        
        int chang = 0;
        if (lv % 10 == 0)
        {
            chang = 10;
        }
        else
        {
            chang = lv % 10;
        }
        // When lv is a multiple of ten, bars 1 to 9 are hidden for the new tier. Otherwise bars 0
        // to chang-1 are lit, so level 4 lights bars 0 to 3.
        if (chang == 10)  //11,21,31
        {
            for (int i = 1; i < chang; i++)
            {
                elementsTrans.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < chang ; i++)
            {
                elementsTrans.GetChild(i).gameObject.SetActive(true);
            }
        }
        //升级按钮
        int round = (int)(lv / 10f);
        // This is the tier of the level being built: level 10 gives 1, so colors[1] and the first
        // star show from the start of the build.
        colorImage.color = Upgrade.GetInst().colors[round];
        for (int i = 0; i < round; i++)
        {
            stars.GetChild(i).GetComponent<Image>().sprite = Upgrade.GetInst().activeStar;
        }
        upgradeButton.interactable = false;
        developRed = (GameObject)GameObject.Instantiate(Resources.Load("developRed"));
        developRed.transform.SetParent(transform, false);
        // The marker sits on the bar being built: level 4 builds on bar 4, and a multiple of ten
        // moves it back to bar 0.
        if (chang == 10)
        {
            chang = 0;
        }
        developRed.transform.position = elementsTrans.GetChild(chang).position;
        // DateOfExit becomes the build's start time, from which the counter measures elapsed time.
        upgradeAddCounter.DateOfExit = System.DateTime.Now.ToString();
        // State 1 for level lv+1 marks it in progress; isUpgrade and the counter look for this
        // value.
        PlayerPrefs.SetInt(MainUIManager.airPlaneID + curUpgradeType.ToString() + (lv + 1), 1);
        developText.text = GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.developing);
        if (lv < 30)
        {
            Debug.Log("+++++"+ PlayerPrefs.GetInt(MainUIManager.airPlaneID + curUpgradeType.ToString()));
            Debug.Log("+++" + PlayerPrefs.GetInt(MainUIManager.airPlaneID + curUpgradeType.ToString())+1);
            UpgradeConfig nextUpgradeConfig = upgradesConfig.GetLVCfg(PlayerPrefs.GetInt(MainUIManager.airPlaneID + curUpgradeType.ToString()) + 1);
            Debug.Log("+++" + nextUpgradeConfig.useTime);
            upgradeAddCounter.TotalTimeForRestLife = nextUpgradeConfig.useTime;
            upgradeAddCounter.RestLifeTimer = nextUpgradeConfig.useTime;
            timeUpObj.SetActive(true);
            timeUpObj.transform.GetChild(0).GetComponent<Text>().text =  "X" + upgradeAddCounter.needDiamond;
        }
    }

    public bool isUpgrade(int planeID, UserInfo.UpgradeType upgradeType, int lv)
    {
        
        // Only state 1, building, gives true. State 0 (never started) and state 2 (finished) give
        // false.
        return PlayerPrefs.GetInt(planeID + upgradeType.ToString() + lv) == 1 ? true : false;
    }

    public void ClickTimeUp() {
        // The price is the counter's needDiamond; on success the build of lv+1 finishes at once.
        if (UserInfo.SpendDiamond(upgradeAddCounter.needDiamond))
        {
            
            upgradeAddCounter.RestoreUpgrade(MainUIManager.airPlaneID, curUpgradeType, lv + 1);
        }
    }
}
