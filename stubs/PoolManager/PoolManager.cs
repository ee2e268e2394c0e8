// PoolManager replacement (small working replacement) of PathologicalGames' pools: PoolManager.Pools,
// SpawnPool (Spawn by prefab or pool name, Despawn, DespawnAll, prefabPools) and PrefabPool limits with
// FIFO reuse. Spawned objects are real clones, parked inactive where they are when despawned, as the
// real Despawn leaves the parent alone.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public bool ContainsKey(string poolName) => pools.TryGetValue(poolName, out var p) && p != null;
        public SpawnPool this[string poolName] => pools[poolName];

        /// <summary>Makes the pool's object and registers it under poolName.</summary>
        public SpawnPool Create(string poolName)
        {
            var pool = new GameObject(poolName + "Pool").AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        /// <summary>Registering a pool again under the same name is accepted.</summary>
        public void Add(string poolName, SpawnPool pool) => pools[poolName] = pool;
        internal void Remove(SpawnPool pool)
        {
            foreach (var k in pools.Where(p => p.Value == pool || p.Value == null).Select(p => p.Key).ToList()) pools.Remove(k);
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        /// <summary>
        /// preloadAmount and the cull settings are only stored in this stub, so no instances are
        /// made ahead of time and despawned ones are never destroyed, unlike PoolManager, which
        /// preloads that many instances and culls despawned instances above cullAbove after
        /// cullDelay seconds.
        /// </summary>
        public int preloadAmount = 1;
        public bool cullDespawned;
        public int cullAbove = 50;
        public int cullDelay = 60;
        public bool limitInstances;
        public int limitAmount = 100;
        public bool limitFIFO;
        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab) { this.prefab = prefab; }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public readonly Dictionary<string, PrefabPool> prefabPools = new Dictionary<string, PrefabPool>();
        readonly List<PrefabPool> pools = new List<PrefabPool>();

        public PrefabPool CreatePrefabPool(PrefabPool prefabPool)
        {
            pools.Add(prefabPool);
            prefabPools[prefabPool.prefab.name] = prefabPool;
            return prefabPool;
        }

        public Transform Spawn(Transform prefab) => Spawn(prefab, prefab.position, prefab.rotation);
        public Transform Spawn(GameObject prefab) => Spawn(prefab.transform);
        public Transform Spawn(string prefabName)
        {
            if (!prefabPools.TryGetValue(prefabName, out var pp))
            {
                Debug.LogError("SpawnPool " + poolName + ": no prefab pool named " + prefabName);
                return null;
            }
            return Spawn(pp.prefab);
        }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            var pp = pools.FirstOrDefault(p => p.prefab == prefab) ?? CreatePrefabPool(new PrefabPool(prefab));
            pp.spawned.RemoveAll(t => t == null);
            pp.despawned.RemoveAll(t => t == null);
            Transform inst;
            if (pp.despawned.Count > 0)
            {
                inst = pp.despawned[0];
                pp.despawned.RemoveAt(0);
            }
            else if (pp.limitInstances && pp.spawned.Count >= pp.limitAmount)
            {
                if (!pp.limitFIFO) return null;
                inst = pp.spawned[0];
                pp.spawned.RemoveAt(0);
                inst.gameObject.SetActive(false);
            }
            else
            {
                inst = Instantiate(prefab, pos, rot);
                inst.name = prefab.name + (pp.spawned.Count + pp.despawned.Count + 1).ToString("000");
                inst.gameObject.SetActive(false);
            }
            inst.SetParent(transform, true);
            inst.position = pos;
            inst.rotation = rot;
            pp.spawned.Add(inst);
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance)
        {
            var pp = pools.FirstOrDefault(p => p.spawned.Contains(instance));
            if (pp == null)
            {
                Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " is not spawned by this pool");
                return;
            }
            pp.spawned.Remove(instance);
            pp.despawned.Add(instance);
            instance.gameObject.SetActive(false);
        }

        public void DespawnAll()
        {
            foreach (var pp in pools)
                foreach (var t in pp.spawned.ToList())
                    if (t != null) Despawn(t);
        }

        void OnDestroy() => PoolManager.Pools.Remove(this);
    }
}
