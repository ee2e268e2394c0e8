/*
 * Runs one battle scene. On start it registers effect pools, picks either the endless run or a
 * level's scene config, and plays a random background track. Each frame it waits in READY for a
 * first tap, then switches to PLAYING and, in levels, spawns the first enemy wave and army.
 * SetRound walks the level's enemy list once and moves the game to SCUSSECE after the last entry,
 * while SetLoopRound cycles the army list. SetGameMode is the shared state switch: on SCUSSECE it
 * writes level progress and daily counters to PlayerPrefs and shows the completion UI five seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Obberel;

#region 游戏模式
/// <summary>
/// Flow order is READY, then PLAYING (or BOSS), then SCUSSECE on level clear; SUMMARY opens the
/// summary screen.
/// </summary>
public enum GameMode
{
    READY,
    PLAYING,
    BOSS,
    SCUSSECE,
    SUMMARY,
    PAUSE,
}
#endregion

public class GameManager : GameInst<GameManager>
{
    public GameObject groundObj;
    public bool isEnemyBorn = false;
    public Transform coinPrefab;
    public Transform upGradePrefab;
    public Transform lifePrefab;
    /// <summary>
    /// Seconds of play in this run. Levels count only PLAYING, while endless mode counts both
    /// PLAYING and BOSS.
    /// </summary>
    public float playTimes = 0;
    public Animator startAnimator;
    public GameMode curGameMode = GameMode.READY;
    public SceneConfig sceneConfig = null;//场景配置、怪物生成器
    public List<string> enemyBorns;//怪物生成列表
    public List<string> armyBorns;//军队生成列表
    /// <summary>
    /// Index of the next enemyBorns entry that SetRound spawns; it equals the list size once every
    /// entry has been spawned.
    /// </summary>
    int round;//怪物生成计数
    /// <summary>
    /// Index of the next armyBorns entry; SetLoopRound wraps it back to 0.
    /// </summary>
    int loopRound;//军队生成计数
    float setLoopRountTimes;
    /// <summary>
    /// Read from LoadingManager's scene config on SCUSSECE; without a LoadingManager it keeps its
    /// default of 0.
    /// </summary>
    int levelID;//当前层
    /// <summary>
    /// Set to true by SetGameMode on entering BOSS and never cleared in this class.
    /// </summary>
    public bool isBoss = false;

    void Start()
    {
        // Registers two effect prefabs with ten pooled instances each before any combat starts.
        DataInst<GameManagerData>.Inst.AddGameObjectPool("blast_0", "Effects/blast_0", 10);
        DataInst<GameManagerData>.Inst.AddGameObjectPool("Spark", "Effects/Spark", 10);
        if (DataInst<GameManagerData>.Inst.IsFinityWar)//无限挑战
        {
            // Endless runs reset their duration to 0 and load no scene config, so Start leaves
            // enemyBorns and armyBorns unassigned.
            DataInst<GameManagerData>.Inst.FinityDuringTime = 0;
            AppLogger.onSubStart("ENDLESS");
        }
        else
        {
            if (LoadingManager.GetInst() == null)
            {
                // Without a LoadingManager instance the scene falls back to the config with scene
                // ID 1.
                sceneConfig = GetConfig.GetInst().scenesConfig.GetIDCfg(1);
            }
            else
            {
                sceneConfig = LoadingManager.GetInst().sceneConfig;
            }
            // The lists are the config's own List objects; SetRound and SetLoopRound only read
            // from them.
            enemyBorns = sceneConfig.enemyBornPrefab;
            armyBorns = sceneConfig.armyBornPrefab;
            AppLogger.onSubStart(sceneConfig.ID.ToString());
        }
        // Random.Range with int arguments excludes the upper bound, so one of tracks 1 to 13 is
        // chosen.
        var clip = Resources.Load<AudioClip>("Sound/BGM/" + Random.Range(1, 14));
        SoundManager.GetInst().PlayGroundMusic(clip);
    }

    void Update()
    {
        if (DataInst<GameManagerData>.Inst.IsFinityWar)
        {
            // In endless mode a tap starts play from READY, as in a level.
            if (curGameMode == GameMode.READY && Input.GetMouseButtonDown(0))
            {
                // The tap is ignored until an animator is assigned. The mode is written directly,
                // which skips SetGameMode; its PLAYING case does nothing anyway.
                if (startAnimator != null)
                {
                    startAnimator.SetTrigger("GameStart");
                    GetInst().curGameMode = GameMode.PLAYING;
                }
            }
            // Endless mode counts the time of this run spent in PLAYING or BOSS.
            if (GetInst().curGameMode == GameMode.PLAYING
                || GetInst().curGameMode == GameMode.BOSS)
            {
                playTimes += Time.deltaTime;
                DataInst<GameManagerData>.Inst.FinityWarUpdate();
            }
        }
        else
        {
            // In levels the clock stops during BOSS, unlike in endless mode.
            if (curGameMode == GameMode.PLAYING)
                playTimes += Time.deltaTime;

            if (curGameMode == GameMode.READY)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // The mode must be PLAYING before SetLoopRound is called, because that method
                    // returns early in any other mode.
                    SetGameMode(GameMode.PLAYING);
                    // Waves and the army start only when the scene was entered through
                    // LoadingManager.
                    if (LoadingManager.GetInst() != null)
                    {
                        SetRound();
                        SetLoopRound();
                        if (startAnimator != null)
                        {
                            startAnimator.SetTrigger("GameStart");
                            Destroy(startAnimator.transform.GetChild(3).gameObject);
                        }
                        
                    }
                }
            }
        }
    }

    public IEnumerator DelayToInvokeDo(System.Action action, float delaySeconds)
    {
        // WaitForSeconds uses scaled time, so a zero timeScale holds the action back as well.
        yield return new WaitForSeconds(delaySeconds);
        action();
    }
    public void DelayAction(System.Action _action, float _time)
    {
        // The coroutine runs on this component, so it stops if this object is disabled or
        // destroyed before the delay ends.
        StartCoroutine(GameInst<GameManager>.Inst.DelayToInvokeDo(() => { _action(); }, _time));
    }
    //生成怪物
    public void SetRound()
    {
        // With 3 entries, calls 1 to 3 spawn entries 0 to 2 and call 4 switches to SCUSSECE. In
        // endless mode the method only logs and falls through.
        if (round == enemyBorns.Count)
        {
            if (!DataInst<GameManagerData>.Inst.IsFinityWar)
            {
                SetGameMode(GameMode.SCUSSECE);
                return;
            }
            else
                Debug.Log("FinityWar No SCUSSECE");
        }
        GameObject enemyRound;
        if (enemyBorns.Count > 0)
        {
            // Prefabs are loaded by name from Resources/EnemyBorn. Setting isLoop to false
            // separates these waves from the army spawners, which get true.
            enemyRound = Instantiate(Resources.Load("EnemyBorn/" + enemyBorns[round])) as GameObject;
            enemyRound.GetComponent<EnemyLevelRound>().isLoop = false;
            round++;
        }
    }
    //生成军队
    public void SetLoopRound()
    {
        if (curGameMode != GameMode.PLAYING)
            return;
        // Wraps to the start, so with 3 army entries successive calls spawn 0, 1, 2, 0, 1 and so
        // on. An empty list spawns nothing.
        if (loopRound >= armyBorns.Count)
            loopRound = 0;
        GameObject enemyRound;
        if (armyBorns.Count > 0)
        {
            enemyRound = Instantiate(Resources.Load("EnemyBorn/" + armyBorns[loopRound])) as GameObject;
            enemyRound.GetComponent<EnemyLevelRound>().isLoop = true;
            loopRound++;
        }
    }

    public void SetGameMode(GameMode gm)
    {
        // A request for the current mode returns early, so SCUSSECE's saves and coroutine run once
        // each time that mode is entered.
        if (curGameMode == gm)
            return;
        curGameMode = gm;
        switch (gm)
        {
            case GameMode.READY:
                break;
            case GameMode.PLAYING:
                break;
            case GameMode.BOSS:
                isBoss = true;
                break;
            case GameMode.SCUSSECE:
                // The hero stops being attackable at once, while the completion UI appears after
                // five seconds.
                StartCoroutine(CreateComplete());
                HeroCollider.GetInst().isAttackable = false;
                if (LoadingManager.GetInst() != null)
                    levelID = LoadingManager.GetInst().sceneConfig.ID;
                // Progress is written only while levelID is below 24; this level's entry becomes
                // 2.
                if (levelID < 24)
                    PlayerPrefs.SetInt(UserInfo.LEVEL + levelID, 2);
                // The next level's entry moves from 0 to 1 only if it is still 0, so an entry
                // already at 2 is never lowered.
                if (levelID < 24)
                    if (PlayerPrefs.GetInt(UserInfo.LEVEL + (levelID + 1)) == 0)
                        PlayerPrefs.SetInt(UserInfo.LEVEL + (levelID + 1), 1);//解锁下一关
                #region 游戏统计
                PlayerPrefs.SetInt(UserInfo.HAVELEVEL, (levelID));//记录通过关卡
                // When the stored date is missing, it is parsed from the text of
                // DateTime.MinValue. On a new day the stored date is replaced with today. Both
                // branches record this levelID as the day's cleared level.
                if (UserInfo.IsOneDay(System.DateTime.Parse(PlayerPrefs.GetString(UserInfo.HAVELEVELDATE, System.DateTime.MinValue.ToString())), System.DateTime.Today))//相同一天
                {
                    PlayerPrefs.SetInt(UserInfo.DAYHAVELEVEL, (levelID));//记录当日通过关卡
                }
                else
                {
                    PlayerPrefs.SetString(UserInfo.HAVELEVELDATE, System.DateTime.Today.ToString());
                    PlayerPrefs.SetInt(UserInfo.DAYHAVELEVEL, (levelID));
                }
                // The total match count grows by one on every clear. The daily count adds one on
                // the same day and restarts at 1 on a new day.
                PlayerPrefs.SetInt(UserInfo.HAVEMATCH, PlayerPrefs.GetInt(UserInfo.HAVEMATCH, 0) + 1);//记录进入场景次数
                if (UserInfo.IsOneDay(System.DateTime.Parse(PlayerPrefs.GetString(UserInfo.HAVEMATCHDATE, System.DateTime.MinValue.ToString())), System.DateTime.Today))//相同一天
                {
                    PlayerPrefs.SetInt(UserInfo.DAYHAVEMATCH, PlayerPrefs.GetInt(UserInfo.DAYHAVEMATCH, 0) + 1);//记录当日进入场景次数
                }
                else
                {
                    PlayerPrefs.SetString(UserInfo.HAVEMATCHDATE, System.DateTime.Today.ToString());
                    PlayerPrefs.SetInt(UserInfo.DAYHAVEMATCH, (1));
                }
                #endregion
                break;
            case GameMode.SUMMARY:
                // The summary screen is parented under GameUIManager with its local layout kept,
                // and the hero's collider is turned back on.
                GameObject summaryUI = Instantiate(Resources.Load("UI/Summary")) as GameObject;
                summaryUI.transform.SetParent(GameUIManager.GetInst().transform,false);
                Hero.Inst.SetColliderActive(true);
                break;
        }
    }
    IEnumerator CreateComplete()
    {
        yield return new WaitForSeconds(5);
        GameObject ComplateUI = Instantiate(Resources.Load("UI/Complete")) as GameObject;
        ComplateUI.transform.SetParent(GameUIManager.GetInst().transform, false);
    }
}
