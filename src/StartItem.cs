/*
 * A start-page button for one armor or weapon, chosen by ItemType, with three states: 0 equipped,
 * 1 owned and 2 for sale. Start wires the Button click to OnClick. OnClick either swaps the
 * equipped entry in the start page's ArmorsUi or WeaponsUi list, or starts a purchase. A purchase
 * goes through an in-app purchase or a confirmed soul payment and ends in BuyArmorDone or
 * BuyWeaponDone, which save the unlock, move this entry to state 1 and flag the shop pages for
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartItem : MonoBehaviour
{
    public GameObject ChooseObj;
    public Sprite EquippedSprite;
    public Sprite EquipSprite;
    public Sprite BuySprite;

    /// <summary>
    /// Labels indexed by state 0, 1 and 2; UpdateState replaces the state-2 label with a price.
    /// </summary>
    public static string[] Contents = {"已装备", "Equip", "Buy" };
    public Text TxtContent;
    public Image ImgBg;
    public int State;
    public int Index;
    public BuyType BuyType;
    public StartItemType ItemType;
    /// <summary>
    /// Set once UnitIcon has been destroyed, so states 0 and 1 remove it at most once.
    /// </summary>
    bool isUnitIconDeleted;
   
  

    void Start()
    {
        // Requires a Button on the same GameObject.
        GetComponent<Button>().onClick.AddListener(OnClick);
      
    }

    void OnClick()
    {
       
        if(State == 0)
        {
            Debug.Log("已装备");
        }else if(State == 1)
        {
            if (ItemType == StartItemType.Armor)
            {

                // CurArmorEquipped is read before it is overwritten, so the previous armor returns
                // to state 1; the same expression then selects this entry for state 0.
                PageManager.Instance.StartPage.ArmorsUi[GameData.Instance.UpgradeData.CurArmorEquipped].UpdateState(1);

                GameData.Instance.UpgradeData.CurArmorEquipped = Index;

                PageManager.Instance.StartPage.ArmorsUi[GameData.Instance.UpgradeData.CurArmorEquipped].UpdateState(0);
               
            }else
            {

                PageManager.Instance.StartPage.WeaponsUi[GameData.Instance.UpgradeData.CurWeaponquipped].UpdateState(1);

                GameData.Instance.UpgradeData.CurWeaponquipped = Index;
                // The weapon index is also stored in StartPage's static field, which the armor
                // branch does not do.
                StartPage.CurWeaponquipped = Index;
                PageManager.Instance.StartPage.WeaponsUi[GameData.Instance.UpgradeData.CurWeaponquipped].UpdateState(0);
           
            }
        }else if(State == 2)
        {
            // BuyType was set by the last UpdateState(2), so the path matches the label shown: a
            // dollar price means Iap and a soul price means Soul.
            if (BuyType == BuyType.Iap)
            {
                if (ItemType == StartItemType.Armor)
                {
                    UnityIap.Instance.BuyNonConsumable(UnityIapKey.Armors[Index].Key, () =>
                    {
                        BuyArmorDone();
                    });
                }
                else
                {
                    UnityIap.Instance.BuyNonConsumable(UnityIapKey.Weapons[Index].Key, () =>
                    {
                        BuyWeaponDone();
                    });
                }
            }
            else
            {
                if (ItemType == StartItemType.Armor)
                {
                    // No page is passed to CanBuyWithSoul here; souls are subtracted only inside
                    // the popup callback, after confirmation.
                    if (GameData.CanBuyWithSoul(GameData.ShopData.Armors[Index].SoulPrice, null))
                    {
                        PageManager.Instance.BuyConfirm.OpenPopup(() =>
                        {
                            GameData.SubNumSouls(GameData.ShopData.Armors[Index].SoulPrice);

                            BuyArmorDone();
                        });

                    }
                }
                else
                {
                    
                    if (GameData.CanBuyWithSoul(GameData.ShopData.Weapons[Index].SoulPrice, null))
                    {
                        PageManager.Instance.BuyConfirm.OpenPopup(() =>
                        {
                            GameData.SubNumSouls(GameData.ShopData.Weapons[Index].SoulPrice);
                            BuyWeaponDone();
                        });

                    }
                }
            }
        }
    }

    void BuyArmorDone()
    {
        // GameData and ArmorsUi are both indexed by the same Index; the save happens after the
        // button is moved to state 1.
        GameData.Instance.UpgradeData.Armors[Index].Unlocked = true;
        PageManager.Instance.StartPage.ArmorsUi[Index].UpdateState(1);
        GameData.Instance.UpgradeData.SaveArmorsUpgradeData();

       
        // These flags let the shop pages pick up the new unlock; the event logs armorid_ plus
        // Index with a value of 1.
        ShopPage.IsDataChanged = true;
        ShopInGamePage.IsDataChanged = true;
        FirebaseAnalytiaManager.Instance.LogEvent("start_buy_armor", "armorid_" + Index, 1);
    }

    void BuyWeaponDone()
    {
        GameData.Instance.UpgradeData.Weapons[Index].Unlocked = true;
        PageManager.Instance.StartPage.WeaponsUi[Index].UpdateState(1);
        GameData.Instance.UpgradeData.SaveWeaponsUpgradeData();

        ShopPage.IsDataChanged = true;
        ShopInGamePage.IsDataChanged = true;
        FirebaseAnalytiaManager.Instance.LogEvent("start_buy_weapon", "weaponid_" + Index, 1);
    }

    /// <summary>
    /// Sets State and restyles the button. States 0 and 1 remove UnitIcon once and centre the
    /// label, and ChooseObj is shown only while equipped.
    /// </summary>
    public void UpdateState(int state)
    {
        State = state;
        if (state == 0)
        {
            ImgBg.sprite = EquippedSprite;
            TxtContent.text = Contents[0];
            TxtContent.color = Color.white;
           
            if (!isUnitIconDeleted)
            {
                isUnitIconDeleted = true;
                Destroy(transform.Find("UnitIcon").gameObject);
                TxtContent.alignment = TextAnchor.MiddleCenter;
            }
               
            ChooseObj.SetActive(true);
        }else if(state == 1)
        {
            ImgBg.sprite = EquipSprite;
            TxtContent.text = Contents[1];
            TxtContent.color = Color.black;
            if (!isUnitIconDeleted)
            {
                isUnitIconDeleted = true;
                Destroy(transform.Find("UnitIcon").gameObject);
                TxtContent.alignment = TextAnchor.MiddleCenter;
            }
               
            ChooseObj.SetActive(false);

        }
        else
        {
           
            ImgBg.sprite = BuySprite;
            TxtContent.text = Contents[2];
            TxtContent.color = Color.black;

            // A SoulPrice of 0 marks a dollar item: DolarPrice 5 shows "$ 5", sets BuyType Iap and
            // drops the icon. Otherwise the soul price is shown and the icon stays.
            if (ItemType == StartItemType.Armor)
            {
                if (GameData.ShopData.Armors[Index].SoulPrice == 0)
                {
                    BuyType = BuyType.Iap;
                    TxtContent.text = "$ " + GameData.ShopData.Armors[Index].DolarPrice;
                   
                    Destroy(transform.Find("UnitIcon").gameObject);
                    isUnitIconDeleted = true;
                    TxtContent.alignment = TextAnchor.MiddleCenter;

                }
                else
                {
                    BuyType = BuyType.Soul;
                    TxtContent.text = GameData.ShopData.Armors[Index].SoulPrice.ToString();
                }
            }
            else
            {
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
                    BuyType = BuyType.Soul;
                    TxtContent.text = GameData.ShopData.Weapons[Index].SoulPrice.ToString();
                }
            }
        }
    }
}
