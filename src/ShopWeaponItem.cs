/*
 * A weapon entry on the main shop page. Its button buys the weapon with souls after a confirmation
 * popup, or through an in-app purchase when it has a dollar price. BuyDone then records the unlock
 * and disables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopWeaponItem : ShopItemBase
{
    public void ButtonBuyClick()
    {
        // DolarPrice 0 selects the soul path, and ShopPage is passed to CanBuyWithSoul; souls are
        // subtracted only inside the popup callback.
        if (GameData.ShopData.Weapons[Index].DolarPrice == 0)
        {
            if (GameData.CanBuyWithSoul(GameData.ShopData.Weapons[Index].SoulPrice, PageManager.Instance.ShopPage))
            {
                PageManager.Instance.BuyConfirm.OpenPopup(() =>
                {
                    GameData.AddNumSouls(-GameData.ShopData.Weapons[Index].SoulPrice);
                    BuyDone();
                   
                });
            }
        }
        else
        {
            UnityIap.Instance.BuyNonConsumable(UnityIapKey.Weapons[Index].Key, () =>
            {
                BuyDone();
               
            });
        }
     
    }

    public void BuyDone()
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("showVideoAd");
        GameData.Instance.UpgradeData.Weapons[Index].Unlocked = true;
        GameData.Instance.UpgradeData.SaveWeaponsUpgradeData();
        // Disabling the button is the only visual change here; the flags tell the in-game shop and
        // the start page to refresh.
        transform.Find("BtnBuy").GetComponent<Button>().interactable = false;
        ShopInGamePage.IsDataChanged = true;
        StartPage.IsDataChanged = true;
    }
}
