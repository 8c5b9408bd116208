/*
 * Describes a level as data: named scenes, each with a position, bounds, zoom and timed waves of
 * enemy types at positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDataInfor : ScriptableObject
{
    public string Name;
    public List<SceneInfor> Scenes;

    public LevelDataInfor()
    {
        // Constructors create the lists so newly constructed instances start with empty lists
        // rather than null.
        Scenes = new List<SceneInfor>();
    }
}

[System.Serializable]
public class SceneInfor
{
    public int SceneIndex = 0;
    public List<WaveInfor> Waves;
    public Vector3 Position;
    /// <summary>
    /// The bounds default to a 20-unit square centred on zero.
    /// </summary>
    public float Top = 10;
    public float Right = 10;
    public float Left = -10;
    public float Bottom = -10;
    public float TargetZoom = 1;

    public SceneInfor()
    {
        Waves = new List<WaveInfor>();
    }
}

[System.Serializable]
public class WaveInfor
{
    public int WaveIndex = 0;
    public  WaveType Type;
    public List<EnemyInfor> Enemies;
    public float StartTime = 0;
    public bool IsBossWave = false;

    public WaveInfor()
    {
        Enemies = new List<EnemyInfor>();
    }
}

[System.Serializable]
public class EnemyInfor
{
    public EnemyType Type;
    public Vector3 Position;
}
