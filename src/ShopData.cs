/*
 * Inspector-created shop catalog asset. GameData loads it from Resources, and UpgradeData sizes
 * its saved armor and weapon states by these lists' counts.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ShopData", menuName = "GameData/ShopData", order = 1)]
[System.Serializable]
public class ShopData : ScriptableObject
{
    public List<WeaponShopData> Weapons;
    public List<ItemShopData> Items;
    public List<ArmorShopData> Armors;
    public List<SoulShopData> Soul;
    public List<SaleShopData> Sale;
}
