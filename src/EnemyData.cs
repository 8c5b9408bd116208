/*
 * Inspector-created asset holding the enemy level entries; GameData loads it from Resources.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EnemyData", menuName = "GameData/EnemyData", order = 1)]
[System.Serializable]
public class EnemyData : ScriptableObject
{
    public List<EnemyLevelInfo> Enemies;
}
