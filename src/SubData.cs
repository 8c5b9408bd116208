/*
 * Serializable row types for ShopData's lists, each with a name, a soul price and an icon. The
 * weapon, armor, soul and sale rows also carry a float DolarPrice, while item rows carry an int
 * Value instead.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponShopData
{
    public string Name;
    public int  SoulPrice;
    public float DolarPrice;
    public Sprite Icon;
}
[Serializable]
public class ItemShopData
{
    public string Name;
    public int    Value;
    public int    SoulPrice;
    public Sprite Icon;
}
[Serializable]
public class ArmorShopData
{
    public string Name;
    public int    SoulPrice;
    public float  DolarPrice;
    public Sprite Icon;
}
[Serializable]
public class SoulShopData
{
    public string Name;
    public int    SoulPrice;
    public float  DolarPrice;
    public Sprite Icon;
}
[Serializable]
public class SaleShopData
{
    public string Name;
    public int    SoulPrice;
    public float  DolarPrice;
    public Sprite Icon;
}
