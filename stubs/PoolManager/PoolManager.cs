// Stand-in for Path-o-logical PoolManager (namespace PathologicalGames), not its code: PoolManager.Pools
// (looked up by pool name) and SpawnPool, which registers itself there in Awake. Spawn(name) reuses a despawned
// instance of that prefab if there is one, else clones the prefab of that name from the `prefabs` list the host
// fills (or, when none is registered, makes a blank GameObject with a ParticleSystem); the instance is put under
// the pool's transform, named exactly `name` (no "001" counter) and activated. Despawn deactivates it and ignores
// null, unknown and already despawned instances. Pools is cleared by StandIn.Reset.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();

        static PoolManager()
        {
            StandIn.ResetHook += () => Pools.pools.Clear();
        }
    }

    public class SpawnPoolsDict
    {
        internal readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string key]
        {
            get { return pools[key]; }
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        sealed class Instance
        {
            internal Transform transform;
            internal string prefabName;
            internal bool despawned;
        }

        public string poolName = "";
        public List<Transform> prefabs = new List<Transform>();

        readonly List<Instance> instances = new List<Instance>();

        void Awake()
        {
            PoolManager.Pools.pools[poolName] = this;
        }

        void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.pools.TryGetValue(poolName, out registered) && registered == this)
            {
                PoolManager.Pools.pools.Remove(poolName);
            }
        }

        public Transform Spawn(string prefabName)
        {
            Instance instance = null;
            foreach (Instance candidate in instances)
            {
                if (candidate.despawned && candidate.prefabName == prefabName && candidate.transform != null)
                {
                    instance = candidate;
                    break;
                }
            }
            if (instance == null)
            {
                instance = new Instance();
                instance.prefabName = prefabName;
                instance.transform = Create(prefabName);
                instances.Add(instance);
            }
            instance.despawned = false;
            Transform t = instance.transform;
            t.SetParent(transform, false);
            t.name = prefabName;
            t.gameObject.SetActive(true);
            return t;
        }

        Transform Create(string prefabName)
        {
            foreach (Transform prefab in prefabs)
            {
                if (prefab != null && prefab.name == prefabName)
                {
                    return Instantiate(prefab.gameObject).transform;
                }
            }
            GameObject blank = new GameObject(prefabName);
            blank.AddComponent<ParticleSystem>();
            return blank.transform;
        }

        public void Despawn(Transform instance)
        {
            if (instance == null)
            {
                return;
            }
            foreach (Instance candidate in instances)
            {
                if (candidate.transform == instance && !candidate.despawned)
                {
                    candidate.despawned = true;
                    instance.gameObject.SetActive(false);
                    return;
                }
            }
        }
    }
}
