/*
 * Builds the weapon list of the main shop. Start clones Template once per weapon into pages of
 * four under Container, then fills each ShopWeaponItem with its weapon's name, icon and price
 * label. Weapons with both prices at zero lose their buy button and are marked unlocked in memory,
 * and every unlocked weapon's button is disabled. Items keeps creation order, so Items[i] matches
 * weapon i. OnEnable animates the list, and UpdateState disables buttons for weapons unlocked
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class WeaponsGroup : ShopGroup
{
    [Header("WEAPONS")]
    public RectTransform Container;
    public GameObject Template;
   
    public List<ShopWeaponItem> Items;

    public override void OnEnable()
    {
        base.OnEnable();
        ShowItemWithAnimation(Items.Select(s => s.transform).ToList());
    }


    void Start()
    {
        InitWeaponsGroup();
    }

    void InitWeaponsGroup()
    {
        //1 Init page
        int curIndexInPage = 1;
        int pageIndex = 0;
        var weapons = GameData.ShopData.Weapons;
        // Count - 1 clones plus the template give exactly one item per weapon.
        int indexMax = weapons.Count - 1;
        RectTransform curPage = new GameObject("Page" + pageIndex).AddComponent<RectTransform>();
        curPage.transform.SetParent(Container);
        curPage.transform.localScale = Vector3.one;
        curPage.gameObject.AddComponent<CustomGrid>();
        curPage.anchorMax = new Vector2(0, 1);
        curPage.anchorMin = new Vector2(0, 1);
        Template.transform.SetParent(curPage);
        Template.transform.localScale = Vector3.one;
        Items.Add(Template.GetComponent<ShopWeaponItem>());
       

        for (int i = 0; i < indexMax; i++)
        {
            var go = Instantiate(Template, curPage);
            go.transform.localScale = Vector3.one;
            Items.Add(go.GetComponent<ShopWeaponItem>());
            curIndexInPage++;
            // A new page opens after every fourth item but not after the last clone; 6 weapons,
            // for example, give pages of 4 and 2.
            if (curIndexInPage >= 4 && i < indexMax - 1)
            {
                pageIndex++;
                curIndexInPage = 0;
                curPage = new GameObject("Page" + pageIndex).AddComponent<RectTransform>();
                curPage.transform.SetParent(Container);
                curPage.transform.localScale = Vector3.one;
                curPage.gameObject.AddComponent<CustomGrid>();
                curPage.anchorMax = new Vector2(0, 1);
                curPage.anchorMin = new Vector2(0, 1);
            }
        }

        indexMax = Items.Count;
        for (int i = 0; i < indexMax; i++)
        {
            var item = Items[i];
            item.GetComponent<ShopItemBase>().Index = i;
            item.transform.Find("Name").GetComponent<Text>().text = weapons[i].Name;
            var tImage = item.transform.Find("Icon").GetComponent<Image>();
            tImage.sprite = weapons[i].Icon;
            GameHelper.SetSizeFollowHeight(tImage, 100);
            // There are three cases: both prices at 0 means a free weapon; SoulPrice 0 with a
            // dollar price replaces the price icon with a fixed text label; any SoulPrice shows
            // that number.
            if (weapons[i].SoulPrice == 0)
            {     
                if (weapons[i].DolarPrice == 0)
                {
                    // The unlock is set in memory only; nothing is saved here.
                    GameData.Instance.UpgradeData.Weapons[i].Unlocked = true;
                   
                   
                    
                    Destroy(item.transform.Find("BtnBuy").gameObject);
                }
                else
                {
                    Destroy(item.transform.Find("BtnBuy").Find("Icon").gameObject);
                    item.transform.Find("BtnBuy").Find("TxtPrice").GetComponent<Text>().text = "看广告免费领取";
                }
            }
            else
            {
                item.transform.Find("BtnBuy").Find("TxtPrice").GetComponent<Text>().text = weapons[i].SoulPrice.ToString();
            }

            // Object.Destroy takes effect at the end of the frame, so the BtnBuy of a free weapon
            // is still found here and disabled.
            if (GameData.Instance.UpgradeData.Weapons[i].Unlocked)
            {
                item.transform.Find("BtnBuy").GetComponent<Button>().interactable = false;
            }
        }

        foreach (RectTransform child in Container.transform)
        {
            // Every page gets the same grid parameters, and each child of Container needs a
            // CustomGrid.
            child.GetComponent<CustomGrid>().UpdateUiWithParam(35, 10, 30);
        
        }

        
       
    }

    public void UpdateState()
    {
        // The loop starts at 1, so Items[0] is left untouched; buttons are only ever disabled
        // here, never re-enabled.
        for (int i = 1, indexMax = Items.Count; i < indexMax; i++)
        {
            if (GameData.Instance.UpgradeData.Weapons[i].Unlocked)
            {
                Items[i].transform.Find("BtnBuy").GetComponent<Button>().interactable = false;
            }
        }
    }
}
