/*
 * Loads the equipped weapon's knockdown lists and damage bonuses from its upgrade entries 0, 1, 3
 * and 5 into the instance fields. It also sets the static unlock flags, which other code reads
 * without an instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class ComboData
{
    public static bool CanUseCombo1;
    public static bool CanUseCombo2;
    public static bool CanUseCombo3;
    public static bool CanUseCombo4;

    public List<float> Combo1;
    public List<float> Combo2;
    public List<float> Combo3;
    public List<float> Combo4;

    public float Db1;
    public float Db2;
    public float Db3;
    public float Db4;

    /// <summary>
    /// The lists and bonuses are read whatever the level, so the weapon's Levels table needs at
    /// least six entries. For example, a weapon at level 3 unlocks combos 1 to 3 but not combo 4.
    /// </summary>
    public void InitCombo()
    {
        var weaponEquipp = GameData.Instance.UpgradeData.CurWeaponquipped;
        var weaponLevel = GameData.Instance.UpgradeData.Weapons[weaponEquipp].Level;

        var weaponLevels = GameData.UpgradeLevelData.Weapons[weaponEquipp].Levels;

        Combo1 = weaponLevels[0].KnockdownHit;
        Combo2 = weaponLevels[1].KnockdownHit;
        Combo3 = weaponLevels[3].KnockdownHit;
        Combo4 = weaponLevels[5].KnockdownHit;

        Db1 = weaponLevels[0].DamBonus;
        Db2 = weaponLevels[1].DamBonus;
        Db3 = weaponLevels[3].DamBonus;
        Db4 = weaponLevels[5].DamBonus;

        CanUseCombo1 = (weaponLevel >= 0);
        CanUseCombo2 = (weaponLevel >= 1);
        CanUseCombo3 = (weaponLevel >= 3);
        CanUseCombo4 = (weaponLevel >= 5);
    }
}
