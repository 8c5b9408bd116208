/*
 * Builds the armor shop once at start-up, with one item for each entry of
 * GameData.ShopData.Armors, laid out in pages of four and filled from the shop data and the saved
 * unlock state. Start runs InitArmorsGroup, OnEnable replays ShopGroup's scale-in each time the
 * group is shown, and UpdateState refreshes the buy buttons after a purchase. Items, the shop data
 * list and the upgrade data list share one index, so item i always shows armor i.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ArmorGroup : ShopGroup
{
    [Header("ARMORS")]
    public RectTransform Container;
    public GameObject Template;
    /// <summary>
    /// Filled at start in page order with the template first, so Items[i] matches datas[i] only if
    /// this list starts empty.
    /// </summary>
    public List<ShopArmorItem> Items;

    public override void OnEnable()
    {
        // Pops the group in from zero scale before the items are handed on.
        base.OnEnable();
        ShowItemWithAnimation(Items.Select(s => s.transform).ToList());
    }

    private void Start()
    {
        InitArmorsGroup();
    }

    private void InitArmorsGroup()
    {
        // grid counts the items on the current page; it starts at 1 because the template already
        // sits on the first page before any clone is made.
        var grid = 1;
        var index = 0;
        List<ArmorShopData> datas = GameData.ShopData.Armors;
        // The template itself is the first item, so only Count - 1 clones are made.
        int numData = datas.Count - 1;
        RectTransform parent = new GameObject("Page" + index).AddComponent<RectTransform>();
        parent.transform.SetParent(Container);
        parent.transform.localScale = Vector3.one;
        parent.gameObject.AddComponent<CustomGrid>();
        parent.anchorMax = new Vector2(0, 1);
        parent.anchorMin = new Vector2(0, 1);
        Template.transform.SetParent(parent);
        Template.transform.localScale = Vector3.one;
        Items.Add(Template.GetComponent<ShopArmorItem>());

        for (int i = 0; i < numData; i++)
        {
            GameObject item = Instantiate(Template, parent);
            item.transform.localScale = Vector3.one;
            Items.Add(item.GetComponent<ShopArmorItem>());
            grid++;
            // A page closes after its fourth item, and the i check stops an empty page from being
            // made after the last clone. With 8 armors there are 7 clones: the template and clones
            // 0–2 fill Page0, clones 3–6 fill Page1, and at i = 6 no Page2 is made.
            if (grid >= 4 && i < numData - 1)
            {
                index++;
                grid = 0;
                parent = new GameObject("Page" + index).AddComponent<RectTransform>();
                parent.transform.SetParent(Container);
                parent.transform.localScale = Vector3.one;
                parent.gameObject.AddComponent<CustomGrid>();
                parent.anchorMax = new Vector2(0, 1);
                parent.anchorMin = new Vector2(0, 1);
            }
        }

        numData = Items.Count;
        for (int i = 0; i < numData; i++)
        {
            var shopItem = Items[i];
            // Index ties this item to the same position in the shop, upgrade and purchase-key
            // lists that ShopArmorItem reads.
            shopItem.GetComponent<ShopItemBase>().Index = i;
            shopItem.transform.Find("Name").GetComponent<Text>().text = datas[i].Name;
            var icon = shopItem.transform.Find("Icon").GetComponent<Image>();
            icon.sprite = datas[i].Icon;
            GameHelper.SetSizeFollowHeight(icon, 130);

            // When both prices are zero the armor is free, so it is unlocked and its buy button
            // removed. A dollar price alone removes the coin icon and shows a fixed label, and any
            // soul price is shown as a number.
            if (datas[i].SoulPrice == 0)
            {
                if (datas[i].DolarPrice == 0)
                {
                    GameData.Instance.UpgradeData.Armors[i].Unlocked = true;
                    Destroy(shopItem.transform.Find("BtnBuy").gameObject);
                }
                else
                {
                    Destroy(shopItem.transform.Find("BtnBuy").Find("Icon").gameObject);
                    shopItem.transform.Find("BtnBuy").Find("TxtPrice").GetComponent<Text>().text = "看广告免费领取";
                }
            }
            else
            {
                shopItem.transform.Find("BtnBuy").Find("TxtPrice").GetComponent<Text>().text =
                    datas[i].SoulPrice.ToString();
            }

            // An armor that is already owned keeps its button, but the button can no longer be
            // pressed.
            if (GameData.Instance.UpgradeData.Armors[i].Unlocked)
            {
                shopItem.transform.Find("BtnBuy").GetComponent<Button>().interactable = false;
            }
        }

        // Runs only after every item is parented, so each page's CustomGrid lays out its full set
        // of children.
        foreach (Transform page in Container)
        {
            page.GetComponent<CustomGrid>().UpdateUiWithParam(35, 10, 30);
        }
    }

    public void UpdateState()
    {
        var numArmors = Items.Count;
        // The loop starts at 1, so the first item's button keeps the state it got at start-up.
        for (int i = 1; i < numArmors; i++)
        {
            if (GameData.Instance.UpgradeData.Armors[i].Unlocked)
            {
                Items[i].transform.Find("BtnBuy").GetComponent<Button>().interactable = false;
            }
        }
    }
}
