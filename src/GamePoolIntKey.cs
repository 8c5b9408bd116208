/*
 * Keeps object pools in static dictionaries, separate for each T, keyed by a counter-assigned
 * PoolKey. The first Spawn on an object runs CreatePool, which takes the next key and stores one
 * inactive copy. After that, Spawn reuses pooled copies or instantiates new ones, and Recycle
 * returns a copy to its pool.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GamePoolIntKey<T> : MonoBehaviour where T : GamePoolIntKey<T>
{
    [HideInInspector]
    public int PoolKey = -1;
    /// <summary>
    /// Starts at -1 so the first pool gets key 0, the next gets 1, and so on.
    /// </summary>
    public static int CountPool = -1;
    public static readonly Dictionary<int, List<T>> PooledDict = new Dictionary<int, List<T>>();
    public static readonly Dictionary<int, List<T>> SpawnedDict = new Dictionary<int, List<T>>();
    private bool _isNotCreated = true;

    public virtual void CreatePool()
    {
        var newT = Instantiate(gameObject).GetComponent<T>();
        newT.gameObject.SetActive(true);
        
        
        CountPool++;
        PoolKey = CountPool;
        // This copy was instantiated before the key was assigned, so the key is set here; later
        // clones copy PoolKey from the prefab because it is a serialized public field.
        newT.PoolKey = PoolKey;
        
        PooledDict[PoolKey] = new List<T>();
        PooledDict[PoolKey].Add(newT);
        
        SpawnedDict[PoolKey] = new List<T>();

        newT.gameObject.SetActive(false);

        _isNotCreated = false;
    }

    public T Spawn()
    {
        if (_isNotCreated)
        {
            CreatePool();
        }

        if (PooledDict[PoolKey].Count > 0)
        {
            SpawnedDict[PoolKey].Add(PooledDict[PoolKey][0]);
            PooledDict[PoolKey][0].gameObject.SetActive(true);
            PooledDict[PoolKey].Remove(PooledDict[PoolKey][0]);

            return SpawnedDict[PoolKey][SpawnedDict[PoolKey].Count - 1];
        }

        var temp = Instantiate(gameObject).GetComponent<T>();
        temp.gameObject.SetActive(true);
        temp.name = temp.name + (PooledDict[PoolKey].Count + SpawnedDict[PoolKey].Count);
        SpawnedDict[PoolKey].Add(temp);

        return temp;
    }

    public void Recycle()
    {
        if (!gameObject.activeInHierarchy)
            return;

        gameObject.SetActive(false);

        SpawnedDict[PoolKey].Remove(this as T);
        PooledDict[PoolKey].Add(this as T);
    }

    public static void RecycleAll()
    {
        foreach(int key in SpawnedDict.Keys)
        {
            // Count is read once because each Recycle removes index 0.
            var count = SpawnedDict[key].Count;
            if (count < 0)
                return;

            for (int i = 0; i < count; i++)
                SpawnedDict[key][0].Recycle();
        }
    }
}
