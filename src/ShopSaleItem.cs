/*
 * Sale item that starts a non-consumable purchase for the UnityIapKey.Sale key at its sibling
 * index.
 */
using UnityEngine;

public class ShopSaleItem : ShopItemBase
{
    public void ButtonBuyClick()
    {
        var index = transform.GetSiblingIndex();
        UnityIap.Instance.BuyNonConsumable(UnityIapKey.Sale[index].Key, () =>
        {
            return;
        }, null);
    }
}
