/*
 * Drives the in-game HUD. Property setters push the score, coin, combo and missile values straight
 * into their Text and Image elements, and Update advances the play timer and the missile cooldown.
 * The missile count is kept in PlayerPrefs, so it carries over between runs. Each launch starts a
 * ten-second cooldown that Update counts down before re-enabling the button. Combo energy fills a
 * bar whose capacity is ten times the multiplier, and each full bar raises the multiplier, up to
 * X5.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;



public class GameUIManager : GameInst<GameUIManager>
{
    public int continueMatchIndex = 0;

    GameManager gameManager;

    int _mScore = 0;
    int _mCoinCount = 0;
    public int _mComboCount = 0;

    public int _mComboEnerge = 0;
    int _mMissillCount = 0;

    public GameObject downUpObj;
    public Image downUpImage;//升级
    bool isSkill = true;
    float maxSkillTime = 10;
    float skillTimes = 10;//技能计时
    int missileCount { 
        get
        { 
            // Every read reloads the stored value from PlayerPrefs; the field only caches the last
            // read or write.
            return _mMissillCount = PlayerPrefs.GetInt(UserInfo.MISSILLECOUNT);
        }
        set
        { 
            _mMissillCount = value;
            PlayerPrefs.SetInt(UserInfo.MISSILLECOUNT, value);//保存导弹数量
            skillCountText.text = _mMissillCount.ToString();//当前导弹数量
            // With no missiles left, the mask stays fully over the skill button.
            if (_mMissillCount <= 0)
            {
                skillMaskImage.fillAmount = 1;
            }
        }
    }
    
    public int score { 
        get
        { 
            return _mScore;
        }
        set
        { 
            _mScore = value;
            scoreText.text = _mScore.ToString();
        } 
    }
    public int coinCount { 
        get
        { 
            return _mCoinCount;
        }
        set
        { 
            _mCoinCount = value;
            coinText.text = _mCoinCount.ToString();
        } 
    }
    public int comboCount { 
        get
        { 
            return _mComboCount;
        }
        set
        { 
            // Assigning the current value returns early, so the Combo animation fires only when
            // the multiplier actually changes.
            if (_mComboCount == value)
                return;
            _mComboCount = value;
            comboText.GetComponent<Animator>().SetTrigger("Combo");
            comboText.text = "X" + _mComboCount.ToString();
        } 
    }
    public int comboEnerge { 
        get
        { 
            return _mComboEnerge;
        }
        set
        { 
            _mComboEnerge = value;
            // At X1, an energy of 0 hides the combo panel; it reappears when the energy reaches 2.
            if (_mComboEnerge == 0 && comboCount == 1)
            {
                comboObj.SetActive(false);
            }
            else
            {
                if (_mComboEnerge == 2 && (!comboObj.active))
                {
                    comboObj.SetActive(true);
                }
            }
            // A full bar resets energy to 0 and raises the multiplier, capped at 5. For example,
            // at X2 the twentieth point gives energy 0, X3, and a bar showing 0/30. At X5 a full
            // bar of 50 still resets to 0, but the fill is not recomputed.
            if (_mComboEnerge == comboCount * 10)
            {
                // Reset without re-entering the setter, which at X1 would hide the panel just as
                // the multiplier rises.
                _mComboEnerge = 0;
                comboEnergeImage.fillAmount = 0;
                if (comboCount < 5)
                    comboCount++;
            }
            if(comboCount < 5)
                comboEnergeImage.fillAmount = (float)_mComboEnerge / (comboCount * 10);
        } 
    }

    public GameObject comboObj;//连击计数
    public List<Sprite> numberSprites;//連擊圖片
    public Text scoreText;//积分
    public Text coinText;//金币数量
    public Text comboText;//连击
    public Text skillCountText;//导弹数量

    public Image comboEnergeImage;//连击

    public Button skillButton;//技能
    public Image skillMaskImage;

    public Sprite missionCNSprite;
    public Sprite touchCNSprite;
    public Image missionImage;
    public Image touchImage;
    public float times = 0;
    public Text timeText;//计时
    // Use this for initialization
    void Start()
    {
        score = 0;
        comboCount = 1;
        coinCount = 0;
        gameManager = GameInst<GameManager>.GetInst();
        if (LoadingManager.GetInst() != null)
            LoadingManager.GetInst().ShowLoading(false);
        skillTimes = maxSkillTime;
        skillMaskImage.fillAmount = 0;
        string language = PlayerPrefs.GetString(UserInfo.LANGUAGE);
        if (language == UserInfo.CHINESE)
        {
            missionImage.sprite = missionCNSprite;
            touchImage.sprite = touchCNSprite;
        }
        // Self-assignment runs the setter with the stored count, which refreshes the label and the
        // mask.
        missileCount = missileCount;
    }

    // Update is called once per frame
    void Update()
    {
        if (gameManager.curGameMode == GameMode.PLAYING
            || gameManager.curGameMode == GameMode.BOSS)
        {
            times += Time.deltaTime;
            // The "f2" format shows two decimals; for example, 7.5 seconds is shown as "7.50".
            timeText.text = times.ToString("f2");
        }
        if (!isSkill)
        {
            // The mask fill falls from 1 to 0 over maxSkillTime (10 s). At 0 the timer is reset
            // and the button is enabled again.
            skillTimes -= Time.deltaTime;
            skillMaskImage.fillAmount = skillTimes / maxSkillTime;
            if (skillTimes <= 0)
            {
                skillTimes = maxSkillTime;
                isSkill = true;
                skillButton.enabled = true;
            }
        }

    }

    /// <summary>
    /// Fires only with at least one missile and no cooldown running. Passing false launches without
    /// spending a missile.
    /// </summary>
    public void ClickSkill(bool isSpendSkill = true)
    {
        if (missileCount > 0 && isSkill)
        {
            GameObject skill = Instantiate(Resources.Load("Skill/Skill")) as GameObject;
            skill.GetComponent<Skill>().SetSkill();
            isSkill = false;
            skillButton.enabled = false;
            if (isSpendSkill)
                missileCount--;
        }
    }
    /// <summary>
    /// Launches regardless of missile count or cooldown and spends nothing, but it still starts the
    /// cooldown.
    /// </summary>
    public void ClickRelifeSkill()
    {
        GameObject skill = Instantiate(Resources.Load("Skill/Skill")) as GameObject;
        skill.GetComponent<Skill>().SetSkill();
        isSkill = false;
        skillButton.enabled = false;
    }

    public void ClickPause()
    {
        GameObject pauseUI = Instantiate(Resources.Load<GameObject>("UI/Pause"));
        // The pause UI is parented to this HUD with its local layout kept, and then the shared
        // game data is paused.
        pauseUI.transform.SetParent(this.transform, false);
        DataInst<GameManagerData>.Inst.GamePause();
    }
}
