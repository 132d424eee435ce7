// Replacement for the pool manager package (PathologicalGames): pools that reuse despawned copies
// of their prefabs instead of making new ones.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {
    public static class PoolManager {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    /// <summary>
    /// Registers itself under poolName when it awakes; the scene sets its prefabs.
    /// </summary>
    public class SpawnPool : MonoBehaviour {
        public string poolName;
        public List<Transform> prefabs = new List<Transform>();
        readonly List<Transform> despawned = new List<Transform>();

        void Awake() {
            PoolManager.Pools[poolName] = this;
        }

        /// <summary>
        /// A despawned copy of the prefab if there is one, else a new one under the pool; active,
        /// at the prefab's pose.
        /// </summary>
        public Transform Spawn(string prefabName) {
            Transform prefab = prefabs.Find(p => p.name == prefabName);
            Transform instance = despawned.Find(t => t.name == prefabName + "(Clone)");
            if (instance == null) {
                instance = Instantiate(prefab, transform);
            } else {
                despawned.Remove(instance);
                instance.localPosition = prefab.localPosition;
                instance.localRotation = prefab.localRotation;
            }
            instance.gameObject.SetActive(true);
            return instance;
        }

        public void Despawn(Transform instance) {
            instance.gameObject.SetActive(false);
            if (!despawned.Contains(instance)) despawned.Add(instance);
        }
    }
}
