/*
 * Builds and drives a mission list that shows either permanent achievements or daily tasks, chosen
 * by curAchievementType. Start caches the matching config's entry count, then shows a marker child
 * of this object if any entry can be claimed. CreateItems rebuilds the list from a prefab, and for
 * each entry SetAchive reads progress counters and claim records from PlayerPrefs to pick a
 * claimed, claimable or in-progress look and a position in the list. Clicking a claimable entry
 * pays the reward, records the claim and rechecks the marker by scanning the list's labels. isRed
 * and FindRed repeat SetAchive's claimable test without touching the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Achievement : MonoBehaviour {
    /// <summary>
    /// Selects the config and the PlayerPrefs claim keys used by every method here. It must be set
    /// before Start, because Start reads it to choose the entry count.
    /// </summary>
    public AchievementType curAchievementType;
    /// <summary>
    /// Replaces the reward icon on entries whose rewardType is 2. Entries with other reward types
    /// keep the prefab's icon.
    /// </summary>
    public Sprite diamondSprite;

    /// <summary>
    /// ACHIEVEMENT entries are claimed once and stay claimed. DAYTASK claims are stored as a date
    /// string, so they only count on the day they were made.
    /// </summary>
    public enum AchievementType{
        ACHIEVEMENT,
        DAYTASK
    }

    /// <summary>
    /// Container for the item objects. CreateItems destroys and refills its children, and
    /// OnClickAchievButton reads their labels. Each child needs the missionItem layout: child 0
    /// holds the title (0), reward icon (1) and reward amount (2), and child 1 is the status box
    /// with its label at child 0.
    /// </summary>
    public Transform AchievementParent;

    private AchievementsConfig achievementsConfig;
    private AchievementsDaysConfig achievementsDaysConfig;
    /// <summary>
    /// Entry count of the active config, fixed in Start. FindRed and CreateItems loop over indices
    /// 0 to achievementCount - 1. Until Start runs it is 0, so both do nothing.
    /// </summary>
    private int achievementCount;

    /// <summary>
    /// Number of claimed entries moved to the end so far in the current rebuild. In-progress
    /// entries use it to sit just above that claimed block. CreateItems resets it.
    /// </summary>
    private int getedCount;

    void Start () {
        // Both configs are cached, but Start only counts the one matching curAchievementType.
        // Later methods read GetConfig directly.
        achievementsConfig = GetConfig.GetInst().achievementsConfig;
        achievementsDaysConfig = GetConfig.GetInst().achievementDaysConfig;
        achievementCount = 0;
        if (curAchievementType == AchievementType.ACHIEVEMENT)
        {
            achievementCount = achievementsConfig.GetCount();
        }
        else if (curAchievementType == AchievementType.DAYTASK)
        {
            achievementCount = achievementsDaysConfig.GetCount();
        }

        // Must come after achievementCount is set, since FindRed loops over it.
        SetRed();
    }

    void Update () {
		
	}

    /// <summary>
    /// Listener that SetAchive attaches to a claimable entry's Button. rewardType 1 adds coins and
    /// 2 adds diamonds. Any other value grants nothing but still records the claim.
    /// </summary>
    void OnClickAchievButton(AchievementConfig ac, GameObject achievObj)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);
        if (ac.rewardType == 1)
        {
            UserInfo.GetInst().myCoin += ac.reward;
        }
        else if (ac.rewardType == 2)
        {
            UserInfo.GetInst().myDiamond += ac.reward;
        }
        if (curAchievementType == AchievementType.ACHIEVEMENT)
        {
            // SetAchive and isRed treat the value 1 as a permanent claim.
            PlayerPrefs.SetInt(UserInfo.ISACHIEVEMENT + ac.ID, 1);
        }
        else if (curAchievementType == AchievementType.DAYTASK)
        {
            // SetAchive and isRed compare this stored date string with DateTime.Today.ToString().
            // The claim therefore only matches on the same day, and the task can be claimed again
            // on a later day once its counter allows.
            PlayerPrefs.SetString(UserInfo.ISDAYACHIEVEMENT + ac.ID ,DateTime.Today.ToString());
        }
        // Disabling the Button stops later clicks from reaching the listener that SetAchive added.
        achievObj.GetComponent<Button>().enabled = false;
        
        achievObj.transform.GetChild(1).GetComponent<Image>().color = Color.white;
        achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.geted);
        achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = Color.white;

        // Hides the marker, then shows it again if any item still carries the localized get label.
        // This works only because SetAchive writes that exact text to claimable items and other
        // text to every other item.
        transform.GetChild(1).gameObject.SetActive(false);
        for(int i=0;i< AchievementParent.childCount; i++)
        {
            if(AchievementParent.GetChild(i).GetChild(1).GetChild(0).GetComponent<Text>().text == GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.get))
            {
                transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Styles one item and returns the progress count it read. acDate is the PlayerPrefs key for
    /// the day the daily counter belongs to, acDayHave is the daily counter and acHave is the
    /// lifetime counter. Claimable items move to the front, claimed items to the end, and
    /// in-progress items just above the claimed block. The final order therefore depends on the
    /// calls coming in config order during one rebuild.
    /// </summary>
    public int SetAchive(GameObject achievObj, AchievementConfig achievement, string acDate, string acDayHave, string acHave)
    {
        int acNum = 0;
        if (curAchievementType == AchievementType.DAYTASK)
        {
            // Claimed today: the item shows as taken, is moved to the end and is added to
            // getedCount.
            if (PlayerPrefs.GetString(UserInfo.ISDAYACHIEVEMENT + achievement.ID) == DateTime.Today.ToString())
            {
                achievObj.GetComponent<RectTransform>().SetAsLastSibling();
                achievObj.GetComponent<Button>().enabled = false;

                achievObj.transform.GetChild(1).GetComponent<Image>().color = Color.white;
                achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.geted);
                achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = Color.white;

                getedCount++;
            }else if (PlayerPrefs.GetString(acDate) == DateTime.Today.ToString())
            {
                // The daily counter belongs to today, so it is compared with the target. For
                // example, a counter of 3 with a count of 5 shows 3/5, while a counter of 5 makes
                // the item claimable.
                acNum = PlayerPrefs.GetInt(acDayHave);
                if (acNum >= achievement.count)
                {
                    achievObj.GetComponent<RectTransform>().SetAsFirstSibling();
                    Button getButton = achievObj.GetComponent<Button>();
                    getButton.onClick.AddListener(delegate () {
                        OnClickAchievButton(achievement, achievObj);
                    });

                    // colors[1] styles the claimable state and colors[0] the in-progress state.
                    achievObj.transform.GetChild(1).GetComponent<Image>().color = GameInst<MainUIManager>.GetInst().colors[1];

                    achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.get);
                    achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = GameInst<MainUIManager>.GetInst().colors[1];
                    achievObj.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "X" + achievement.reward;
                    if (achievement.rewardType == 2)
                    {
                        achievObj.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = diamondSprite;
                    }

                    // Shows this object's marker child, matching what FindRed reports for the same
                    // entry.
                    transform.GetChild(1).gameObject.SetActive(true);
                }
                else
                {
                    achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = acNum + "/" + achievement.count;
                    achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = GameInst<MainUIManager>.GetInst().colors[0];
                    
                    achievObj.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "X" + achievement.reward;
                    if (achievement.rewardType == 2)
                    {
                        achievObj.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = diamondSprite;
                    }
                    achievObj.GetComponent<Button>().enabled = false;

                    achievObj.transform.GetChild(1).GetComponent<Image>().color = GameInst<MainUIManager>.GetInst().colors[0];
                    // Index counted back from the end of the container, skipping the claimed items
                    // already placed there. For example, with 4 children and 1 claimed item, 4 - 1
                    // - 1 = 2 puts this item just above the claimed one at index 3. Destroy is
                    // deferred to the end of the frame, so old children still count toward
                    // childCount during a rebuild.
                    achievObj.transform.SetSiblingIndex(AchievementParent.childCount - 1 - getedCount);
                }
            }
            else
            {
                // The stored date is not today, so the date key is stamped with today and the
                // daily counter is reset to 0. Progress from an earlier day is dropped here. Every
                // daily task sharing these keys sees the reset counter.
                PlayerPrefs.SetString(acDate, DateTime.Today.ToString());
                PlayerPrefs.SetInt(acDayHave, 0);
                acNum = 0;
                achievObj.GetComponent<Button>().enabled = false;
                achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = acNum + "/" + achievement.count;
                achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = GameInst<MainUIManager>.GetInst().colors[0];
                achievObj.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "X" + achievement.reward;
                if (achievement.rewardType == 2)
                {
                    achievObj.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = diamondSprite;
                }
                achievObj.GetComponent<Button>().enabled = false;

                achievObj.transform.GetChild(1).GetComponent<Image>().color = GameInst<MainUIManager>.GetInst().colors[0];
                achievObj.transform.SetSiblingIndex(AchievementParent.childCount - 1 - getedCount);
            }            
        }
        else if (curAchievementType == AchievementType.ACHIEVEMENT)
        {
            // Permanent path: a flag of 1 means claimed. Otherwise the lifetime counter acHave is
            // compared with the target, and the daily keys are not touched.
            if (PlayerPrefs.GetInt(UserInfo.ISACHIEVEMENT + achievement.ID) == 1)
            {
                achievObj.GetComponent<RectTransform>().SetAsLastSibling();
                achievObj.GetComponent<Button>().enabled = false;

                achievObj.transform.GetChild(1).GetComponent<Image>().color = Color.white;
                achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.geted);
                achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = Color.white;

                getedCount++;
            }
            else
            {
                // For example, a lifetime counter of 12 with a count of 10 makes the item
                // claimable, while 7 shows 7/10.
                acNum = PlayerPrefs.GetInt(acHave);
                if (acNum >= achievement.count)
                {
                    achievObj.GetComponent<RectTransform>().SetAsFirstSibling();
                    Button getButton = achievObj.GetComponent<Button>();
                    getButton.onClick.AddListener(delegate () {
                        OnClickAchievButton(achievement, achievObj);
                    });

                    transform.GetChild(1).gameObject.SetActive(true);

                    achievObj.transform.GetChild(1).GetComponent<Image>().color = GameInst<MainUIManager>.GetInst().colors[1];

                    achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.get);
                    achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = GameInst<MainUIManager>.GetInst().colors[1];
                    achievObj.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "X" + achievement.reward;
                    if (achievement.rewardType == 2)
                    {
                        achievObj.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = diamondSprite;
                    }
                }
                else
                {
                    achievObj.GetComponent<Button>().enabled = false;
                    achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = acNum + "/" + achievement.count;
                    achievObj.transform.GetChild(1).GetChild(0).GetComponent<Text>().color = GameInst<MainUIManager>.GetInst().colors[0];
                    achievObj.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "X" + achievement.reward;
                    if (achievement.rewardType == 2)
                    {
                        achievObj.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = diamondSprite;
                    }
                    achievObj.GetComponent<Button>().enabled = false;

                    achievObj.transform.GetChild(1).GetComponent<Image>().color = GameInst<MainUIManager>.GetInst().colors[0];
                    achievObj.transform.SetSiblingIndex(AchievementParent.childCount - 1 - getedCount);
                }
            } 
        }
        // acNum stays 0 for claimed entries and for a daily task whose counter was just reset.
        return acNum;
    }

    /// <summary>
    /// This only ever turns the marker on. It is turned off only in OnClickAchievButton.
    /// </summary>
    public void SetRed()
    {
        if (FindRed())
        {
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Returns true only when the entry is unclaimed and its counter has reached count, using the
    /// same keys as SetAchive. A daily task whose date key is not today returns false, and unlike
    /// SetAchive nothing is written.
    /// </summary>
    public bool isRed(AchievementConfig achievement, string acDate, string acDayHave, string acHave)
    {
        int acNum = 0;
        int acDayNum = 0;
        if (curAchievementType == AchievementType.DAYTASK)
        {
            if (PlayerPrefs.GetString(UserInfo.ISDAYACHIEVEMENT + achievement.ID) == DateTime.Today.ToString())
            {
                
            }
            else if (PlayerPrefs.GetString(acDate) == DateTime.Today.ToString())
            {
                acDayNum = PlayerPrefs.GetInt(acDayHave);
                if (acDayNum >= achievement.count)
                {
                    return true;
                }
            }
        }
        else if (curAchievementType == AchievementType.ACHIEVEMENT)
        {
            if (PlayerPrefs.GetInt(UserInfo.ISACHIEVEMENT + achievement.ID) == 1)
            {
                
            }
            else
            {
                acNum = PlayerPrefs.GetInt(acHave);
                if (acNum >= achievement.count)
                {
                    return true;
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// Returns true as soon as any entry in the active config is claimable, and false when none is
    /// or when achievementCount is 0. Each type code maps to its own trio of PlayerPrefs keys, and
    /// the marker only agrees with the list while this mapping matches the one in CreateItems.
    /// Entries with type codes other than 1 to 10 and 17 never count as claimable here.
    /// </summary>
    public bool FindRed()
    {
        for (int i = 0; i < achievementCount; i++)
        {
            // Defaults to 1, so if curAchievementType matches neither case, the type 1 keys are
            // used.
            int type = 1;
            if (curAchievementType == AchievementType.ACHIEVEMENT)
            {
                type = GetConfig.GetInst().achievementsConfig.GetIDCfg(i).type;
            }
            else if (curAchievementType == AchievementType.DAYTASK)
            {
                type = GetConfig.GetInst().achievementDaysConfig.GetIDCfg(i).type;
            }
            // Reads the entry itself from the same config as the type above, so both describe
            // index i.
            AchievementConfig ac = curAchievementType == AchievementType.DAYTASK
                ? GetConfig.GetInst().achievementDaysConfig.GetIDCfg(i)
                : GetConfig.GetInst().achievementsConfig.GetIDCfg(i);
            if (type == 1) {
                if (isRed(ac, UserInfo.HAVEMATCHDATE, UserInfo.DAYHAVEMATCH, UserInfo.HAVEMATCH))
                {
                    return isRed(ac, UserInfo.HAVEMATCHDATE, UserInfo.DAYHAVEMATCH, UserInfo.HAVEMATCH);
                }
            }
            else if (type == 2) {
                if (isRed(ac, UserInfo.HAVECOINDATE, UserInfo.DAYHAVECOIN, UserInfo.HAVECOIN))
                {
                    return isRed(ac, UserInfo.HAVECOINDATE, UserInfo.DAYHAVECOIN, UserInfo.HAVECOIN);
                }
            }
            else if(type == 3)
            {
                if (isRed(ac, UserInfo.HAVEUPGRADEDATE, UserInfo.DAYHAVEUPGRADE, UserInfo.HAVEUPGRADE))
                {
                    return isRed(ac, UserInfo.HAVEUPGRADEDATE, UserInfo.DAYHAVEUPGRADE, UserInfo.HAVEUPGRADE);
                }
            }
            else if (type == 4)
            {
                if (isRed(ac, UserInfo.HAVEHEARTDATE, UserInfo.DAYHAVEHEART, UserInfo.HAVEHEART))
                {
                    return isRed(ac, UserInfo.HAVEHEARTDATE, UserInfo.DAYHAVEHEART, UserInfo.HAVEHEART);
                }
            }
            else if (type == 5)
            {
                if (isRed(ac, UserInfo.HAVELIFEDATE, UserInfo.DAYHAVELIFE, UserInfo.HAVELIFE))
                {
                    return isRed(ac, UserInfo.HAVELIFEDATE, UserInfo.DAYHAVELIFE, UserInfo.HAVELIFE);
                }
            }
            else if (type == 6)
            {
                if (isRed(ac, UserInfo.HAVEMAINGUNDATE, UserInfo.DAYHAVEMAINGUN, UserInfo.HAVEMAINGUN))
                {
                    return isRed(ac, UserInfo.HAVEMAINGUNDATE, UserInfo.DAYHAVEMAINGUN, UserInfo.HAVEMAINGUN);
                }
            }
            else if (type == 7)
            {
                if (isRed(ac, UserInfo.HAVEBLOODDATE, UserInfo.DAYHAVEBLOOD, UserInfo.HAVEBLOOD))
                {
                    return isRed(ac, UserInfo.HAVEBLOODDATE, UserInfo.DAYHAVEBLOOD, UserInfo.HAVEBLOOD);
                }
            }
            else if (type == 8)
            {
                if (isRed(ac, UserInfo.HAVEMAGNETDATE, UserInfo.DAYHAVEMAGNET, UserInfo.HAVEMAGNET))
                {
                    return isRed(ac, UserInfo.HAVEMAGNETDATE, UserInfo.DAYHAVEMAGNET, UserInfo.HAVEMAGNET);
                }
            }
            else if (type == 9)
            {
                if (isRed(ac, UserInfo.HAVEDESTROYPLANDATE, UserInfo.DAYHAVEDESTROYPLAN, UserInfo.HAVEDESTROYPLAN))
                {
                    return isRed(ac, UserInfo.HAVEDESTROYPLANDATE, UserInfo.DAYHAVEDESTROYPLAN, UserInfo.HAVEDESTROYPLAN);
                }
            }
            else if (type == 10)
            {
                if (isRed(ac, UserInfo.HAVELEVELDATE, UserInfo.DAYHAVELEVEL, UserInfo.HAVELEVEL))
                {
                    return isRed(ac, UserInfo.HAVELEVELDATE, UserInfo.DAYHAVELEVEL, UserInfo.HAVELEVEL);
                }
            }
            else if (type == 17)
            {
                if (isRed(ac, UserInfo.HAVEBOSSDATE, UserInfo.DAYHAVEBOSS, UserInfo.HAVEBOSS))
                {
                    return isRed(ac, UserInfo.HAVEBOSSDATE, UserInfo.DAYHAVEBOSS, UserInfo.HAVEBOSS);
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Rebuilds the list from scratch. It clears the container, then creates one missionItem prefab
    /// per config entry, styles it through SetAchive and fills in its title. The old items are
    /// destroyed together with the listeners attached to them.
    /// </summary>
    public void CreateItems()
    {
        int childCount = AchievementParent.childCount;
        // childCount is read once before the loop. Destroy takes effect at the end of the frame,
        // so the children are still present while the loop runs.
        for(int i = 0; i < childCount; i++)
        {
            Destroy(AchievementParent.GetChild(i).gameObject);
        }

        // Must be zeroed before any SetAchive call, because the sibling index arithmetic counts
        // claimed items placed during this rebuild only.
        getedCount = 0;
        // Moves the container to a fixed anchored position of (0, -2000) before refilling it.
        AchievementParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -2000);
        for (int i = 0; i < achievementCount; i++)
        {
            // Loads the prefab by name from a Resources folder each time through the loop. Its
            // child layout must match the indices used in SetAchive and OnClickAchievButton.
            GameObject achievObj = Instantiate(Resources.Load("missionItem")) as GameObject;
            // Parenting comes before SetAchive so that the item is already counted in
            // AchievementParent.childCount when its sibling index is computed.
            achievObj.transform.SetParent(AchievementParent, false);

            int type = 1;
            if (curAchievementType == AchievementType.ACHIEVEMENT)
            {
                type = GetConfig.GetInst().achievementsConfig.GetIDCfg(i).type;
            }
            else if (curAchievementType == AchievementType.DAYTASK)
            {
                type = GetConfig.GetInst().achievementDaysConfig.GetIDCfg(i).type;
            }

            // Stays empty for a type code outside 1 to 17, which makes the title an empty string.
            string itemNameS = string.Empty;

            // Stays null if curAchievementType matches neither case.
            AchievementConfig ac = null;
            if (curAchievementType == AchievementType.ACHIEVEMENT)
            {
                ac = GetConfig.GetInst().achievementsConfig.GetIDCfg(i);
            }
            else if (curAchievementType == AchievementType.DAYTASK)
            {
                ac = GetConfig.GetInst().achievementDaysConfig.GetIDCfg(i);
            }

            // Types 11 to 16 only receive a title. SetAchive is not called for them, so they keep
            // the prefab's default status text, colors and button state and are never counted as
            // claimed.
            if (type == 1)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().completeMatch;
                SetAchive(achievObj, ac, UserInfo.HAVEMATCHDATE, UserInfo.DAYHAVEMATCH, UserInfo.HAVEMATCH);
            }
            else if (type == 2)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().getMoneyInGame;
                SetAchive(achievObj, ac, UserInfo.HAVECOINDATE, UserInfo.DAYHAVECOIN, UserInfo.HAVECOIN);
            }
            else if(type == 3)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().refitcar;
                SetAchive(achievObj, ac, UserInfo.HAVEUPGRADEDATE, UserInfo.DAYHAVEUPGRADE, UserInfo.HAVEUPGRADE);
            }
            else if (type == 4)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().takeMedical;
                SetAchive(achievObj, ac, UserInfo.HAVEHEARTDATE, UserInfo.DAYHAVEHEART, UserInfo.HAVEHEART);
            }
            else if (type == 5)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().buyLife;
                SetAchive(achievObj, ac, UserInfo.HAVELIFEDATE, UserInfo.DAYHAVELIFE, UserInfo.HAVELIFE);
            }
            else if (type == 6)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().upgradeMainGun;
                SetAchive(achievObj, ac, UserInfo.HAVEMAINGUNDATE, UserInfo.DAYHAVEMAINGUN, UserInfo.HAVEMAINGUN);
            }
            else if (type == 7)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().upgradeBlood;
                SetAchive(achievObj, ac, UserInfo.HAVEBLOODDATE, UserInfo.DAYHAVEBLOOD, UserInfo.HAVEBLOOD);
            }
            else if (type == 8)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().upgradeMagnet;
                SetAchive(achievObj, ac, UserInfo.HAVEMAGNETDATE, UserInfo.DAYHAVEMAGNET, UserInfo.HAVEMAGNET);
            }
            else if (type == 9)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().destroyAirplane;
                SetAchive(achievObj, ac, UserInfo.HAVEDESTROYPLANDATE, UserInfo.DAYHAVEDESTROYPLAN, UserInfo.HAVEDESTROYPLAN);
            }
            else if (type == 10)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().byPass;
                SetAchive(achievObj, ac, UserInfo.HAVELEVELDATE, UserInfo.DAYHAVELEVEL, UserInfo.HAVELEVEL);
            }
            else if (type == 11)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().haveCar;
            }
            else if (type == 12)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().destroyMyCar;
            }
            else if (type == 13)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().travelDistance;
            }
            else if (type == 14)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().travelGet;
            }
            else if (type == 15)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().destroyCars;
            }
            else if (type == 16)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().getsprintEffect;
            }
            else if (type == 17)
            {
                itemNameS = GetConfig.GetInst().languagesConfig.GetCfg().killBOSS;
                SetAchive(achievObj, ac, UserInfo.HAVEBOSSDATE, UserInfo.DAYHAVEBOSS, UserInfo.HAVEBOSS);
            }

            if (curAchievementType == AchievementType.ACHIEVEMENT)
            {
                // itemNameS is used as a format string that receives the entry's target count. For
                // example, a count of 5 is inserted wherever the localized text has its
                // placeholder.
                achievObj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = string.Format(itemNameS, GetConfig.GetInst().achievementsConfig.GetIDCfg(i).count);
            }
            else if (curAchievementType == AchievementType.DAYTASK)
            {
                achievObj.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = string.Format(itemNameS, GetConfig.GetInst().achievementDaysConfig.GetIDCfg(i).count);
            }
        }
    }

    /// <summary>
    /// Button handler that opens the list window. CreateItems runs after activation, so every
    /// opening reflects the current PlayerPrefs values.
    /// </summary>
    public void ClickAchievWindow(GameObject window)    
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton);
        window.SetActive(true);
        CreateItems();
    }

}
