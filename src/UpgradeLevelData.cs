using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loaded from Resources at "Datas/UpgradeLevelData" and holds per-item level tables for weapons
/// and armors.
/// </summary>
[CreateAssetMenu(fileName = "UpgradeLevelData", menuName = "GameData/UpgradeLevelData", order = 1)]
public class UpgradeLevelData : ScriptableObject
{
    public List<WeaponLevel> Weapons = new List<WeaponLevel>();
    
    public List<ArmorLevel> Armors = new List<ArmorLevel>();
}

/// <summary>
/// Đại diện cho một weapon với nhiều cấp độ
/// </summary>
[System.Serializable]
public class WeaponLevel
{
    public int Name;
    /// <summary>
    /// Danh sách các cấp cho weapon này
    /// </summary>
    public List<WeaponData> Levels = new List<WeaponData>();
}
