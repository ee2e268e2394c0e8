/*
 * Holds endless-mode state and spawn logic, plus pause and resume helpers. FinityWarUpdate uses
 * Time.deltaTime and Time.frameCount, so it expects one call per frame. It stalls while a boss is
 * alive; otherwise it counts down to the next boss and runs separate frame cadences for regular
 * waves, special groups and elite mediums. Regular waves go FinityEnumyCreateor →
 * DiffCulltListManager → ControllerRandomExtract → CreateEnumy. AddGameObjectPool makes a pool the
 * first time each name is used. Elapsed time sets LevelDiffcute, which scales enemy speed and
 * blood.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 游戏管理器数据
/// 存放数据
/// </summary>
public class GameManagerData : DataInst<GameManagerData>
{
    #region 私有变量
    bool isFinityWar;
    Transform CurBoss;
    int bossNum = 0;
    /// <summary>
    /// Frame gap between regular waves. It starts at 120 and is kept at 30 or more.
    /// </summary>
    int frameLv = 120;
    /// <summary>
    /// Seconds spent in endless mode outside boss fights; LevelDiffcute is this divided by 60.
    /// </summary>
    float finityDuringTime = 1;
    public float bossCutDownTime = 55;
    /// <summary>
    /// Only FinityWarInit sets this to true, so each run spawns one elite medium until it is reset.
    /// </summary>
    public bool IsCreateJingYin = true;
    int mediumIndex = 10;
    int enumySecond = 20;
    public int DoubleMedium = 0;
    int maxEnumyCount = 15;
    public int curEnumyCount = 10;
    int cllltlayer = 1;
    int BossShowCutDown = 10;
    public GameMode lastGameState;
    /// <summary>
    /// 难度扩张列表
    /// </summary>
    private Dictionary<int, Vector3> DiffCulltList = new Dictionary<int, Vector3>();

    #endregion
    #region 民有变量
    int levelDiffcute = 0;
    int diffecuteEnumy = 0;
    int curBossIndex = 0;
    /// <summary>
    /// Index i here is chosen by FinityEnumyCreateor as the length minus FrameLv/30.
    /// </summary>
    string[] EnumyNames = new string[] { "a1_01", "a2_01", "a3_01" , "a4_01" };
    public string[] EliteNames2=new string[] { "g1_01", "g2_01", "g2_02", "g2_03", "g2_04", "g2_05", "g2_06", "g3_01", "g3_02", "g3_03", "g3_04", "g4_01", "g4_02", "g4_03", "g4_04" };
    public string[] EliteNames = new string[] { "a1_02", "a2_02", "a3_02" };
    public string[] BossNames = new string[] { "Boss01", "Boss02", "Boss03" , "Boss04", "Boss05", "Boss06", "Boss_a", "Boss_b", "Boss_c" , "Boss_d", "Boss_e", "Boss_f" };
    public string[] PaoTaiNames = new string[] { "Paotai_01", "Paotai_02", "Paotai_03", "Paotai_04" };
    public List<string> EnemyGroupList = new List<string>();
    public List<string> EnemyGroupBossList = new List<string>();
    private List<string> NomalBossList = new List<string>();
    private List<string> EnumyList = new List<string>();
    public Dictionary<int, int> EnumyRandomList = new Dictionary<int, int>();
    System.Random RandomEnumy = new System.Random();
    #endregion

    #region 属性
    public bool IsFinityWar
    {
        get { return isFinityWar; }
        set { isFinityWar = value; }
    }
    #region 无尽模式
    public int FrameLv
    {
        get
        {
            return frameLv;
        }

        set
        {
            frameLv = value;
        }
    }
    public float FinityDuringTime
    {
        get
        {
            return finityDuringTime;
        }

        set
        {
            finityDuringTime = value;
        }
    }

    public int LevelDiffcute
    {
        get
        {
            // The cast truncates, so 125 s gives level 2 and 59 s gives level 0.
            return (FinityDuringTime / 60).ToInt();
        }
    }
    #endregion

    #endregion
    #region 公共方法
    #region 无尽模式

    /// <summary>
    /// 无尽模式初始化
    /// </summary>
    public void FinityWarInit()
    {
        // Resets the counters and loads the ordered list of Medium_ groups used for elites.
        IsFinityWar = true;
        bossNum = 0;
        NomalBossList = DataInst<ThreeToOneManager>.Inst.GetEnemyGroup("/Resources/EnemyBorn/", "Medium_");
        FrameLv = 120;
        DoubleMedium = 0;
        FinityDuringTime = 1;
        bossCutDownTime = 55;
        IsCreateJingYin = true;
    }

    /// <summary>
    /// 无尽模式
    /// </summary>
    public void FinityWarUpdate()
    {
        // While the current boss is alive, everything below is skipped, including the boss timer
        // and elapsed time.
        if (CurBoss != null && CurBoss.gameObject.activeSelf)
            return;
        bossCutDownTime -= Time.deltaTime;
        //boss 时间判断
        if (bossCutDownTime <= 0)
        {


            // The int overload excludes the upper bound, so any of the boss names can be picked.
            int i = UnityEngine.Random.Range(0, DataInst<GameManagerData>.Inst.BossNames.Length);
            DataInst<GameManagerData>.Inst.curEnumyCount = 1;
            // Type 3 sets the boss's blood and stores CurBoss, which is what makes the early
            // return above hold until that boss is inactive.
            DataInst<GameManagerData>.Inst.CreateEnumy(i, DataInst<GameManagerData>.Inst.BossNames, new Vector2(0f, 18f), 3,10);
            bossCutDownTime = 55;
        }

        // FrameLv starts at 120 and drops by one every 250 frames, so it hits the floor of 30
        // after 90 drops, or 22,500 frames.
        if (Time.frameCount % 250 == 0)
        {
            DataInst<GameManagerData>.Inst.FrameLv -= 1;
            Debug.Log("frame is {0}".TTOFormat(DataInst<GameManagerData>.Inst.FrameLv));
        }
        if (DataInst<GameManagerData>.Inst.FrameLv < 30)
        {
            DataInst<GameManagerData>.Inst.FrameLv = 30;
        }
        // The wave size rises with level from 6. FinityEnumyCreateor caps it at 15.
        if (Time.frameCount % DataInst<GameManagerData>.Inst.FrameLv == 0)
        {


            DataInst<GameManagerData>.Inst.curEnumyCount = LevelDiffcute+6;
            DataInst<GameManagerData>.Inst.FinityEnumyCreateor();
        }
        if (Time.frameCount % 200 == 0)
        {
            // The group list is loaded lazily and loaded again once it is found empty.
            if (EnemyGroupList.Count <= 0)
                EnemyGroupList = DataInst<ThreeToOneManager>.Inst.GetEnemyGroup("/Resources/EnemyBorn/");
            int enemy_groups = EnemyGroupList.Count;
            // The index window moves up with level. With 100 groups at level 2, max is 15 and min
            // is 6, so indices 6 to 14 can be picked.
            int enemy_max_choose = (LevelDiffcute + 1) * 5;
            int enemy_min_choose = LevelDiffcute * 3;
          
            if (enemy_max_choose >= enemy_groups)
            {
                enemy_max_choose = enemy_groups;
            }

            if (enemy_min_choose >= enemy_groups - 20)
            {
                enemy_min_choose = enemy_groups - 20;
            }
       
            int i = UnityEngine.Random.Range(enemy_min_choose, enemy_max_choose);
            var medium = EnemyGroupList[i];
            // Keeps the text after the last '/'; for example, "EnemyBorn/x/Grp_1" gives "Grp_1".
            string meidumName = medium.Substring(medium.LastIndexOf('/') + 1, medium.Length - medium.LastIndexOf('/') - 1);
            Debug.Log("特色怪相关：{0}：{1}".TTOFormat(medium, meidumName));
            // Groups named as bosses or mediums, or with no subfolder, are skipped on this tick;
            // the elite and the elapsed time below still go on.
            bool isSkip = false;
            if ("EnemyBorn/" + meidumName == medium)
            {
                isSkip = true;
            }
            if (meidumName.Contains("Boss_"))
            {
                isSkip = true;
            }
            if (meidumName.Contains("Medium_"))
            {
                isSkip = true;
            }
            if (!isSkip)
            {
                // These groups get pools limited to one instance, and IsFinityWarMedium is false
                // for them, unlike the elite branch below.
                DataInst<GameManagerData>.Inst.AddGameObjectPool(meidumName, medium,1);
                Transform trans = UserInfo.myPoolManager.Spawn(meidumName);
                trans.GetComponent<EnemyLevelRound>().IsFinityWarMedium = false;
                trans.GetComponent<EnemyLevelRound>().SetStart();
            }
        }

        // Every 600 frames, if allowed, spawns the first remaining Medium_ group as an elite and
        // removes it. When the list runs out, DoubleMedium goes up and the list is loaded again.
        if (Time.frameCount % 600 == 0 && IsCreateJingYin)
        {
            var enemy = NomalBossList[0];
            string meidumName = enemy;
            string meidumName2 = enemy.Substring(meidumName.LastIndexOf('/') + 1, meidumName.Length - meidumName.LastIndexOf('/') - 1);
            DataInst<GameManagerData>.Inst.AddGameObjectPool(meidumName2, meidumName,1);
            Transform trans = UserInfo.myPoolManager.Spawn(meidumName2);
            trans.GetComponent<EnemyLevelRound>().IsFinityWarMedium = true;
            trans.GetComponent<EnemyLevelRound>().SetStart();
            IsCreateJingYin = false;
            NomalBossList.Remove(enemy);
            if (NomalBossList.Count <= 0)
            {
                DoubleMedium++;
                NomalBossList = DataInst<ThreeToOneManager>.Inst.GetEnemyGroup("/Resources/EnemyBorn/", "Medium_");
            }

        }

        // Elapsed time only grows on frames without a live boss.
        FinityDuringTime += Time.deltaTime;

    }


    /// <summary>
    /// 难度控制器随机抽取
    /// </summary>
    /// <returns></returns>
    public List<Vector2> ControllerRandomExtract(List<Vector3> _diff, int _max)
    {
        // Each entry (x = enemy index, y = layer weight, z = copies) adds z candidates whose score
        // is y times a random 0–99. For example, (2, 2, 3) adds three candidates (2, 2·r). Scores
        // of 0 are dropped and the lowest scores win, so the result can hold fewer than _max items
        // or repeat an index.
        List<Vector2> weigthList = new List<Vector2>();
        for (int i = 0; i < _diff.Count; i++)
        {
            int j = 0;
            while (j < _diff[i].z)
            {
                //权重计算
                weigthList.Add(new Vector3(_diff[i].x, _diff[i].y * RandomEnumy.Next(100)));
                j++;
            }
        }

        //根据权重来做层序进行排序
        return weigthList.Where(s => s.y > 0).OrderBy(s => s.y).Take(_max).ToList();

    }
    /// <summary>
    /// 难度扩张列表记录
    /// </summary>
    /// <param name="_list"></param>
    /// <param name="_index"></param>
    /// <param name="_count"></param>
    /// <param name="_layer">层序</param>
    private void DiffCulltListManager(ref Dictionary<int, Vector3> _list, int _index, int _count, int _layer)
    {
        // For a new index, keys 0 to Count-1 are first reset to layer 1 and one copy, so the
        // newest index keeps its layer and count. A known index is just overwritten.
        if (!_list.ContainsKey(_index))
        {
            for (int key = 0; key < _list.Count; key++)
            {
                if (_list.ContainsKey(key))
                {
                    _list[key] = new Vector3(_list[key].x, 1, 1);
                }
            }
            _list.Add(_index, new Vector3(_index, _layer, _count));
        }
        else
        {
            _list[_index] = new Vector3(_index, _layer, _count);

        }

        // Each picked index becomes one regular enemy (type 0, pool limit 30). Its x is even in
        // -8..6 and its y is a multiple of 3 in 18..33, because Range excludes the max.
        List<Vector2> result = DataInst<GameManagerData>.Inst.ControllerRandomExtract(_list.Values.ToList(), _count);
        for (int i = 0; i < result.Count; i++)
        {
            int x = RandModToNum(2, -8, 8);
            int y = RandModToNum(3, 18, 36);
            CreateEnumy(result[i].x.ToInt(), EnumyNames, new Vector2(x, y), 0, 30);
        }
    }

    /// <summary>
    /// 随机数对某个值的余数小于另外一个值
    /// </summary>
    /// <param name="_Mod"></param>
    /// <param name="_min"></param>
    /// <param name="_max"></param>
    /// <returns></returns>
    private int RandModToNum(int _Mod, int _min, int _max)
    {
        // Draws again, recursively, until the value divides by _Mod; in C#, -8 % 2 is 0, so
        // negative values can pass.
        int xx = UnityEngine.Random.Range(_min, _max);
        if ((xx % _Mod != 0))
        {
            xx = RandModToNum(_Mod, _min, _max);
        }
        return xx;
    }


    /// <summary>
    /// 创建敌人
    /// </summary>
    /// <param name="_index"></param>
    /// <param name="_arry"></param>
    /// <param name="_pos"></param>
    /// <param name="_type"></param>
    /// <param name="_limitCount"></param>
    public void CreateEnumy(int _index, string[] _arry, Vector2 _pos, int _type = 0, int _limitCount = 10)
    {
        // Only an index too high wraps to 0. Failures are logged with the index and array size and
        // are not rethrown.
        int indx = _index;
        if (indx >= _arry.Length)
        {
            indx = 0;
        }
        
            try
            {
                string name = _arry[indx];
                //加入对象池
                AddGameObjectPool(name, "Enemy/{0}".TTOFormat(name), _limitCount);
                Transform trans = UserInfo.myPoolManager.Spawn(name);
                Enemy _enmey = trans.GetComponent<Enemy>();
                if (_enmey != null)
                {
                    if (_type == 0)
                    {
                        // Integer division means speed goes up by 1 only every 10 levels; blood
                        // grows by 10 a level.
                        _enmey.enemySpeed = 13 + LevelDiffcute / 10;
                        _enmey.blood = 1 + 10 * LevelDiffcute;
                    }
                    else if (_type == 2)
                    {
                        _enmey.enemySpeed = 5;
                        _enmey.blood = 500 + 100 * LevelDiffcute;
                    }
                    else if (_type == 1)
                    {
                        _enmey.enemySpeed = 10 + LevelDiffcute / 10;
                        _enmey.blood = 1000 + 100 * LevelDiffcute;
                    }
                    else if (_type == 3)
                    {
                        // Boss blood grows with each boss spawned: the third boss (bossNum 2) gets
                        // 3000 + 10000 = 13000.
                        _enmey.maxBlood = _enmey._mMaxBlood = _enmey.blood = 3000 + 5000 * bossNum;
                        bossNum++;
                        CurBoss = trans;
                        trans.DOMove(new Vector3(0, 10f, 0), 3f);
                    }
                    else
                    {
                        _enmey.enemySpeed = 12 + LevelDiffcute / 10;
                    }
                }
                // Position is set whether or not the object has an Enemy component.
                trans.position = _pos;
            }
            catch (Exception e)
            {
                Debug.LogError("index:{0} count:{1} error:{2}".TTOFormat(indx, _arry.Count(), e));
            }
        
    }

    /// <summary>
    /// 无限难度控制器
    /// 可以是差分方程或者二次函数加个最大敌人控制器。
    /// </summary>
    /// <returns></returns>
    public void FinityEnumyCreateor()
    {
        // With four names, FrameLv 120 gives index 0, 119 gives 1, and 30 gives 3, so faster waves
        // also pick later enemy types.
        diffecuteEnumy = EnumyNames.Length - (FrameLv / 30);
        if (curEnumyCount > maxEnumyCount)
        {
            curEnumyCount = maxEnumyCount;
        }
        else if (curEnumyCount <= 0)
        {
            curEnumyCount = 1;
        }
        DiffCulltListManager(ref DiffCulltList, diffecuteEnumy, curEnumyCount, 2);

    }
    /// <summary>
    /// 对象池增加
    /// </summary>
    /// <param name="_name"></param>
    /// <param name="_path"></param>
    public void AddGameObjectPool(string _name, string _path, int _limitAmount = 10)
    {
        // A pool is built only on the first call for a name, so that call's limit stays for the
        // name. Paths with no {0} placeholder are not changed by TTOFormat.
        if (!UserInfo.myPoolManager.prefabPools.ContainsKey(_name))
        {
            GameObject moveObj = Resources.Load(_path.TTOFormat(_name)) as GameObject;

            PathologicalGames.PrefabPool enemyPool = new PathologicalGames.PrefabPool(moveObj.transform);
            enemyPool.preloadAmount = 5;
            enemyPool.cullDespawned = true;
            enemyPool.cullAbove = 10;
            enemyPool.cullDelay = 1;
            enemyPool.limitInstances = true;
            enemyPool.limitAmount = _limitAmount;
            enemyPool.limitFIFO = true; // 超过大小时，是否删除最早的对象

            UserInfo.myPoolManager.CreatePrefabPool(enemyPool);
        }
    }





    public void GamePause()
    {
        // The mode is saved before pausing, for GOManager.EndGo to resume it; a pause during a pause
        // (a death in the 3-2-1 countdown) keeps the mode saved first.
        if (GameInst<GameManager>.Inst.curGameMode != GameMode.PAUSE)
            lastGameState = GameInst<GameManager>.Inst.curGameMode;
        GameInst<GameManager>.Inst.curGameMode = GameMode.PAUSE;
        // Turns off hero touch input and the hero, and deactivates the pool manager object,
        // stopping pooled objects.
        GameInst<Hero>.GetInst().GetComponent<LeanTouchManager>().enabled = GameInst<Hero>.GetInst().enabled = false;
        UserInfo.myPoolManager.gameObject.SetActive(false);
        GameInst<QuadBackManager>.GetInst().QuadAni.enabled = false;
    }
    /// <summary>
    /// Starts the 3-2-1 countdown and turns the hero, background animation and pool back on. Touch
    /// input and the game mode are not restored here.
    /// </summary>
    public void ReBackGame()
    {
        SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1);

        DataInst<UIManagerData>.Inst.Show3To1();
        GameInst<QuadBackManager>.GetInst().QuadAni.enabled = GameInst<Hero>.GetInst().enabled = true;
                    UserInfo.myPoolManager.gameObject.SetActive(true);
          
    }
    public void SetGameMode(GameMode _mode)
    {
        GameInst<GameManager>.Inst.curGameMode = _mode;
    }

    public void SetLeanTouchManagerEnable(bool _enable)
    {
        GameInst<Hero>.GetInst().GetComponent<LeanTouchManager>().enabled = _enable;
    }
    #endregion


    #endregion

}
