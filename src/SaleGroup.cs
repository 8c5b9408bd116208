/*
 * Builds the sale shop pages from GameData.ShopData.Sale. The template item is moved into a first
 * page and cloned once for each further entry, with a new page started every four items. Each item
 * is then filled with its entry's name and icon, and every page is laid out by its CustomGrid.
 * OnEnable plays the show animation over whatever items exist at that moment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class SaleGroup : ShopGroup
{
    [Header("WEAPONS")]
    public RectTransform Container;
    public GameObject Template;
    public List<ShopSaleItem> Items;

    void Start()
    {
        InitSaleGroup();
    }

    /// <summary>
    /// On the first enable this runs before Start, so it sees Items before InitSaleGroup fills
    /// it.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        ShowItemWithAnimation(Items.Select(s => s.transform).ToList());
    }

    void InitSaleGroup()
    {
        // Counts the items on the current page; it starts at 1 because the template is placed on
        // the first page before the loop.
        int index = 1;
        int pageIndex = 0;
        var list = GameData.ShopData.Sale;
        // One clone for each entry after the first, since the template itself shows entry 0.
        int len = list.Count - 1;

        var page = new GameObject($"Page{pageIndex}").AddComponent<RectTransform>();
        page.transform.SetParent(Container);
        page.transform.localScale = Vector3.one;
        page.gameObject.AddComponent<CustomGrid>();
        page.anchorMax = new Vector2(0, 1);
        page.anchorMin = new Vector2(0, 1);

        Template.transform.SetParent(page);
        Template.transform.localScale = Vector3.one;
        Items.Add(Template.GetComponent<ShopSaleItem>());

        for (int i = 0; i < len; i++)
        {
            GameObject go = Instantiate(Template, page);
            go.transform.localScale = Vector3.one;
            Items.Add(go.GetComponent<ShopSaleItem>());
            index += 1;

            // A page holds four items: after the fourth, index resets and a new page is made. The
            // i < len - 1 check stops an empty page from being made after the last clone; with 8
            // entries (len 7) the second page fills at i = 6, the last pass, so no third page is
            // created.
            if (index >= 4 && i < len - 1)
            {
                pageIndex += 1;
                index = 0;

                page = new GameObject($"Page{pageIndex}").AddComponent<RectTransform>();
                page.transform.SetParent(Container);
                page.transform.localScale = Vector3.one;
                page.gameObject.AddComponent<CustomGrid>();
                page.anchorMax = new Vector2(0, 1);
                page.anchorMin = new Vector2(0, 1);
            }
        }

        // Item i is matched to Sale entry i and gets i as its ShopItemBase Index.
        len = Items.Count;
        for (int i = 0; i < len; i++)
        {
            var item = Items[i];
            item.GetComponent<ShopItemBase>().Index = i;

            var name = item.transform.Find("Name").GetComponent<Text>();
            name.text = list[i].Name;

            var price = item.transform.Find("Price").GetComponent<Text>();
            // Every item shows the same fixed text in its Price field rather than a price from the
            // data.
            price.text = "看视频广告免费领取";

            var icon = item.transform.Find("Icon").GetComponent<Image>();
            icon.sprite = list[i].Icon;
            icon.SetNativeSize();
        }

        // Layout runs only after all items are parented; every child of Container must carry a
        // CustomGrid.
        foreach (RectTransform child in Container)
        {
            child.GetComponent<CustomGrid>().UpdateUiWithParam(30, -10, 20);
        }
    }
}
