/*
 * A shop entry for one weapon, picked by Index, that acts as a three-state button: State 0 is
 * equipped, 1 is owned but not equipped, and 2 is for sale. ButtonBuyClick acts on the current
 * State. Equipping swaps states with the previously equipped entry on the in-game shop page and
 * refreshes the player. Buying spends souls or goes through an in-app purchase and then calls
 * BuyDone. BuyDone saves the unlock, marks other pages for refresh and moves this entry to State 1
 * through UpdateState, which also restyles the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopInGameWeaponItem : ShopItemBase
{
    public BuyType BuyType;
    public Color EquipColor;
    public Color BuyColor;
    /// <summary>
    /// ButtonBuyClick branches on this value; UpdateState writes it.
    /// </summary>
    public int State;
    public Text TxtContent;
    public Image ImgBg;
    /// <summary>
    /// Set once the UnitIcon child has been destroyed, so later UpdateState calls do not destroy it
    /// again.
    /// </summary>
    bool isUnitIconDeleted;
    public void ButtonBuyClick()
    {
        if (State == 0)
        {
            Debug.Log("已装备");
        }
        else if (State == 1)
        {
            // The old entry must be reset before CurWeaponquipped is overwritten on the next line;
            // after that, the same expression points at this entry.
            PageManager.Instance.ShopInGamePage.WeaponsUi[GameData.Instance.UpgradeData.CurWeaponquipped].UpdateState(1);
            GameData.Instance.UpgradeData.CurWeaponquipped = Index;
            ShopInGamePage.CurWeaponquipped = Index;
            PageManager.Instance.ShopInGamePage.WeaponsUi[GameData.Instance.UpgradeData.CurWeaponquipped].UpdateState(0);
            Player.Instance.ChangeSkin();

            Player.Instance.InitSpin();
            StartPage.IsDataChanged = true;
        }
        else if (State == 2)
        {
            // The path is chosen by DolarPrice: 0 means a soul purchase, and any other value means
            // an in-app purchase whose success callback calls BuyDone.
            if (GameData.ShopData.Weapons[Index].DolarPrice == 0)
            {
                if (GameData.CanBuyWithSoul(GameData.ShopData.Weapons[Index].SoulPrice, null))
                {
                    // Souls are taken by adding the negative price, and only after CanBuyWithSoul
                    // has allowed it.
                    GameData.AddNumSouls(-GameData.ShopData.Weapons[Index].SoulPrice);
                    BuyDone();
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
        
    }

    public void BuyDone()
    {
        // Calls the static showVideoAd method on the current Android activity through the Java
        // bridge, before the unlock is recorded.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.CallStatic("showVideoAd");
        GameData.Instance.UpgradeData.Weapons[Index].Unlocked =true;
        GameData.Instance.UpgradeData.SaveWeaponsUpgradeData();
        ShopPage.IsDataChanged = true;
        StartPage.IsDataChanged = true;
        // The entry is now owned but not equipped, so a second press equips it.
        UpdateState(1);
    }
   

    /// <summary>
    /// Stores the state and restyles the button; the UnitIcon child is removed whenever the label
    /// does not show a soul price.
    /// </summary>
    public void UpdateState(int state)
    {
        State = state;
        if (state == 0)
        {
            ImgBg.color = Color.black;
            TxtContent.text = "EQUIPPED";
            TxtContent.color = Color.white;

            if (!isUnitIconDeleted)
            {
                isUnitIconDeleted = true;
                Destroy(transform.Find("UnitIcon").gameObject);
                TxtContent.alignment = TextAnchor.MiddleCenter;
            }
        }
        else if (state == 1)
        {
            ImgBg.color = EquipColor;
            TxtContent.text = "EQUIP";
            TxtContent.color = Color.black;
            if (!isUnitIconDeleted)
            {
                isUnitIconDeleted = true;
                if (transform.Find("UnitIcon") != null)
                {
                    Destroy(transform.Find("UnitIcon").gameObject);

                }
                   
                TxtContent.alignment = TextAnchor.MiddleCenter;
            }
        }
        else
        {
            ImgBg.color = BuyColor;
            TxtContent.color = Color.black;
            // For example, SoulPrice 0 and DolarPrice 3 give the label "$ 3", BuyType Iap and no
            // icon; SoulPrice 50 shows "50" and keeps the icon.
            if (GameData.ShopData.Weapons[Index].SoulPrice == 0)
            {
                BuyType = BuyType.Iap;
                TxtContent.text = "$ " + GameData.ShopData.Weapons[Index].DolarPrice;
                isUnitIconDeleted = true;
                Destroy(transform.Find("UnitIcon").gameObject);
                TxtContent.alignment = TextAnchor.MiddleCenter;
            }
            else
            {
                BuyType= BuyType.Soul;
                TxtContent.text = GameData.ShopData.Weapons[Index].SoulPrice.ToString();
            }
        }
    }
}
