/*
 * Holds the item's position in the shop lists; ArmorGroup sets it and ShopArmorItem reads it.
 */
using UnityEngine;

public class ShopItemBase : MonoBehaviour
{
    public int Index;
}
