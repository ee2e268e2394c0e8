/*
 * Runs one pooled enemy through its life: an entry phase moves it down, or toward targetStop for
 * MEDIUM enemies, until a threshold is crossed. Setting isRotation to true then starts the flight
 * phase, where ARMY and FORT enemies turn and fly by flyDirType, and bullets start after
 * shootDelay once isIncamera is set. All health changes go through the blood setter. A positive
 * value updates the bar or boss UI and picks a boss stage, whose bloodChangeCount setter swaps the
 * active muzzle parent. Zero or below records kill stats, spawns the blast, coins and pickups,
 * adds score and despawns through DestroyEnemy or BossDestroy. Init resets state for each reuse
 * from the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 敌机身上的脚本
/// </summary>
public class Enemy : MonoBehaviour
{
    /// <summary>
    /// When true and GameManagerData.IsFinityWar is set, DestroyEnemy raises IsCreateJingYin as
    /// this enemy is removed.
    /// </summary>
    public bool IsFinityWarMedium;
    /// <summary>
    /// boss名称
    /// </summary>
    public string bossName;

    /// <summary>
    /// One boss stage: a muzzle parent and the health fraction below which it takes over. For
    /// example, with stages bloodPesent 1, 0.6 and 0.3, health at 50% scans index 2 (0.5 &lt; 0.3
    /// fails), then index 1 (0.5 &lt; 0.6 holds), so stage 1 fires. The scan never tests index 0,
    /// so its bloodPesent has no effect.
    /// </summary>
    [System.Serializable]
    public class MuzzleParents
    {
        /// <summary>
        /// 挂枪口预制体父类
        /// </summary>
        public Transform muzzleParent;
        /// <summary>
        /// 切换阶段血量百分比
        /// </summary>
        public float bloodPesent = 1;
    }
    /// <summary>
    /// 枪口父类集合
    /// </summary>
    public List<MuzzleParents> muzzleParents;

    /// <summary>
    /// 图片
    /// </summary>
    public Transform imageTrans;
    /// <summary>
    /// 敌人类型
    /// </summary>
    public EnemyBorn.EnemyType curEnemyType = EnemyBorn.EnemyType.ARMY;
    /// <summary>
    /// 关卡类型
    /// </summary>
    [HideInInspector]
    public EnemyBorn.BossType curBossType = EnemyBorn.BossType.TWO;
    /// <summary>
    /// 是否从出场开始第一次出现时进行初始化
    /// </summary>
    [HideInInspector]
    public bool isStartInit = false;
    /// <summary>
    /// 生成方向
    /// </summary>
    [HideInInspector]
    public EnemyBorn.BornDirect bornDir;
    /// <summary>
    /// 飞行方式
    /// </summary>
    [HideInInspector]
    public EnemyBorn.FlyDirType flyDirType;
    /// <summary>
    /// DestroyEnemy lowers enemyLevelRound.enemyCount through this reference when both are set.
    /// </summary>
    [HideInInspector]
    public EnemyBornRound enemyBornRound;
    /// <summary>
    /// Update counts toward shootDelay only while this is true. Init clears it on every reuse.
    /// </summary>
    public bool isIncamera;
    /// <summary>
    /// MEDIUM only: once true, the flight phase waits backTime seconds and then drifts up until y
    /// reaches backPos.
    /// </summary>
    [HideInInspector]
    public bool isback;
    /// <summary>
    /// Scaled on x to the health fraction on every non-lethal change, e.g. blood 40 of maxBlood 100
    /// gives scale 0.4.
    /// </summary>
    public Transform bloodMask;
    public BossBlood bossBlood;
    /// <summary>
    /// 角度偏移速度
    /// </summary>
    [HideInInspector]
    public float rotSpeed = 10;
    /// <summary>
    /// 移动速度
    /// </summary>
    [HideInInspector]
    public float enemySpeed = 5;
    /// <summary>
    /// 最大血量
    /// </summary>
    public float maxBlood = 100;
    /// <summary>
    /// 原始最大血量值
    /// </summary>
    public float _mMaxBlood = 100;
    /// <summary>
    /// Every assignment runs side effects. A value at or below zero runs the whole death sequence,
    /// and each such assignment runs it again. A positive value only refreshes the health display
    /// and the boss stage.
    /// </summary>
    public float blood
    {
        get
        {
            return _mBlood;
        }

        set
        {
            _mBlood = value;

            // The death path always spawns blastPrefab. A boss reloads BossBlast first, and other
            // types load a default only when none is assigned.
            if (_mBlood <= 0)
            {
                if (curEnemyType == EnemyBorn.EnemyType.BOSS)
                {
                    // Lifetime boss-kill counter. It is stored in PlayerPrefs, so it persists
                    // between sessions.
                    PlayerPrefs.SetInt(UserInfo.HAVEBOSS, PlayerPrefs.GetInt(UserInfo.HAVEBOSS, 0) + 1);
                    // The daily counter grows only when UserInfo.IsOneDay accepts the stored date
                    // against today. Otherwise the stored date moves to today and the count
                    // restarts at 1. Before any date is stored, DateTime.MinValue is parsed.
                    if (UserInfo.IsOneDay(System.DateTime.Parse(PlayerPrefs.GetString(UserInfo.HAVEBOSSDATE, System.DateTime.MinValue.ToString())), System.DateTime.Today))
                    {
                        PlayerPrefs.SetInt(UserInfo.DAYHAVEBOSS, PlayerPrefs.GetInt(UserInfo.DAYHAVEBOSS, 0) + 1);
                    }
                    else
                    {
                        PlayerPrefs.SetString(UserInfo.HAVEBOSSDATE, System.DateTime.Today.ToString());
                        PlayerPrefs.SetInt(UserInfo.DAYHAVEBOSS, 1);
                    }
                    // This assignment replaces any blast prefab set in the inspector, so bosses
                    // always use BossBlast.
                    blastPrefab = Resources.Load<GameObject>("Effects/BossBlast");
                    // The boss UI bar is reset before BossDestroy despawns the object.
                    DataInst<UIManagerData>.Inst.InitBossBlood();
                    BossDestroy();
                }
                else
                {
                    // The loaded prefab stays in the field after pooling, so Resources.Load runs
                    // once per instance. ARMY gets blast04, and FORT and MEDIUM get blast06.
                    if (blastPrefab == null)
                    {
                        if (curEnemyType == EnemyBorn.EnemyType.ARMY)
                            blastPrefab = Resources.Load<GameObject>("Effects/blast04");
                        else blastPrefab = Resources.Load<GameObject>("Effects/blast06");
                    }
                    // The steps after this call still read imageTrans and this component's fields
                    // after the object is handed back to the pool.
                    DestroyEnemy();                  
                }
                Transform temp = UserInfo.myPoolManager.Spawn(blastPrefab);
                // One random channel gets a continuous value in 0–1. The other two get 0 or 1,
                // because the integer Random.Range excludes its maximum. For example, TrueIndex 1
                // could give (1, 0.37, 0).
                int TrueIndex = Random.Range(0, 3);
                List<float> rgbList = new List<float>();
                for (int i = 0; i < 3; i++)
                {
                    if (i == TrueIndex)
                    {
                        rgbList.Add(Random.Range(0f, 1f));
                    }
                    else rgbList.Add(Random.Range(0, 2));
                }
				// The tint and the animator trigger apply only if the effect has those components.
				if(temp.GetComponent<SpriteRenderer>() != null)
					temp.GetComponent<SpriteRenderer>().color = new Color(rgbList[0], rgbList[1], rgbList[2], 1);
                
                temp.position = imageTrans.position;

                SoundManager.GetInst().PlaySound(SoundManager.AudioClips.blast, 10f);

				if(temp.GetComponent<Animator>() != null)
					temp.GetComponent<Animator>().SetTrigger("Blast");

                // 地面机爆炸后，随机生成2-5个金币
                int randNum = Random.Range((int)createCoinCount.x, (int)createCoinCount.y);
                // The integer Random.Range excludes its upper bound, so the default
                // createCoinCount (2, 5) yields 2, 3 or 4 coins.
                for (int i = 0; i < randNum; i++)
                {
                    // Every coin spawns at the wreck's image position. CoinInit runs before the
                    // combo-based scale is applied.
                    Transform coin = UserInfo.myPoolManager.Spawn(GameInst<GameManager>.GetInst().coinPrefab);
                    coin.position = imageTrans.position;
                    coin.GetComponent<Coin>().CoinInit();
                    
                    // 根据当前连击次数来调整coin的大小(每一连击让coin变大10%)(当前连击次数大于0小于100)
                    coin.localScale = Vector3.one * (GameInst<GameUIManager>.GetInst().comboCount * 0.1f + 1);
                }

                // 地面机爆炸后，随机生成回血
                int randnum = Random.Range(0, 100);
                // The first draw in 0–99 stands for BOSS. ARMY and FORT redraw over the same
                // range, and MEDIUM over 0–49. A roll of 0 gives an upgrade box and 1 gives a life
                // box, so each has a 1% chance, or 2% for MEDIUM.
                if (curEnemyType == EnemyBorn.EnemyType.ARMY || curEnemyType == EnemyBorn.EnemyType.FORT)
                {
                    randnum = Random.Range(0, 100);
                }
                else if (curEnemyType == EnemyBorn.EnemyType.MEDIUM)
                {
                    randnum = Random.Range(0, 50);
                }
                if (randnum == 0)
                {
                    Transform upgradeBox = UserInfo.myPoolManager.Spawn(GameInst<GameManager>.GetInst().upGradePrefab);
                    upgradeBox.position = imageTrans.position;
                }
                else if (randnum == 1)
                {
                    Transform lifeBox = UserInfo.myPoolManager.Spawn(GameInst<GameManager>.GetInst().lifePrefab);
                    lifeBox.position = imageTrans.position;
                }

                // Score and the destroyed-plane counters are updated for every enemy type, bosses
                // included. They use the same daily-reset scheme as the boss counters.
                GameInst<GameUIManager>.GetInst().score += score;
                PlayerPrefs.SetInt(UserInfo.HAVEDESTROYPLAN, PlayerPrefs.GetInt(UserInfo.HAVEDESTROYPLAN, 0) + 1);
                if (UserInfo.IsOneDay(System.DateTime.Parse(PlayerPrefs.GetString(UserInfo.HAVEDESTROYPLANDATE, System.DateTime.MinValue.ToString())), System.DateTime.Today))
                {
                    PlayerPrefs.SetInt(UserInfo.DAYHAVEDESTROYPLAN, PlayerPrefs.GetInt(UserInfo.DAYHAVEDESTROYPLAN, 0) + 1);
                }
                else
                {
                    PlayerPrefs.SetString(UserInfo.HAVEDESTROYPLANDATE, System.DateTime.Today.ToString());
                    PlayerPrefs.SetInt(UserInfo.DAYHAVEDESTROYPLAN, 1);
                }
            }
            else                          
            {
                // ARMY, FORT and MEDIUM only rescale their bar. BOSS also drives the UI bar and
                // stage selection.
                switch (curEnemyType)
                {
                    case EnemyBorn.EnemyType.ARMY:
                        if (bloodMask != null)
                        {
                            bloodMask.localScale = new Vector3(_mBlood / maxBlood, 1, 1);
                        }
                        break;
                    case EnemyBorn.EnemyType.FORT:                                                      
                        if (bloodMask != null)
                        {
                            bloodMask.localScale = new Vector3(_mBlood / maxBlood, 1, 1);
                        }
                        break;
                    case EnemyBorn.EnemyType.MEDIUM:                        
                        if (bloodMask != null)
                        {
                            bloodMask.localScale = new Vector3(_mBlood / maxBlood, 1, 1);
                        }
                        break;                   
                    case EnemyBorn.EnemyType.BOSS:
                        switch (curBossType)
                        {
                            case EnemyBorn.BossType.ONE:
                                // A single bar covers the whole health range. The third argument
                                // is false.
                                DataInst<UIManagerData>.Inst.ShowBossBlood(_mBlood / maxBlood, bossName, false);
                                break;
                            case EnemyBorn.BossType.TWO:
                                // Health is split into two halves. For example, with maxBlood
                                // 1000, blood 800 shows (800−500)/500 = 0.6 with the flag true.
                                // Blood 300 shows 300/500 = 0.6 with the flag false.
                                if (_mBlood > maxBlood / 2)
                                {
                                    DataInst<UIManagerData>.Inst.ShowBossBlood((_mBlood - maxBlood / 2) / (maxBlood / 2), bossName, true);
                                }
                                else DataInst<UIManagerData>.Inst.ShowBossBlood(_mBlood / (maxBlood / 2), bossName, false);
                                break;
                        }                       
                        if (bloodMask != null)
                        {
                            bloodMask.localScale = new Vector3(_mBlood / maxBlood, 1, 1);
                        }
                        // Stage switching needs at least two entries. The scan picks the highest
                        // index whose bloodPesent exceeds the current fraction. If none matches,
                        // bloodChangeCount is left as it was.
                        if (muzzleParents.Count > 1)
                        {
                            for (int i = muzzleParents.Count - 1; i > 0; i--)
                            {
                                if (_mBlood / maxBlood < muzzleParents[i].bloodPesent)
                                {
                                    bloodChangeCount = i;
                                    break;
                                }
                            }
                        }
                        break;                                       
                }
            }
        }
    }
    private float _mBlood;
    public Vector2 createCoinCount = new Vector2(2, 5);

    /// <summary>
    /// 血量切换次数统计
    /// </summary>
    private int _mBloodChangeCount = 0;
    private int bloodChangeCount
    {
        get
        {
            return _mBloodChangeCount;
        }

        set
        {
            // The setter only acts when the stage changes. It activates the new stage, hides the
            // one that was active, and starts the new stage firing. It does nothing when the
            // new stage has no muzzle parent.
            if(_mBloodChangeCount != value)
            {
                // lastCount keeps the old index so that stage's parent can be hidden after the
                // index moves.
                int lastCount = _mBloodChangeCount;
                // The index is stored before the null check, so a stage without a muzzle parent
                // still counts as the current stage.
                _mBloodChangeCount = value;
                if(muzzleParents[_mBloodChangeCount].muzzleParent != null)
                {
                    muzzleParents[_mBloodChangeCount].muzzleParent.gameObject.SetActive(true);
                    muzzleParents[lastCount].muzzleParent.gameObject.SetActive(false);
                    muzzleParents[_mBloodChangeCount].muzzleParent.GetComponent<MuzzleParent>().isShoot();                  
                }
            }
        }
    }
    Transform heroTrans;
    GameUIManager gameUIManager;
    GameManager gameManager;

    /// <summary>
    /// _mMaxBlood captures the inspector maxBlood once, so Init scales from the same base on every
    /// reuse and the multiplier does not compound. The image is the second child when the first
    /// child is named "Blood", otherwise the first.
    /// </summary>
    private void Awake()
    {
        _mMaxBlood = maxBlood;
        if (transform.GetChild(0).name == "Blood")
        {
            imageTrans = transform.GetChild(1);
        }
        else imageTrans = transform.GetChild(0);
    }

    /// <summary>
    /// Caches the managers and, if a Hero exists, its transform. It removes the root
    /// SpriteRenderer, leaving visuals to the children. Only the stage 0 muzzle parent stays
    /// active.
    /// </summary>
    void Start()
    {
        gameManager = GameInst<GameManager>.GetInst();
        gameUIManager = GameInst<GameUIManager>.GetInst();
        if (GameInst<Hero>.GetInst() != null)
        {
            heroTrans = GameInst<Hero>.GetInst().transform;
        }
        Destroy(GetComponent<SpriteRenderer>());
        if (muzzleParents != null && muzzleParents.Count > 0)
        {
            muzzleParents[0].muzzleParent.gameObject.SetActive(true);
            for (int i = 1; i < muzzleParents.Count; i++)
            {
                if (muzzleParents[i].muzzleParent != null)
                {
                    muzzleParents[i].muzzleParent.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Used only by FREE flight, as the base heading when the flight phase begins.
    /// </summary>
    [HideInInspector]
    public float eulerAngles; bool _mIsRotation = false;
    /// <summary>
    /// False means the entry phase and true means the flight phase. The setter acts only on a
    /// change. Entering flight enables the animator, sets up the heading, tween or path for ARMY
    /// and FORT, and starts stage 0 firing for any type with muzzle parents.
    /// </summary>
    public bool isRotation
    {
        get
        {
            return _mIsRotation;
        }
        set
        {
            if (_mIsRotation == value)
                return;

            _mIsRotation = value;
            if (_mIsRotation)
            {
                if (imageTrans.GetComponent<Animator>() != null && imageTrans.GetComponent<Animator>().enabled == false)
                {
                    imageTrans.GetComponent<Animator>().enabled = true;
                }
                if (curEnemyType == EnemyBorn.EnemyType.ARMY || curEnemyType == EnemyBorn.EnemyType.FORT)
                {
                    switch (flyDirType)
                    {
                        case EnemyBorn.FlyDirType.LEFT:
                            break;
                        case EnemyBorn.FlyDirType.RIGHT:
                            break;
                        case EnemyBorn.FlyDirType.ACROSS:
                            break;
                        case EnemyBorn.FlyDirType.SEPARATE:
                            break;
                        case EnemyBorn.FlyDirType.FREE:          
                            // The heading comes from the spawn side. For example, eulerAngles 30
                            // gives z 120 from TOP, 150 from LEFT and 210 from RIGHT.
                            switch (bornDir)
                            {
                                case EnemyBorn.BornDirect.TOP:     
                                        transform.eulerAngles = new Vector3(0, 0, eulerAngles + 90);                                                         
                                    break;
                                case EnemyBorn.BornDirect.LEFT:
                                        transform.eulerAngles = new Vector3(0, 0, 180 - eulerAngles);                                                      
                                    break;
                                case EnemyBorn.BornDirect.RIGHT:
                                        transform.eulerAngles = new Vector3(0, 0, 180 + eulerAngles);                                                    
                                    break;
                            }
                            break;
                        case EnemyBorn.FlyDirType.DOTWEEN:
                            // Plays the DOTween tweens whose target is imageTrans.
                            imageTrans.DOPlay();
                            break;
                        // Spawns a path from the pool. For TOP spawns it is mirrored on x with
                        // scale −1.
                        case EnemyBorn.FlyDirType.WAYPATH:
                            Transform temp = UserInfo.myPoolManager.Spawn(wayPathPrefab);
                            if (bornDir == EnemyBorn.BornDirect.TOP)
                            {
                                temp.localScale = new Vector3(-1, 1, 1);
                            }
                            else temp.localScale = Vector3.one;

                            // The tracker is reset and given the path's circuit and target;
                            // EnemyCollider gets the same target and speed. The tracker is enabled
                            // only after it is set up.
                            imageTrans.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().Reset();
                            imageTrans.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().circuit = temp.GetComponent<WayManager>().circuit;
                            imageTrans.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().target = imageTrans.GetComponent<EnemyCollider>().m_Target = temp.GetComponent<WayManager>().target;
                            imageTrans.GetComponent<EnemyCollider>().pathSpeed = enemySpeed;
                            imageTrans.GetComponent<EnemyCollider>().isMove = true;
                            imageTrans.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().enabled = true;
                            break;
                    }
                }
                if (muzzleParents.Count > 0)
                    muzzleParents[0].muzzleParent.GetComponent<MuzzleParent>().isShoot();
            }
        }
    }

    /// <summary>
    /// 到目标最长时间
    /// </summary>
    [HideInInspector]
    public float backTime = 5f;
    /// <summary>
    /// 中型机的回退y轴距离
    /// </summary>
    [HideInInspector]
    public float backPos = 5f;

    /// <summary>
    /// MEDIUM entry destination. Arriving within 0.1 units switches to the flight phase.
    /// </summary>
    [HideInInspector]
    public Vector2 targetStop = Vector2.zero;

    // Update is called once per frame
    void Update()
    {
        // While paused, no movement, phase change or shoot timer runs.
        if (GameInst<GameManager>.Inst != null && GameInst<GameManager>.Inst.curGameMode == GameMode.PAUSE) { 
            return;
        }

        if (!isRotation)
        {
            if (curEnemyType == EnemyBorn.EnemyType.MEDIUM)
            {
                // MoveTowards advances enemySpeed units per second and stops exactly on the target
                // without overshooting.
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetStop.x, targetStop.y, 0), Time.deltaTime * enemySpeed * 1);

                if (Vector3.Distance(transform.position, new Vector3(targetStop.x, targetStop.y, 0)) <= 0.1f)
                {                    
                    isRotation = true;
                }
            }
            else
            {
                // The threshold is checked before this frame's move. TOP stops at y ≤ targetY,
                // LEFT at x ≥ targetX and RIGHT at x ≤ targetX. Init makes every non-ARMY type,
                // bosses included, use TOP.
                switch (bornDir)
                {
                    case EnemyBorn.BornDirect.TOP:
                        if (transform.position.y <= targetY)
                        {
                            isRotation = true;
                        }
                        break;
                    case EnemyBorn.BornDirect.LEFT:
                        if (transform.position.x >= targetX)
                        {
                            isRotation = true;
                        }
                        break;
                    case EnemyBorn.BornDirect.RIGHT:
                        if (transform.position.x <= targetX)
                        {
                            isRotation = true;
                        }
                        break;
                }
                // The warning tip and sound fire once, the first frame a boss is at or below y 50.
                if (curEnemyType == EnemyBorn.EnemyType.BOSS &&  isBossTip == false)
                {
                    if (transform.position.y <= 50f)
                    {
                        DataInst<UIManagerData>.Inst.ShowBossTip(gameObject, bossName);
                        isBossTip = true;                      
                        if(SoundManager.GetInst() != null)
                        {
                            SoundManager.GetInst().PlaySound(SoundManager.AudioClips.warning, 1f);
                        }

                    }
                }
                // Translate works in local space, so the enemy moves along its own down axis.
                transform.Translate(Vector3.down * Time.deltaTime * enemySpeed);
            }
        }
        else if (isRotation)
        {
            // rotSpeed is in degrees per second. ACROSS and SEPARATE turn in opposite directions,
            // and isStartInit flips both. WAYPATH skips translation because the tracker moves the
            // image.
            if (curEnemyType == EnemyBorn.EnemyType.ARMY || curEnemyType == EnemyBorn.EnemyType.FORT)
            {
                switch (flyDirType)
                {
                    case EnemyBorn.FlyDirType.LEFT:
                        transform.Rotate(Vector3.forward * Time.deltaTime * rotSpeed);
                        break;
                    case EnemyBorn.FlyDirType.RIGHT:
                        transform.Rotate(Vector3.back * Time.deltaTime * rotSpeed);
                        break;
                    case EnemyBorn.FlyDirType.ACROSS:
                        if (isStartInit)
                        {
                            transform.Rotate(Vector3.back * Time.deltaTime * rotSpeed);
                        }
                        else { transform.Rotate(Vector3.forward * Time.deltaTime * rotSpeed); }

                        break;
                    case EnemyBorn.FlyDirType.SEPARATE:
                        if (isStartInit)
                        {
                            transform.Rotate(Vector3.forward * Time.deltaTime * rotSpeed);
                        }
                        else { transform.Rotate(Vector3.back * Time.deltaTime * rotSpeed); }

                        break;
                    case EnemyBorn.FlyDirType.FREE:
                        break;
                    case EnemyBorn.FlyDirType.DOTWEEN:
                        break;
                    case EnemyBorn.FlyDirType.WAYPATH:
                        break;
                }
                if (flyDirType != EnemyBorn.FlyDirType.WAYPATH)
                {
                    transform.Translate(Vector3.down * Time.deltaTime * enemySpeed);
                }
                
            }
            else if (curEnemyType == EnemyBorn.EnemyType.MEDIUM)
            {
                // MEDIUM enemies count toward shootDelay only in the flight phase. The shared
                // block below handles only ARMY and FORT, which can start in either phase.
                if (isIncamera)
                {
                    if (isShoot)
                    {
                        startShootTimes += Time.deltaTime;
                        if (startShootTimes >= shootDelay)
                        {
                            // isStartShoot keeps EnemyFire.isShoot from being set again on later
                            // frames.
                            if (!isStartShoot)
                            {
                                bulletObj.GetComponent<EnemyFire>().isShoot = true;
                            }
                            isStartShoot = true;
                        }
                    }
                }
                if (isback)
                {
                    times += Time.deltaTime;
                    // times keeps growing after backTime. The upward drift stops once y reaches
                    // backPos.
                    if (times >= backTime)
                    {
                        if (transform.position.y < backPos)
                        {
                            transform.Translate(Vector3.up * Time.deltaTime * enemySpeed * 0.5f);
                        }
                    }
                }

            }
        }

        // ARMY and FORT count the shot delay here in both phases, while on camera and configured
        // to shoot.
        if (isIncamera)
        {
            if (isShoot)
            {
                if (curEnemyType == EnemyBorn.EnemyType.ARMY || curEnemyType == EnemyBorn.EnemyType.FORT)
                {
                    startShootTimes += Time.deltaTime;
                    if (startShootTimes >= shootDelay)
                    {
                        if (!isStartShoot)
                        {
                            bulletObj.GetComponent<EnemyFire>().isShoot = true;
                        }
                        isStartShoot = true;
                    }
                }
            }
        }
    }

    bool isBossTip;

    /// <summary>
    /// When true, Init spawns a fresh bulletObj from bulletPrefab. When false, Init returns any
    /// existing one to the pool.
    /// </summary>
    [HeaderAttribute("是否发子弹")]
    public bool isShoot = false;
    [HeaderAttribute("发子弹延迟")]
    public float shootDelay = 0;
    [HeaderAttribute("子弹预制体")]
    public GameObject bulletPrefab;
    /// <summary>
    /// Pooled firing object, parented under the first child. Update turns its EnemyFire on after
    /// shootDelay.
    /// </summary>
    public GameObject bulletObj;
    /// <summary>
    /// 伤害值
    /// </summary>
    public int    bulletPower = 10;
    /// <summary>
    /// 移动位置
    /// </summary>
    private Vector3 pos = Vector3.zero;
    /// <summary>
    /// 目标点X
    /// </summary>
    [HideInInspector]
    public float targetX = 5f;
    /// <summary>
    /// 目标点Y
    /// </summary>
    [HideInInspector]
    public float targetY = 11f;
    public bool isEnemyBorn = false;
    /// <summary>
    /// 路径预制体
    /// </summary>
    [HeaderAttribute("路径预制体")]
    public GameObject wayPathPrefab;
    /// <summary>
    /// Reset by Init, together with startShootTimes and, for backing MEDIUM enemies, times.
    /// </summary>
    private bool isStartShoot = false;
    float times = 0;
    float startShootTimes = 0;
    public int score = 10;  // 摧毁后获得的游戏分数
    [HeaderAttribute("是否炮台")]
    public bool isFort;
    [HeaderAttribute("是否陨石")]
    public bool isStone;
   

    #region MyRegion

    /// <summary>
    /// 飞机死后创建的预制体
    /// </summary>
    private GameObject bossTip;
    public GameObject blastPrefab;
    #endregion

    //摧毁地面机 
    public void DestroyEnemy()
    {
        // Does nothing without a GameManager or when the object is already inactive, so a repeated
        // call does not despawn twice.
        if (GameInst<GameManager>.GetInst() == null) { return; }
        if (gameObject.active)
        {
            // The round's count drops unless the game is in BOSS mode, this enemy is not a boss
            // and GameManager.isEnemyBorn is false. FORT enemies never lower it.
            if (!(GameInst<GameManager>.GetInst().curGameMode == GameMode.BOSS && (curEnemyType != EnemyBorn.EnemyType.BOSS && !GameInst<GameManager>.GetInst().isEnemyBorn)))
            {
                if (curEnemyType != EnemyBorn.EnemyType.FORT && enemyBornRound != null && enemyBornRound.enemyLevelRound != null)
                {
                    enemyBornRound.enemyLevelRound.enemyCount--;
                }
            }
          
            // The image transform is removed from the hero's enemy list before the root returns to
            // the pool.
            GameInst<Hero>.GetInst().enemys.Remove(imageTrans);
            UserInfo.myPoolManager.Despawn(transform);
            if (DataInst<GameManagerData>.Inst.IsFinityWar)
            {
                if (IsFinityWarMedium)
                {                 
                   DataInst<GameManagerData>.Inst.IsCreateJingYin = true;
                }
            }
        }     
    }

    /// <summary>
    /// Turns off the colliders and the animator and stops every stage's muzzle parent, then
    /// despawns through DestroyEnemy.
    /// </summary>
    private void BossDestroy()
    {
        if(imageTrans.GetComponent<PolygonCollider2D>() != null)
        {
            imageTrans.GetComponent<PolygonCollider2D>().enabled = false;
        }
        if(imageTrans.GetComponent<BoxCollider>() != null)
        {
            imageTrans.GetComponent<BoxCollider>().enabled = false;
        }
        if (imageTrans.GetComponent<Animator>() != null)
        {
            imageTrans.GetComponent<Animator>().enabled = false;
        }
        if (muzzleParents.Count > 0)
        {
            for (int i = 0; i < muzzleParents.Count; i++)
            {
                muzzleParents[i].muzzleParent.GetComponent<MuzzleParent>().isNotShoot();
            }
        }        
        DestroyEnemy();
    }

    public void Shoot()
    {
    }

    /// <summary>
    /// Resets the pooled enemy for reuse. isRotation goes false before blood is set.
    /// _mBloodChangeCount is reset directly, bypassing its setter so no muzzle swap runs.
    /// </summary>
    public void Init()
    {
        // Only ARMY keeps its spawn side. Every other type enters from the top.
        if (curEnemyType != EnemyBorn.EnemyType.ARMY) { bornDir = EnemyBorn.BornDirect.TOP; };
        if (curEnemyType == EnemyBorn.EnemyType.BOSS)
        {
            if (GameInst<GameManager>.GetInst() != null)
            {
                GameInst<GameManager>.GetInst().SetGameMode(GameMode.BOSS);
            }
        }
        if (curEnemyType == EnemyBorn.EnemyType.MEDIUM)
        {
            if (isback)
            {
                times = 0f;
            }
        }
        isRotation = false;
        // A boss starts again from stage 0, so each stage's threshold switches it on again.
        _mBloodChangeCount = 0;
        if(LoadingManager.GetInst() != null)
            maxBlood = (float)(_mMaxBlood * LoadingManager.GetInst().sceneConfig.addBlood);
        // Runs the setter's display branch, so a boss shows a full bar. A maxBlood of zero would
        // send this line through the death path.
        blood = maxBlood;
        isIncamera = false;
        startShootTimes = 0f;
        isStartShoot = false;
        // Any active bullet object is returned to the pool and a fresh one is spawned. SetParent
        // with false keeps the prefab's local transform.
        if (isShoot)
        {
            if (bulletObj != null)
            {
                if (bulletObj.active)
                {
                    UserInfo.myPoolManager.Despawn(bulletObj.transform);
                }
                bulletObj = UserInfo.myPoolManager.Spawn(bulletPrefab.transform).gameObject;
                bulletObj.transform.SetParent(transform.GetChild(0), false);
                bulletObj.GetComponent<EnemyFire>().isShoot = false;
            }
            else
            {
                bulletObj = UserInfo.myPoolManager.Spawn(bulletPrefab.transform).gameObject;
                bulletObj.transform.SetParent(transform.GetChild(0), false);
                bulletObj.GetComponent<EnemyFire>().isShoot = false;
            }          
            // Each bullet entry takes this enemy's power, and the shot timer restarts.
            for (int i = 0; i < bulletObj.GetComponent<EnemyFire>().bulletInfos.Count; i++)
            {
                bulletObj.GetComponent<EnemyFire>().bulletInfos[i].bulletPower = bulletPower;
            }
            bulletObj.GetComponent<EnemyFire>().shootTime = 0;
            // The group-follow mode depends only on the first bullet entry.
            if (bulletObj.GetComponent<EnemyFire>().bulletInfos[0].bulletType == Bullet.bulletType.FOLLOWGROUP)
            {
                bulletObj.GetComponent<EnemyFire>().isFollowGroup = true;
            }
        }else
        {
            if (bulletObj != null)
            {                                    
                UserInfo.myPoolManager.Despawn(bulletObj.transform);
                bulletObj = null;
            }
        }

        if (imageTrans.GetComponent<EnemyCollider>() != null)
        {
            imageTrans.GetComponent<EnemyCollider>().isMove = false;
			if (imageTrans.GetComponent<EnemyCollider>().attecteParent != null)
			{
                // The count is taken first. Index 0 is used each pass because detaching a child
                // shifts the next one into index 0.
                int count = imageTrans.GetComponent<EnemyCollider>().attecteParent.GetChildCount();
                for (int i = 0; i < count; i++)
                {
                    UserInfo.myPoolManager.Despawn(imageTrans.GetComponent<EnemyCollider>().attecteParent.GetChild(0));
                    imageTrans.GetComponent<EnemyCollider>().attecteParent.GetChild(0).SetParent(null);
                }
            }
		}
        // The image is snapped back onto the root, because path movement and tweens shift it
        // during flight.
        imageTrans.localPosition = Vector3.zero;
        imageTrans.localEulerAngles = Vector3.zero;
        // The tracker stays off until the isRotation setter configures and enables it again.
        if (flyDirType == EnemyBorn.FlyDirType.WAYPATH)
        {
            UnityStandardAssets.Utility.WaypointProgressTracker temp = imageTrans.GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>();
            if (temp != null)
            {
                temp.enabled = false;
            }
        }

        
        if (imageTrans.GetComponent<Animator>() != null)
        {
            imageTrans.GetComponent<Animator>().enabled = false;
        }
        // Stage 0 is re-shown and every stage's MuzzleParent is re-initialised. Later stages are
        // not hidden here.
        if (muzzleParents != null && muzzleParents.Count > 0)
        {
            muzzleParents[0].muzzleParent.gameObject.SetActive(true);
            for (int i = 0; i < muzzleParents.Count; i++)
            {               
                muzzleParents[i].muzzleParent.GetComponent<MuzzleParent>().Init();
            }
        }
    }

    IEnumerator BossMove()
    {
        yield return new WaitForSeconds(2);
    }
}
