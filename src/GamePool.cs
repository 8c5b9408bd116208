/*
 * Keeps object pools in static dictionaries, separate for each T and keyed by the instance id of
 * the object Spawn is called on. Spawn reactivates a pooled copy or instantiates a new one, and
 * Recycle deactivates a copy and moves it back to the pooled list. CreatePoolAll must run first,
 * since the dictionaries start null.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePool<T> : MonoBehaviour where T : GamePool<T>
{
    [SerializeField]
    private int _pool;
    public static Dictionary<int, List<T>> PooledObjects;
    public static Dictionary<int, List<T>> SpawnedObjects;

    public static void CreatePoolAll()
    {
        PooledObjects = new Dictionary<int, List<T>>();
        SpawnedObjects = new Dictionary<int, List<T>>();
    }
    
    public virtual void CreatePool()
    {
        _pool = GetInstanceID();
        PooledObjects.Add(_pool, new List<T>());
        SpawnedObjects.Add(_pool, new List<T>());
    }

    public T Spawn()
    {
        if (!PooledObjects.ContainsKey(GetInstanceID()))
            CreatePool();

        if (PooledObjects[_pool].Count > 0)
        {
            SpawnedObjects[_pool].Add(PooledObjects[_pool][0]);
            PooledObjects[_pool][0].gameObject.SetActive(true);
            PooledObjects[_pool].Remove(PooledObjects[_pool][0]);

            return SpawnedObjects[_pool][SpawnedObjects[_pool].Count - 1];
        }

        var temp = Instantiate(gameObject).GetComponent<T>();
        temp.gameObject.SetActive(true);
        // A new copy is made only when the pool is empty, so the suffix equals the spawned count,
        // for example 3 after three spawns.
        temp.name = temp.name + (PooledObjects[_pool].Count + SpawnedObjects[_pool].Count);
        SpawnedObjects[_pool].Add(temp);

        return temp;

    }

    public void Recycle()
    {
        if (!gameObject.activeInHierarchy)
            return;

        gameObject.SetActive(false);

        SpawnedObjects[_pool].Remove(this as T);
        PooledObjects[_pool].Add(this as T);
    }

    public static void RecycleAll()
    {
        foreach (int key in SpawnedObjects.Keys)
        {
            // Count is read once because each Recycle removes index 0 from this list.
            int count = SpawnedObjects[key].Count;
            if (count <= 0)
                continue;

            for (int i =0; i< count; i++)
                SpawnedObjects[key][0].Recycle();
        }
    }
}
