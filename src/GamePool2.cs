/*
 * Keeps per-key pools of inactive clones, shared through static dictionaries for each pooled type
 * T. CreatePool must run first for a key, since Spawn and Recycle index both dictionaries by
 * PoolKey. Spawn reuses the oldest pooled clone or instantiates a new one, and Recycle moves an
 * active object back to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePool2<T> : MonoBehaviour where T : GamePool2<T>
{
    public string PoolKey;

    public static readonly Dictionary<string, List<T>> PooledDict = new Dictionary<string, List<T>>();
    public static readonly Dictionary<string, List<T>> SpawnedDict = new Dictionary<string, List<T>>();

    public virtual void CreatePool()
    {
        var t = Instantiate(gameObject).GetComponent<T>();
        t.gameObject.SetActive(true);
        // Toggling activation runs the clone's Awake and OnEnable once, before it is first
        // spawned.
        t.gameObject.SetActive(false);

        // Assigning a new list replaces any earlier tracking for this key.
        PooledDict[PoolKey] = new List<T>();
        PooledDict[PoolKey].Add(t);

        SpawnedDict[PoolKey] = new List<T>();
    }

    public T Spawn()
    {
        if (PooledDict[PoolKey].Count > 0)
        {
            SpawnedDict[PoolKey].Add(PooledDict[PoolKey][0]);
            PooledDict[PoolKey][0].gameObject.SetActive(true);
            PooledDict[PoolKey].Remove(PooledDict[PoolKey][0]);

            return SpawnedDict[PoolKey][SpawnedDict[PoolKey].Count - 1];
        }

        var t = Instantiate(gameObject).GetComponent<T>();
        t.gameObject.SetActive(true);
        // The suffix is the total tracked count; with none pooled and 3 spawned, the new name ends
        // in 3.
        t.name = t.name + (PooledDict[PoolKey].Count + SpawnedDict[PoolKey].Count);

        SpawnedDict[PoolKey].Add(t);
        return t;
    }

    public void Recycle()
    {
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            SpawnedDict[PoolKey].Remove(this as T);
            PooledDict[PoolKey].Add(this as T);
        }
    }

    public static void RecycleAll()
    {
        foreach (string key in SpawnedDict.Keys)
        {
            if (SpawnedDict[key].Count < 0)
            {
                return;
            }

            // Count is captured first because each Recycle removes entry 0 from this list.
            for (int count = SpawnedDict[key].Count, j = 0; j < count; j++)
            {
                SpawnedDict[key][0].Recycle();
            }
        }
    }
}
