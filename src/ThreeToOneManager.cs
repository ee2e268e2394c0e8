/*
 * Reads enemy names from prefab files on disk and enemy group paths from a '#'-separated Resources
 * text asset, then filters or orders those paths. It also sets up prefab pools in a SpawnPool,
 * tests renderer bounds against the main camera's view, and draws weighted random picks. Both
 * GetEnemyGroup overloads go through GetEnemyGroupList, so each call reloads the asset.
 * RandomItemList must be filled before ControllerRandomExtract runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using PathologicalGames;


/// <summary>
/// 三消管理者
/// </summary>
public class ThreeToOneManager: DataInst<ThreeToOneManager>
{
    /// <summary>
    /// One shared generator for all draws, so repeated extractions keep advancing the same
    /// sequence.
    /// </summary>
    System.Random RandomEnumy = new System.Random();
    /// <summary>
    /// 随机随机孵化类文件
    /// </summary>
   public List<RandomItem> RandomItemList = new List<RandomItem>();

  public class RandomItem {

        public int index;
        public float coefficient;
        public int layer;
        public int count;
        public float sort;
    }
  /// <summary>
  /// Exclusive upper bound for each draw's multiplier, so draws scale a coefficient by 0 to 99.
  /// </summary>
  public int RandLv = 100;

  public string[] ListToEnum(string _path)
    {
        string assetspath = Application.dataPath + _path;
        // Keeps the text after the last '/' and drops the extension, so ".../Prefabs/Orc.prefab"
        // becomes "Orc"; _path is appended to dataPath as is, so it needs its own leading
        // separator.
        var EnemyNameList = Directory.GetFiles(assetspath, "*.prefab").Select(s => s.Substring(s.LastIndexOf('/') + 1, s.Length - s.LastIndexOf('/') - 1)).Select(b => b.Substring(0, b.LastIndexOf('.'))).ToArray();
        return EnemyNameList;
    }

    public List<string> GetEnemyGroup(string _path)
    {
        string assetspath = Application.dataPath + _path;
        List<string> EnemyFileNameList = GetEnemyGroupList();
        List<string> SpecialPets = new List<string>();
        string Op = string.Empty;

        EnemyFileNameList.ForEach(s => {
        
                // An entry is kept if it contains any of the three markers anywhere in its path.
                if (s.Contains("Army_") || s.Contains("yunshi") || s.Contains("Daodan_"))
                {
                    SpecialPets.Add(s);
                }

            });

        Debug.Log(TTOFormatHelper.TTOFormat("特色怪数量：{0}", SpecialPets.Count));

        return SpecialPets;
       
    }

    public List<string> GetEnemyGroupList()
    {
        TextAsset TextAssetRead = Resources.Load<TextAsset>("EnemyGroup"); //读取要加载的文件
        // A trailing '#' leaves an empty last entry, and empty text gives one empty entry.
        string[] AllFiles = TextAssetRead.text.Split('#');
       return new List<string>(AllFiles);
    }

    public List<string> GetEnemyGroup(string _path, string _op)
    {
        string assetspath = Application.dataPath + _path;
        List<string> EnemyFileNameList = GetEnemyGroupList();
        List<string> EnemyList = new List<string>();

        Debug.Log(TTOFormatHelper.TTOFormat("精英怪数量：{0}", EnemyList.Count));
        // The level number is read from between "EnemyBorn/Level_" and the last '/':
        // "EnemyBorn/Level_12/Army_3" sorts as 12. An entry that does not match this shape makes
        // int.Parse throw.
        var OrderList = EnemyFileNameList.Where(s => s.Contains(_op)).OrderBy(s => int.Parse(s.Replace("EnemyBorn/Level_", string.Empty).Substring(0, s.Replace("EnemyBorn/Level_", string.Empty).LastIndexOf('/')))).ToList();

        return OrderList;

    }

  public  void DeSpawnFromPool(GameObject _go,SpawnPool _pool)
    {

        // Only the first Renderer found under the object is tested, and only a log line results.
        if (DataInst<ThreeToOneManager>.Inst.IsVisible(_go.GetComponentInChildren<Renderer>().bounds,Camera.main))
        {
            Debug.Log("可见");
        }
    }

  public bool IsVisible(Bounds bounds, Camera camera)
  {
      // 视锥剔除
      Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
      // True when the box is inside or crosses the six frustum planes.
      if (GeometryUtility.TestPlanesAABB(planes, bounds))
      {
          return true;
      }
      return false;
  }



  public  void AddGameObjectPool(SpawnPool _pool,string _name,string _path,int _limitAmount=10)
    {

        // A name already pooled is left as it is, so repeated calls keep the first settings.
        if (!_pool.prefabPools.ContainsKey(_name))
        {
            // _path is used as the format, with _name as its argument.
            GameObject assets = Resources.Load(TTOFormatHelper.TTOFormat(_path, _name)) as GameObject;

               
                PrefabPool prefabPool = new PrefabPool(assets.transform);
                prefabPool.preloadAmount = 5;
                prefabPool.cullDespawned = true;
                // Despawned copies above 10 are culled, checked every second.
                prefabPool.cullAbove = 10;
                prefabPool.cullDelay = 1;
                prefabPool.limitInstances = true;
                prefabPool.limitAmount = _limitAmount;
                // When _limitAmount copies are out, the oldest one is reused for the next spawn.
                prefabPool.limitFIFO = true;
                _pool.CreatePrefabPool(prefabPool);
          
        }

    }

    #region 随机功能

    /// <summary>
    /// _max 抽取多少条数据
    /// coefficient目前数值决定其概率
    /// </summary>
    /// <param name="_max"></param>
    /// <returns></returns>
    public List<RandomItem> ControllerRandomExtract(int _max)
    {
        List<RandomItem> ListRandomIndexList = new List<RandomItem>();
       
        {
            for (var i = 0; i < RandomItemList.Count; i++)
            {
               RandomItem rti= RandomItemList[i];
                // Every item gets _max draws, so 3 items with _max 2 make 6 candidates.
                for (var j = 0; j < _max; j++)
                {
                    RandomItem _rti = new RandomItem();
                     // Each draw scales the coefficient by 0 to 99: 0.5 × 40 gives 20. The draw
                     // keeps its item's index, layer and count, so the picked items can be told apart.
                     _rti.coefficient = rti.coefficient * RandomEnumy.Next(RandLv);
                     _rti.index = rti.index;
                     _rti.layer = rti.layer;
                     _rti.count = rti.count;

                     ListRandomIndexList.Add(_rti);
                }

            }
        }
        // Only the _max lowest scores are kept, so one item can be picked more than once. An empty
        // list or a _max of 0 or less gives an empty result.
        return ListRandomIndexList.OrderBy(s => s.coefficient).Take(_max).ToList();

    }


    #endregion

}
