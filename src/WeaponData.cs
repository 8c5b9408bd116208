/*
 * Serializable stats for one weapon upgrade level: base damage, bonus multiplier, knockdown values
 * and text fields.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]

public class WeaponData
{
    public float DamBase;
    public string ComboList;
    public int Quantity;
    public float DamBonus;

    public int Soul;
    public string Description;

    public List<float> KnockdownHit;
}
