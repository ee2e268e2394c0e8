/*
 * Drives the level select screen. Start walks every level button under levelParent, reads its
 * unlock state and star flags from PlayerPrefs, paints sprites and star rows, and selects the
 * level to play next. OnClickLevelButton fills the info panel for one level and sets its highest
 * unlocked difficulty, which ClickArrow then steps through. ScrollRectChange records a swipe
 * direction that LevelUp uses to move one 1080-unit page between chapters 1 and 3. PlayGame hands
 * the chosen config and difficulty to LoadingManager.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelsManager : MonoBehaviour
{
    public Text chapterText;
    /// <summary>
    /// Difficulty indicators driven by curDiffcult; the setter indexes entries 0 and 1, so the list
    /// needs at least two.
    /// </summary>
    public List<GameObject> diffcultImage;
    public Color seletColor = new Color(0, 1, 0.9f);
    public Color lockColor = new Color(1f, 0.2f, 0.2f);

    /// <summary>
    /// 当前页码（模块化）
    /// </summary>
    private int page = -1;
    /// <summary>
    /// 当前章节（模块化）
    /// </summary>
    private int _mChapter = 1;
    /// <summary>
    /// Setting the chapter also rewrites chapterText in the current language with the number filled
    /// in, so assign through this property rather than _mChapter to keep the label in step.
    /// </summary>
    private int chapter
     {
        get
        {
            return _mChapter;
        }
        set
        {
            _mChapter = value;
            chapterText.GetComponent<LanguageText>().formatStrs[0] = _mChapter.ToString();
            chapterText.text = string.Format(chapterText.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.chapter), _mChapter.ToString());
        }
    }

    //所有关卡按钮
    private List<Button> levels = new List<Button>();
    /// <summary>
    /// 现有星星总数
    /// </summary>
    public Text myStarCountText;
    public Text needStarText;
    public Text sceneText;
    public GameObject missionsObj;
    public GameObject lockObj;
    public Text sceneIDText;
    public Text sceneNameText;
    public Sprite activeStarSprite;
    public Sprite unActiveStarSprite;
    public List<Image> starImages;
    public RectTransform seletTrans;
    public List<Sprite> levelSprite;
    public LevelWindow levelObj;
    /// <summary>
    /// 获取最大关卡==要用开启关卡
    /// </summary>
    private int levelIndex;
    public Text levelText;
    public Text mission1Text;
    public Text mission2Text;
    public Text mission3Text;
    public Button leftButton;
    public Button rightButton;
    //当前配置信息
    public SceneConfig sceneConfig;
    private Button lastButton;
    /// <summary>
    /// Highest difficulty unlocked for the selected level (0 to 2), set by OnClickLevelButton;
    /// ClickArrow hides the right arrow on reaching it.
    /// </summary>
    private int diffcultInt;

    /// <summary>
    /// 整个关卡的物体
    /// </summary>
    public RectTransform scrollRectMove;
    /// <summary>
    /// 32个关卡的父物体
    /// </summary>
    public RectTransform levelParent;
    /// <summary>
    /// 解锁章节的点
    /// </summary>
    public RectTransform chapterPointParent;
    public RectTransform seleteChapterPoint;

    private int _mCurDiffcult;
    /// <summary>
    /// Setter only updates the indicators for 0, 1 or 2: 0 hides both images, 1 shows the first, 2
    /// shows both. Any other value is stored without changing them.
    /// </summary>
    private int curDiffcult
    {
        get
        {
            return _mCurDiffcult;
        }
        set
        {
            _mCurDiffcult = value;
            if (_mCurDiffcult == 0)
            {
                for (int i = 0; i < 2; i++)
                {
                    diffcultImage[i].SetActive(false);
                }
            }
            else if (_mCurDiffcult == 1)
            {
                diffcultImage[0].SetActive(true);
                diffcultImage[1].SetActive(false);
            }
            else if (_mCurDiffcult == 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    diffcultImage[i].SetActive(true);
                }
            }
        }
    }
	// Use this for initialization
	void Start()
    {
        // Arrows start visible, but OnClickLevelButton hides them again when Start selects the
        // current level.
        leftButton.gameObject.SetActive(true);
        rightButton.gameObject.SetActive(true);
        myStarCountText.text = PlayerPrefs.GetInt(UserInfo.ALLSTAR).ToString();

        //遍历所有关卡，并初始化数据
        for (int i = 0; i < levelParent.GetChildCount(); i++)
        {
            for (int j = 0; j < levelParent.GetChild(i).GetChildCount(); j++)
            {
                Button b = levelParent.GetChild(i).GetChild(j).GetComponent<Button>();
                GameObject obj = b.gameObject;

                b.onClick.AddListener(()=> { OnClickLevelButton(obj); });
                levels.Add(b);
                levelIndex++;
                int a = int.Parse(b.name);
                // Key is UserInfo.LEVEL followed by the button name parsed as an ID; state 0,
                // which is also what GetInt returns for a missing key, draws the locked sprite and
                // hides the label.
                if (PlayerPrefs.GetInt(UserInfo.LEVEL + a) == 0)
                {
                    //未解锁
                    b.GetComponent<Image>().sprite = levelSprite[1];
                    b.transform.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    sceneConfig = GetConfig.GetInst().scenesConfig.GetIDCfg(a);
                    int l = 0;
                    for (int k = 0; k < 3; k++)
                    {
                        // Star keys are built by string concatenation of the ID, UserInfo.STAR and
                        // the star number 1 to 3, so level 5's first star sits under "5" + STAR +
                        // "1".
                        if (PlayerPrefs.GetInt(a + UserInfo.STAR + (k + 1)) == 1)
                        {
                            l++;
                        }

                    }
                    for (int k = 0; k < l; k++)
                    {
                        // Child 2 of a button holds one star row per difficulty; each row holds
                        // three star images, lit for as many stars as were counted.
                        levelParent.GetChild(i).GetChild(j).GetChild(2).GetChild(0).GetChild(k).GetComponent<Image>().sprite = activeStarSprite;
                    }
                    // The second difficulty row appears only when all three base stars are earned,
                    // and the third only when all three second-difficulty stars are; those use IDs
                    // offset by 10000 and 20000, e.g. level 7 becomes 10007 and 20007.
                    if (l == 3)
                    {
                        //解锁二级难度
                        levelParent.GetChild(i).GetChild(j).GetChild(2).GetChild(1).gameObject.SetActive(true);

                        int kl = 0;
                        for (int k = 0; k < 3; k++)
                        {
                            if (PlayerPrefs.GetInt((a + 10000) + UserInfo.STAR + (k + 1)) == 1)
                            {
                                kl++;
                            }

                        }
                        for (int k = 0; k < kl; k++)
                        {
                            levelParent.GetChild(i).GetChild(j).GetChild(2).GetChild(1).GetChild(k).GetComponent<Image>().sprite = activeStarSprite;
                        }

                        if (kl == 3)
                        {
                            //解锁三级难度
                            levelParent.GetChild(i).GetChild(j).GetChild(2).GetChild(2).gameObject.SetActive(true);

                            int klp = 0;
                            for (int k = 0; k < 3; k++)
                            {
                                if (PlayerPrefs.GetInt((a + 20000) + UserInfo.STAR + (k + 1)) == 1)
                                {
                                    klp++;
                                }

                            }
                            for (int k = 0; k < klp; k++)
                            {
                                levelParent.GetChild(i).GetChild(j).GetChild(2).GetChild(2).GetChild(k).GetComponent<Image>().sprite = activeStarSprite;
                            }
                        }
                    }
                    // State 1 marks the level to play next: it is selected only if the player's
                    // total stars reach its needStar; otherwise it is drawn locked and the
                    // selection falls back to the level before it.
                    if (PlayerPrefs.GetInt(UserInfo.LEVEL + a) == 1)
                    {
                        //如果现有星星大于解锁所需星星
                        if (sceneConfig.needStar <= PlayerPrefs.GetInt(UserInfo.ALLSTAR))
                        {
                            b.GetComponent<Image>().sprite = levelSprite[0];
                            seletTrans.position = b.GetComponent<RectTransform>().position;
                            seletTrans.SetParent(scrollRectMove);
                            seletTrans.SetAsFirstSibling();
                            b.transform.GetChild(0).GetComponent<Text>().color = Color.black;
                            lastButton = b;
                        }
                        else
                        {
                            //否则为未解锁状态
                            b = levelParent.GetChild(i).GetChild(j).GetComponent<Button>();
                            b.GetComponent<Image>().sprite = levelSprite[1];
                            b.transform.GetChild(0).gameObject.SetActive(false);

                            //未解锁的前一关
                            if (j == 0)
                            {
                                // For the first button of a group the previous level is the last
                                // button of the group before; the child index comes from the
                                // current group's count.
                                b = levelParent.GetChild(i - 1).GetChild(levelParent.GetChild(i).GetChildCount() - 1).GetComponent<Button>();
                            }
                            else
                            {
                                b = levelParent.GetChild(i).GetChild(j - 1).GetComponent<Button>();
                            }
                            b.GetComponent<Image>().sprite = levelSprite[0];
                            seletTrans.position = b.GetComponent<RectTransform>().position;
                            seletTrans.SetParent(scrollRectMove);
                            seletTrans.SetAsFirstSibling();
                            b.transform.GetChild(0).GetComponent<Text>().color = Color.black;
                            lastButton = b;
                            sceneConfig = GetConfig.GetInst().scenesConfig.GetIDCfg(a - 1);
                        }
                        // Eight levels per chapter: ID 1 to 8 gives chapter 1, ID 11 gives (11 -
                        // 1) / 8 + 1 = 2, ID 17 gives 3.
                        chapter = (int.Parse(b.name) - 1) / 8 + 1;
                        // Fills the info panel for the selected button, which also hides both
                        // arrows.
                        OnClickLevelButton(b.gameObject);
                    }
                    else if (PlayerPrefs.GetInt(UserInfo.LEVEL + a) == 2)
                    {
                        b.GetComponent<Image>().sprite = levelSprite[0];
                    }
                }
            }
        }
        // Moves to the selected chapter's page, 1080 units per chapter: for chapter 3
        // scrollRectMove x rises by 2160 while levelParent x drops by 2160; seletTrans is offset
        // using levelParent's x read before that shift.
        scrollRectMove.anchoredPosition = new Vector2(scrollRectMove.anchoredPosition.x + 1080 * (chapter - 1), scrollRectMove.anchoredPosition.y);
        seletTrans.anchoredPosition += new Vector2((levelParent.anchoredPosition.x - 1080 * (chapter - 1)), 0);
        levelParent.anchoredPosition = new Vector2(levelParent.anchoredPosition.x - 1080 * (chapter - 1), levelParent.anchoredPosition.y);
        // If no level has state 1, chapter stays at 1 and the first page is shown.
        seleteChapterPoint.SetParent(chapterPointParent.GetChild(chapter - 1));
        seleteChapterPoint.localPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 点击关卡
    /// </summary>
    void OnClickLevelButton(GameObject button)
    {
        // Hides both arrows; the difficulty branches below show the left one again when a higher
        // difficulty is unlocked.
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickLevel, 1f);

        leftButton.gameObject.SetActive(false);
        rightButton.gameObject.SetActive(false);
        // Replaces sceneConfig with the clicked level's config, looked up by the button's name
        // parsed as an integer.
        sceneConfig = GetConfig.GetInst().scenesConfig.GetIDCfg(int.Parse(button.name));
        int a = sceneConfig.ID;

        if (a < 10)
        {
            sceneIDText.text = "0" + a;
        }
        else
        {
            sceneIDText.text = a.ToString();
        }

        // The scene name is shown only when the saved language equals UserInfo.CHINESE; otherwise
        // it is blanked.
        if (PlayerPrefs.GetString(UserInfo.LANGUAGE) == UserInfo.CHINESE)
        {
            sceneNameText.text = sceneConfig.name;
        }
        else
        {
            sceneNameText.text = string.Empty;
        }

        Debug.Log(button.name);
        Debug.Log(PlayerPrefs.GetInt(UserInfo.LEVEL + button.name));
        // Restores the previous selection's label to cyan before the clicked button takes the
        // black label and the highlight, which is placed behind it as first sibling of
        // scrollRectMove.
        if (lastButton != null)
        {
            lastButton.transform.GetChild(0).GetComponent<Text>().color = new Color(0, 1, 1);
        }
        lastButton = button.GetComponent<Button>();
        seletTrans.position = button.GetComponent<RectTransform>().position;
        seletTrans.SetParent(scrollRectMove);
        seletTrans.SetAsFirstSibling();
        button.transform.GetChild(0).GetComponent<Text>().color = Color.black;
        // Locked when state is 0, or state 1 with fewer total stars than needStar; this is the
        // same test Start uses to choose the fallback level.
        if (PlayerPrefs.GetInt(UserInfo.LEVEL + button.name) == 0 || (PlayerPrefs.GetInt(UserInfo.LEVEL + button.name) == 1 && PlayerPrefs.GetInt(UserInfo.ALLSTAR) < sceneConfig.needStar))
        {
            sceneText.color = lockColor;
            sceneIDText.color = lockColor;
            missionsObj.SetActive(false);
            lockObj.SetActive(true);
            needStarText.text = string.Format(GetLanguage.GetInst().SetLanguage(GetLanguage.LanguageTextEnum.needStar), sceneConfig.needStar);
        }
        else
        {
            sceneText.color = seletColor;
            sceneIDText.color = seletColor;
            missionsObj.SetActive(true);
            lockObj.SetActive(false);
            int kl = 0;
            for (int k = 0; k < 3; k++)
            {
                if (PlayerPrefs.GetInt(sceneConfig.ID + UserInfo.STAR + (k + 1)) == 1)
                {
                    starImages[k].sprite = activeStarSprite;
                    kl++;
                }
                else
                {
                    starImages[k].sprite = unActiveStarSprite;
                }
                diffcultInt = 0;
            }
            // kl runs cumulatively: 3 unlocks the second difficulty, whose stars overwrite the
            // three images and add to kl, and only 6 unlocks the third. E.g. 3 base stars plus 2
            // second-difficulty stars give kl = 5 and diffcultInt 1, with two images lit.
            if (kl == 3)
            {
                for (int k = 0; k < 3; k++)
                {
                    if (PlayerPrefs.GetInt((sceneConfig.ID + 10000) + UserInfo.STAR + (k + 1)) == 1)
                    {
                        starImages[k].sprite = activeStarSprite;
                        kl++;
                    }
                    else
                    {
                        starImages[k].sprite = unActiveStarSprite;
                    }

                }
                leftButton.gameObject.SetActive(true);
                diffcultInt = 1;
            }
            if (kl == 6)
            {
                for (int k = 0; k < 3; k++)
                {
                    if (PlayerPrefs.GetInt((sceneConfig.ID + 20000) + UserInfo.STAR + (k + 1)) == 1)
                    {
                        starImages[k].sprite = activeStarSprite;
                        kl++;
                    }
                    else
                    {
                        starImages[k].sprite = unActiveStarSprite;
                    }

                }
                leftButton.gameObject.SetActive(true);
                diffcultInt = 2;
            }
            // The panel opens on the highest unlocked difficulty, so only the left arrow can be
            // shown.
            curDiffcult = diffcultInt;
            mission1Text.GetComponent<LanguageText>().formatStrs[0] = sceneConfig.needScore.ToString();
            mission1Text.text = string.Format(mission1Text.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.needScore), sceneConfig.needScore);
            mission3Text.GetComponent<LanguageText>().formatStrs[0] = sceneConfig.needTime.ToString();
            mission3Text.text = string.Format(mission3Text.GetComponent<LanguageText>().SetLanguage(GetLanguage.LanguageTextEnum.needTime), sceneConfig.needTime);

        }
    }

    /// <summary>
    /// T.x is compared exactly: 0 sets page to -1 (previous), 1 sets page to 1 (next); any value in
    /// between leaves page as it was, so LevelUp uses the last edge reached.
    /// </summary>
    public void ScrollRectChange(Vector2 T)
    {
        //当为0时为上一页起始位置，当为1时为下一页起始位置
        if (T.x == 0)
        {
            page = -1;
        }
        else if (T.x == 1)
        {
            page = 1;
        }
    }

    public void LevelUp()
    {
        // Chapters run from 1 to 3; moving back from 1 or forward from 3 does nothing.
        if ((chapter == 1 && page == -1) || (chapter == 3 && page == 1))
        {
            return;
        }
        if (page == 1)
        {
            chapter++;
        }
        else if (page == -1)
        {
            chapter--;
        }

        // Each step shifts scrollRectMove by 1080 * page and levelParent and seletTrans the other
        // way; e.g. page 1 from chapter 1 gives chapter 2, scrollRectMove x + 1080, levelParent x
        // - 1080.
        scrollRectMove.anchoredPosition = new Vector2(scrollRectMove.anchoredPosition.x + 1080 * page, scrollRectMove.anchoredPosition.y);
        seletTrans.anchoredPosition -= new Vector2(1080 * page, 0);
        levelParent.anchoredPosition = new Vector2(levelParent.anchoredPosition.x - 1080 * page, levelParent.anchoredPosition.y);
        seleteChapterPoint.SetParent(chapterPointParent.GetChild(chapter - 1));
        seleteChapterPoint.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    public void PlayGame()
    {
        // LoadingManager receives difficulty and config before the life check, so they stay set
        // even when SpendLife refuses and nothing loads.
        LoadingManager.GetInst().diffcultInt = curDiffcult;
        LoadingManager.GetInst().sceneConfig = sceneConfig;
        if (!InitScriptName.InitScript.Instance.SpendLife(sceneConfig.life))
        {
            return;
        }
        LoadingManager.GetInst().ShowLoading(true);
        Application.LoadLevel("02");
        DataInst<GameManagerData>.Inst.IsFinityWar = false;
    }

    /// <summary>
    /// 点击左右箭头
    /// </summary>
    /// <param name="isRight"></param>
    public void ClickArrow(bool isRight)
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickLevel, 1f);

        // Going through curDiffcult updates the difficulty images; moving one way always
        // re-enables the arrow for the other way.
        if (isRight)
        {
            curDiffcult++;
            leftButton.gameObject.SetActive(true);
        }
        else
        {
            curDiffcult--;
            rightButton.gameObject.SetActive(true);
        }

        // Left hides at difficulty 0 and right hides on reaching diffcultInt, the highest
        // unlocked, so the arrows keep curDiffcult between 0 and diffcultInt.
        if (curDiffcult == 0)
        {
            leftButton.gameObject.SetActive(false);
        }
        else if (curDiffcult == diffcultInt)
        {
            rightButton.gameObject.SetActive(false);
        }

        for (int i = 0; i < 3; i++)
        {
            // Star keys offset the ID by 10000 per difficulty, e.g. level 12 at difficulty 2 reads
            // "20012" + STAR + "1" to "3".
            if (PlayerPrefs.GetInt((sceneConfig.ID + curDiffcult * 10000) + UserInfo.STAR + (i + 1)) == 1)
            {
                starImages[i].sprite = activeStarSprite;
            }
            else
            {
                starImages[i].sprite = unActiveStarSprite;
            }
        }
    }
}
