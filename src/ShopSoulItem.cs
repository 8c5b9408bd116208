/*
 * A soul pack entry: pressing its button credits the pack's SoulPrice in souls and then asks the
 * Android activity to show a video ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopSoulItem : ShopItemBase
{
   
    public void ButtonBuyClick()
    {
        GameData.AddNumSouls(GameData.ShopData.Soul[Index].SoulPrice);
        
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("showVideoAd", new object[0]);
    }

    /// <summary>
    /// Credits the pack's souls and logs a shop_buy_soul event tagged with this entry's Index.
    /// </summary>
    void BuyDone()
    {
        GameData.AddNumSouls(GameData.ShopData.Soul[Index].SoulPrice);
       

        FirebaseAnalytiaManager.Instance.LogEvent("shop_buy_soul", "soulid_" + Index, 1);
    }
}
