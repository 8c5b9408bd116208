/*
 * Buys the armor at Index. Armors with a zero dollar price are bought with souls after a
 * confirmation popup, and the rest go through an in-app purchase. Both paths end in BuyDone, which
 * saves the unlock and marks the shop pages as changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopArmorItem : ShopItemBase
{
    public void ButtonBuyClick()
    {
        if (GameData.ShopData.Armors[Index].DolarPrice == 0)
        {
            // The confirmation popup only opens when CanBuyWithSoul accepts the soul price; the
            // souls are only deducted once the popup is confirmed.
            if (GameData.CanBuyWithSoul(GameData.ShopData.Armors[Index].SoulPrice, PageManager.Instance.ShopPage))
            {
                PageManager.Instance.BuyConfirm.OpenPopup(() =>
                {
                    GameData.SubNumSouls(GameData.ShopData.Armors[Index].SoulPrice);
                    BuyDone();
                });
            }
        }
        else
        {
            // The purchase key is looked up by the same Index, so UnityIapKey.Armors must stay in
            // the same order as the shop armors. Only a success callback is given.
            UnityIap.Instance.BuyNonConsumable(UnityIapKey.Armors[Index].Key, () =>
            {
                BuyDone();
            }, null);
        }
    }

    public void BuyDone()
    {
        // Calls the static showVideoAd method through the current Android activity before the
        // unlock is saved.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("showVideoAd");

        GameData.Instance.UpgradeData.Armors[Index].Unlocked = true;
        GameData.Instance.UpgradeData.SaveArmorsUpgradeData();
        transform.Find("BtnBuy").GetComponent<Button>().interactable = false;
        // These flags tell the other shop pages to reload their data.
        ShopInGamePage.IsDataChanged = true;
        StartPage.IsDataChanged = true;
        FirebaseAnalytiaManager.Instance.LogEvent("shop_buy_armor", "armorid_" + Index, 1);
    }
}
