/*
 * Spawn and Recycle only raise OnSpawn and OnRecyle; Spawn then returns whatever Obj holds, so
 * subscribers do the pooling.
 */
using System;
using UnityEngine;

public class PoolBase<T> : MonoBehaviour where T : PoolBase<T>
{

    [HideInInspector]
    public T Obj;

    public Action OnSpawn;
    public Action OnRecyle;
    public void Recycle()
    {
        OnRecyle?.Invoke();
    }

    public T Spawn()
    {
        OnSpawn?.Invoke();
        return Obj;
    }
}
