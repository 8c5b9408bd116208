// Stand-in for the PoolManager add-on's SpawnPool (PathologicalGames): reuses despawned instances per prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        [System.NonSerialized] readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        [System.NonSerialized] readonly List<Transform> spawned = new List<Transform>();
        [System.NonSerialized] readonly List<Transform> despawned = new List<Transform>();

        public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform, Vector3.zero, Quaternion.identity); }
        public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity); }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
        {
            despawned.RemoveAll(t => t == null);
            Transform inst = despawned.Find(t => prefabOf[t] == prefab);
            if (inst != null)
            {
                despawned.Remove(inst);
                inst.SetParent(transform, true);
                // A reused instance keeps its old rotation in this stub because rot is applied
                // only to new instances, while PoolManager sets both position and rotation.
                inst.position = pos;
                inst.gameObject.SetActive(true);
            }
            else
            {
                inst = Instantiate(prefab, pos, rot);
                inst.name = prefab.name + (prefabOf.Count + 1).ToString("000");
                inst.SetParent(transform, true);
                inst.gameObject.SetActive(true);
                prefabOf[inst] = prefab;
            }
            spawned.Add(inst);
            return inst;
        }

        public bool IsSpawned(Transform instance) { return instance != null && spawned.Contains(instance); }

        public void Despawn(Transform instance)
        {
            if (!IsSpawned(instance))
            {
                Debug.LogWarning("SpawnPool " + name + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            spawned.Remove(instance);
            despawned.Add(instance);
            instance.gameObject.SetActive(false);
            instance.SetParent(transform, false);
        }

        public void DespawnAll()
        {
            spawned.RemoveAll(t => t == null);
            foreach (Transform t in spawned.ToArray()) Despawn(t);
        }
    }
}
