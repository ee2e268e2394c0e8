/*
 * Spawns one configured group of enemies for a round. SetEnemyBorn first adjusts the group shape
 * by enemy type, then picks an off-screen origin and facing from bornDirect. It then walks a grid
 * of bornLine rows by count enemies and passes each computed position to CreateEnemy. CreateEnemy
 * takes a pooled instance, copies this object's settings onto its Enemy or MissileEnemy component,
 * sets health by game mode and difficulty, initializes it and registers it with the hero.
 * enemyBornRound must be assigned before SetEnemyBorn runs, because every created enemy reports to
 * it.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 生成怪物
/// </summary>
[System.Serializable]
public class EnemyBorn
{
    /// <summary>
    /// While IsFinityWar is on, CreateEnemy passes this flag to the next non-fort enemy it creates
    /// and then clears it, so at most one enemy receives true.
    /// </summary>
    public bool IsFinityWarMedium = false;

    //出怪方向
    public enum BornDirect
    {
       
        LEFT,   //从左边出
        RIGHT,   //从右边出
        TOP     //从上面出
    }
    //出怪类型
    public enum BornType
    {
        Together, //一起出
        Delay //依次出
    }

    /// 敌人类型
    public enum EnemyType
    {
        ARMY,   //小兵
        MEDIUM,  //中型机
        BOSS,  //boss
        MISSILE,  //锁定
        FORT,  //炮台
    }
    //Boss类型
    public enum BossType
    {
        
        ONE,   //运动
        TWO,    //不动
    }
    public enum FlyDirType
    {
        NONE,   //不动
        RIGHT,  //直线向右飞
        LEFT,   //直线向左飞
        ACROSS,
        SEPARATE,
        FREE,   //自由飞行
        DOTWEEN,//DoTween运动
        WAYPATH//靠近怪物智能系统
    }

    
    [Header("是否反向")]
    public bool isTurn;

    [Header("名字")]
    public string bossName = "00";

    [Header("怪物类型")]
    [SerializeField]
    public EnemyType enemyType = new EnemyType();

    [Header("初始延迟")]
    public float initDelay;

    [Header("出怪位置")]
    public BornDirect bornDirect = BornDirect.RIGHT;

    [SerializeField]
    [Header("排")]
    public int bornLine = 1;

    [Header("每排出怪数")]
    [SerializeField]
    public int count = 5;

    [Header("前后间距")]
    public float verticalSpacing = 5f;

    [Header("左右间距")]
    public float horizontalSpacing = 3f;

    [Header("血量")]
    public int blood =100;

    [Space(10)]
    [Header("出怪类型")]
    public BornType bornType = new BornType();

    [Header("怪物预制体")]
    public GameObject enemyPrefab;

    [Header("开始旋转位置")]
    public float targetX = 5f;

    [Header("停止坐标")]
    public Vector2 targetStop = new Vector2(0, 0);
    [Header("开始旋转位置")]
    public float targetY = 11f;

    [Header("出怪位置偏移")]
    public float bornDis;

    [Header("回去时间")]
    public float backTime = 5;

    [Header("飞行方向")]
    public FlyDirType flyDirType = new FlyDirType();

    [Header("回去位置")]
    public float backPos = 25f;

    [Header("旋转速度")]
    public float rotSpeed = 50f;

    [Header("移动速度")]
    public float enemySpeed = 10f;

    /// <summary>
    /// Grid origin set by SetEnemyBorn from bornDirect; it lies 4 units beyond the screen bounds in
    /// UserInfo, so enemies start out of view.
    /// </summary>
    private Vector3 bornPos = new Vector3();

    [Header("子弹伤害")]
    public int bulletPower = 10;

    [Header("出怪延迟")]
    public float bornDelay = 0.0f;

    /// <summary>
    /// Handed to each enemy as isStartInit. It is a field, so for fly types other than ACROSS and
    /// SEPARATE it keeps whatever value an earlier call left.
    /// </summary>
    private bool isStartInit = false;

    public BossType bossType = BossType.TWO;

    [Header("是否回去")]
    public bool isBack = false;

    public string name = "00";

    /// <summary>
    /// Facing given to ARMY and FORT enemies; SetEnemyBorn replaces it according to the born
    /// direction.
    /// </summary>
    Quaternion rotation = new Quaternion(0f, 0f, 0f, 1f);
    [Header("旋转角度")]
    public float eulerAngles;

    [Header("是否发子弹")]
    public bool isShoot;
    [Header("发子弹延迟")]
    public float shootDelay;
    [Header("子弹预制体")]
    public GameObject bulletPrefab;
    [Header("路径预制体")]
    public GameObject wayPathPrefab;

    //是否出小怪
    [Header("是否出小怪")]
    public bool isEnemyBorn;
    //是否炮台
    [Header("是否炮台")]
    public bool isFort;

    public EnemyBornRound enemyBornRound;

    /// <summary>
    /// Creates the whole group in one call, after missileDelay restarts from initDelay. For
    /// non-missile enemies, bornDelay and initDelay are added to the spawn distance, so a larger
    /// delay makes an enemy start farther outside the screen.
    /// </summary>
    public void SetEnemyBorn()
    {
        //遥控小飞机的延迟 为统一敌机出场延迟
        missileDelay = initDelay;

        // BOSS is forced to a single enemy entering from the top with no offset. The chain below
        // also reaches BOSS through its != ARMY branch, which sets bornLine to 1.
        if (enemyType == EnemyType.BOSS)
        {
            bornDirect = BornDirect.TOP;
            bornDis = 0;
            count = 1;
        }
        // MISSILE keeps bornLine, so several rows still give one missile per row. FORT keeps its
        // configured grid, MEDIUM and BOSS are reduced to one enemy, and ARMY stays as configured.
        if (enemyType == EnemyType.MISSILE)
        {
            bornDirect = BornDirect.TOP;
            count = 1;

        }
        else if (enemyType == EnemyType.FORT)
        {
            Debug.Log("FORT");
        }
        else if (enemyType != EnemyType.ARMY)
        {
            bornLine = 1;
            count = 1;
        }


        // (0,0,-1,1) and (0,0,1,1) are quarter turns about z: -90° for RIGHT and +90° for LEFT.
        switch (bornDirect)
        {
            case BornDirect.TOP:
                bornPos = new Vector3(0f, UserInfo.screenY + 4f, 0f);
                rotation = new Quaternion(0f, 0f, 0f, 1f);
                break;
            case BornDirect.RIGHT:
                bornPos = new Vector3(UserInfo.screenX + 4f, 0f, 0f);
                rotation = new Quaternion(0f, 0f, -1f, 1f);
                break;
            case BornDirect.LEFT:
                bornPos = new Vector3(-UserInfo.screenX - 4f, 0f, 0f);
                rotation = new Quaternion(0f, 0f, 1f, 1f);
                break;
        }

        Vector3 bornP = Vector3.zero;


        // Together: row i sets the offset across the entry axis and index j the depth along it, so
        // every row has the same depth pattern.
        if (bornType == BornType.Together)
        {
            //如果按排出怪
            for (int i = 0; i < bornLine; i++)
            {
                for (int j = 0; j < count; j++)
                {
                    // The integer half of bornLine centres the rows around bornDis. With bornLine
                    // 3 and horizontalSpacing 3, rows 0, 1 and 2 get offsets -3, 0 and 3.
                    int bo_int = bornLine / 2;
                    // For ACROSS and SEPARATE, rows below bo_int get isStartInit false and the
                    // rest get true. With bornLine 4, rows 0 and 1 are false and rows 2 and 3 are
                    // true.
                    if (flyDirType == FlyDirType.ACROSS || flyDirType == FlyDirType.SEPARATE)
                    {
                        if (i < bo_int)
                        {
                            isStartInit = false;
                        }
                        else
                        {
                            isStartInit = true;
                        }
                    }
                    // An even row count has no middle row, so half a spacing is added. bornLine 2
                    // with spacing 3 gives offsets -1.5 and 1.5.
                    if (bornLine % 2 == 0)

                    {
                        //如果是偶数一行

                        if (bornDirect == BornDirect.TOP)
                        {
                            // For TOP entry the depth grows upward. verticalSpacing 5, j 2,
                            // bornDelay 0 and initDelay 1 put the enemy 11 units above the origin.
                            bornP = new Vector3(
                                horizontalSpacing * (i - bo_int) + horizontalSpacing / 2 + bornDis,
                                verticalSpacing * j + bornDelay + initDelay, 0) + bornPos;
                        }
                        else if (bornDirect == BornDirect.LEFT)
                        {
                            // LEFT negates the depth, so later enemies sit farther left, outside
                            // the screen.
                            bornP = new Vector3(verticalSpacing * -j - bornDelay - initDelay,
                        horizontalSpacing * (i - bo_int) + horizontalSpacing / 2 + bornDis,
                                0) + bornPos;
                        }
                        else if (bornDirect == BornDirect.RIGHT)
                        {
                            bornP = new Vector3(verticalSpacing * j + bornDelay + initDelay,
                                horizontalSpacing * (i - bo_int) + horizontalSpacing / 2 + bornDis,
                                0) + bornPos;
                        }
                    }
                    else
                    {

                        //如果是奇数一行

                        if (bornDirect == BornDirect.TOP)
                        {
                            bornP = new Vector3(horizontalSpacing * (i - bo_int) + bornDis,
                                  verticalSpacing * j + bornDelay + initDelay, 0) + bornPos;
                        }
                        else if (bornDirect == BornDirect.LEFT)
                        {
                            bornP = new Vector3(verticalSpacing * -j - bornDelay - initDelay,
                        horizontalSpacing * (i - bo_int) + bornDis,
                                0) + bornPos;
                        }
                        else if (bornDirect == BornDirect.RIGHT)
                        {
                            bornP = new Vector3(verticalSpacing * j + bornDelay + initDelay,
                                horizontalSpacing * (i - bo_int) + bornDis,
                                0) + bornPos;
                        }
                    }
                    // Called once per grid cell, so the group has bornLine × count enemies after
                    // the type adjustments above.
                    CreateEnemy(bornP, isStartInit);
                }
            }
        }
        else if (bornType == BornType.Delay)
        {
            //如果按出怪顺序出的话
            for (int i = 0; i < bornLine; i++)
            {
                // Delay also adds verticalSpacing × i to the depth, so each row starts one spacing
                // farther out than the one before. With spacing 5, row 1, enemy 2 sits 15 units
                // deep instead of 10.
                for (int j = 0; j < count; j++)
                {
                    int bo_int = bornLine / 2;
                    if (flyDirType == FlyDirType.ACROSS || flyDirType == FlyDirType.SEPARATE)
                    {
                        if (i < bo_int)
                        {
                            isStartInit = false;
                        }
                        else
                        {
                            isStartInit = true;
                        }
                    }
                    if (bornLine % 2 == 0)
                    {
                        //如果是偶数一行
                        if (bornDirect == BornDirect.TOP)
                        {
                            bornP = new Vector3(
                                   horizontalSpacing * (i - bo_int) + horizontalSpacing / 2 + bornDis,
                                   verticalSpacing * i + bornDelay + initDelay + verticalSpacing * j, 0) + bornPos;
                        }
                        else if (bornDirect == BornDirect.LEFT)
                        {
                            bornP = new Vector3(verticalSpacing * -i - verticalSpacing * j - bornDelay - initDelay,
                        horizontalSpacing * (i - bo_int) + horizontalSpacing / 2 + bornDis,
                                0) + bornPos;
                        }
                        else if (bornDirect == BornDirect.RIGHT)
                        {
                            bornP = new Vector3(verticalSpacing * i + verticalSpacing * j + bornDelay + initDelay,
                                horizontalSpacing * (i - bo_int) + horizontalSpacing / 2 + bornDis,
                                0) + bornPos;
                        }
                    }
                    else
                    {
                        //如果是奇数一行
                        if (bornDirect == BornDirect.TOP)
                        {
                            bornP = new Vector3(horizontalSpacing * (i - bo_int) + bornDis,
                                   verticalSpacing * i + bornDelay + initDelay + verticalSpacing * j, 0) + bornPos;
                        }
                        else if (bornDirect == BornDirect.LEFT)
                        {
                            bornP = new Vector3(verticalSpacing * -i - verticalSpacing * j - bornDelay - initDelay,
                        horizontalSpacing * (i - bo_int) + bornDis,
                                0) + bornPos;
                        }
                        else if (bornDirect == BornDirect.RIGHT)
                        {
                            bornP = new Vector3(verticalSpacing * i + verticalSpacing * j + bornDelay + initDelay,
                                horizontalSpacing * (i - bo_int) + bornDis,
                                0) + bornPos;
                        }
                    }

                    CreateEnemy(bornP, isStartInit);
                }
            }
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Launch delay for the next missile. SetEnemyBorn resets it to initDelay; in Delay mode each
    /// missile advances it by verticalSpacing, so with initDelay 1 and spacing 5 missiles wait 1, 6
    /// and 11.
    /// </summary>
    private float missileDelay = 0.0f;
    /// <summary>
    /// Missiles are set up through MissileEnemy; every other type goes through Enemy.
    /// </summary>
    private void CreateEnemy(Vector3 pos, bool isst)
    {

        // Missiles keep only pos.x and start at y 20, ignoring the computed depth; they are
        // staggered by their delay instead.
        if (enemyType == EnemyType.MISSILE)
        {
            // Each spawn adds one to the level round's enemy count when a level round is attached.
            // enemyBornRound itself is read without a check, so it must be set before any enemy is
            // created.
            if (enemyBornRound.enemyLevelRound != null)
            {
                enemyBornRound.enemyLevelRound.enemyCount += 1;
            }
            Transform enemy = UserInfo.myPoolManager.Spawn(Resources.Load<Transform>("Enemy/Missile"));
            enemy.position = new Vector3(pos.x, 20, 0);
            // In Together mode every missile gets the same delay.
            if (bornType == BornType.Together)
            {
                enemy.GetComponent<MissileEnemy>().delay = missileDelay;
                
            }
            else if (bornType == BornType.Delay)
            {
                enemy.GetComponent<MissileEnemy>().delay = missileDelay;
                missileDelay += verticalSpacing;
                
            }
            enemy.GetComponent<MissileEnemy>().MissileInit();
            enemy.GetComponent<MissileEnemy>().enemyBornRound = enemyBornRound;
        }
        else
        {

            if (enemyBornRound.enemyLevelRound != null)
            {
                enemyBornRound.enemyLevelRound.enemyCount += 1;
            }
            Transform enemy = UserInfo.myPoolManager.Spawn(enemyPrefab.transform);
            // Both branches set the scale, so a pooled instance never keeps a mirror from an
            // earlier use; x of -1 flips the enemy horizontally.
            if (isTurn)
            {

                enemy.localScale = new Vector3(-1f, 1f, 1f);
            }
            else
            {
                enemy.localScale = new Vector3(1f, 1f, 1f);
            }
            enemy.GetComponent<Enemy>().curEnemyType = enemyType;
            enemy.GetComponent<Enemy>().curBossType = bossType;
            enemy.position = pos;
            // Only ARMY and FORT take the direction-based facing. BOSS instead refreshes
            // isEnemyBorn from GameManager and receives bossName.
            if (enemyType == EnemyType.ARMY || enemyType == EnemyType.FORT)
            {
                enemy.rotation = rotation;
            }

            else if (enemyType == EnemyType.BOSS)
            {
                
                isEnemyBorn = GameInst<GameManager>.GetInst().isEnemyBorn;
                enemy.GetComponent<Enemy>().bossName = bossName;
            }

            enemy.GetComponent<Enemy>().bulletPower = bulletPower;
            // isIncamera starts false. EnemyCollider then neither removes the enemy nor lets it
            // take hits until it has entered the screen.
            enemy.GetComponent<Enemy>().isIncamera = false;
            enemy.GetComponent<Enemy>().enemyBornRound = enemyBornRound;
            enemy.GetComponent<Enemy>().bornDir = bornDirect;
            enemy.GetComponent<Enemy>().flyDirType = flyDirType;
            enemy.GetComponent<Enemy>().isStartInit = isst;
            enemy.GetComponent<Enemy>().targetX = targetX;
            enemy.GetComponent<Enemy>().targetY = targetY;
            enemy.GetComponent<Enemy>().isback = isBack;
            enemy.GetComponent<Enemy>().backTime = backTime;
            enemy.GetComponent<Enemy>().backPos = backPos;
            enemy.GetComponent<Enemy>().eulerAngles = eulerAngles;
            enemy.GetComponent<Enemy>().targetStop = targetStop;
            enemy.GetComponent<Enemy>().rotSpeed = rotSpeed;

            // Enemies marked isStone get 0.5 to 1.5 times enemySpeed (10 becomes 5 to 15). They
            // also get a random image scale, with x and y drawn separately, and a random spin.
            if (enemy.GetComponent<Enemy>().isStone)
            {
                enemy.GetComponent<Enemy>().enemySpeed = enemySpeed * Random.Range(0.5f, 1.5f);
                enemy.GetComponent<Enemy>().imageTrans.localScale = new Vector3(Random.Range(0.5f, 1.5f), Random.Range(0.5f, 1.5f), 1);
                enemy.GetComponent<Enemy>().imageTrans.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
            }
            else
            {

                enemy.GetComponent<Enemy>().enemySpeed = enemySpeed;
            }
            enemy.GetComponent<Enemy>().isShoot = isShoot;
            enemy.GetComponent<Enemy>().shootDelay = shootDelay;
            enemy.GetComponent<Enemy>().bulletPrefab = bulletPrefab;

         
            //战役
            if (DataInst<GameManagerData>.Inst.IsFinityWar)
            {
                // With a LoadingManager present, forts get 1000 × (DoubleMedium + 1) health, which
                // is 2000 at DoubleMedium 1, and bullet power 10 × (LevelDiffcute + 1). Without
                // one, only the configured blood is used.
                if (enemyType == EnemyType.FORT)
                {
                    if (LoadingManager.GetInst() != null)
                    {
                        enemy.GetComponent<Enemy>()._mMaxBlood =1000 * (DataInst<GameManagerData>.Inst.DoubleMedium + 1);
                        enemy.GetComponent<Enemy>().bulletPower = 10 * (DataInst<GameManagerData>.Inst.LevelDiffcute + 1);
                    }
                    else
                    {
                        enemy.GetComponent<Enemy>()._mMaxBlood = blood;
                    }
                }
                else
                {
                    // Other enemies add 7000 per DoubleMedium to blood (100 becomes 7100 at 1),
                    // and their power becomes bulletPower + 100 × DoubleMedium + 1 (10 becomes
                    // 111).
                    if (LoadingManager.GetInst() != null)
                    {
                        enemy.GetComponent<Enemy>()._mMaxBlood = blood + 7000 * DataInst<GameManagerData>.Inst.DoubleMedium;
                        enemy.GetComponent<Enemy>().bulletPower = bulletPower +( 100 * DataInst<GameManagerData>.Inst.DoubleMedium + 1);
                    }
                    else
                    {
                        enemy.GetComponent<Enemy>()._mMaxBlood = blood;
                    }
                    //当前怪物是否交换
                    enemy.GetComponent<Enemy>().IsFinityWarMedium = IsFinityWarMedium;
                    // Cleared after one use, so only the first such enemy created carries the
                    // flag.
                    IsFinityWarMedium = false;
                }

            }
            else
            {//普通
                if (enemyType == EnemyType.FORT)
                {
                    if (LoadingManager.GetInst() != null)
                    {
                        // Fort health grows by 400 per scene ID and is then multiplied by
                        // difficulty + 1, as other enemies' is. For example, ID 2 at diffcultInt 2
                        // gives (600 + 800) * 3 = 4200.
                        enemy.GetComponent<Enemy>()._mMaxBlood = (600 + LoadingManager.GetInst().sceneConfig.ID * 400)  //血量增强
                            * (LoadingManager.GetInst().diffcultInt + 1);     //缩放
                    }
                    else
                    {
                        enemy.GetComponent<Enemy>()._mMaxBlood = blood;
                    }
                }
                else
                {
                    // Normal mode multiplies blood by difficulty + 1: 100 at diffcultInt 2 gives
                    // 300.
                    if (LoadingManager.GetInst() != null)
                    {
                        enemy.GetComponent<Enemy>()._mMaxBlood = blood * (LoadingManager.GetInst().diffcultInt + 1);
                    }
                    else
                    {
                        enemy.GetComponent<Enemy>()._mMaxBlood = blood;
                    }
                }

            }
            // The path prefab is handed over only for WAYPATH movement.
            if (flyDirType == FlyDirType.WAYPATH)
            {
                enemy.GetComponent<Enemy>().wayPathPrefab = wayPathPrefab;
            }
            // Init runs after every setting above has been assigned. The enemy's imageTrans is
            // then added to the hero's enemys list.
            enemy.GetComponent<Enemy>().Init();
            GameInst<Hero>.GetInst().enemys.Add(enemy.GetComponent<Enemy>().imageTrans);
        }
    }

}
