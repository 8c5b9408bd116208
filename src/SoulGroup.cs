/*
 * Builds the soul shop. Start lays out one item for every soul pack except the last, in pages of
 * four under Container, and then fills the separate BigItem with the last pack. Items collects the
 * template and its clones in creation order, which is also the order in which Index values and
 * labels are assigned from GameData.ShopData.Soul. Each time the group is enabled, the entries in
 * Items are shown with the base class animation.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SoulGroup : ShopGroup
{
    [Header("ARMORS")]
    public RectTransform Container;
    public GameObject Template;
    public List<ShopSoulItem> Items;
    public ShopSoulItem BigItem;
    void Start()
    {
       
        InitSoulGroup();
        SetBigBuy();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Unity calls OnEnable before Start on first activation, so the animated list is whatever
        // Items held at that moment; later enables see the built list.
        ShowItemWithAnimation(Items.Select(s => s.transform).ToList());
    }

    void SetBigBuy()
    {
        var souls = GameData.ShopData.Soul;
        // The last pack is reserved for the big item, and InitSoulGroup stops one short of it.
        BigItem.Index = souls.Count - 1;
        BigItem.transform.Find("Name").GetComponent<Text>().text = souls[BigItem.Index].Name;
        var tImg = BigItem.transform.Find("Icon").GetComponent<Image>();
        tImg.sprite = souls[BigItem.Index].Icon;
        tImg.SetNativeSize();
        BigItem.transform.Find("ButtonBuy").Find("TxtDolar").GetComponent<Text>().text ="看广告领取";
    }
    void InitSoulGroup()
    {
        //1 Init page
       
        int curIndexInPage = 1;
        int pageIndex = 0;
        var souls = GameData.ShopData.Soul;
        // Count - 2 clones plus the template give Count - 1 items, which leaves the last pack for
        // BigItem; the page counter starts at 1 because the template already sits on the first
        // page.
        int indexMax = souls.Count - 2;
        RectTransform curPage = new GameObject("Page" + pageIndex).AddComponent<RectTransform>();
        curPage.transform.SetParent(Container);
        curPage.transform.localScale = Vector3.one;
        curPage.gameObject.AddComponent<CustomGrid>();
        curPage.anchorMax = new Vector2(0, 1);
        curPage.anchorMin = new Vector2(0, 1);
        Template.transform.SetParent(curPage);
        Template.transform.localScale = Vector3.one;
        Items.Add(Template.GetComponent<ShopSoulItem>());

        for (int i = 0; i < indexMax; i++)
        {
            var go = Instantiate(Template, curPage);
            go.transform.localScale = Vector3.one;
            Items.Add(go.GetComponent<ShopSoulItem>());
            curIndexInPage++;
            // A new page opens after the fourth item, except on the last iteration, so no empty
            // page is left. With 10 packs, indexMax is 8 and the pages get 4, 4 and 1 items, 9 in
            // all.
            if (curIndexInPage >= 4 && i < indexMax - 1)
            {
                pageIndex++;
                // The counter resets to 0 because the next clone is counted on increment, so each
                // new page again holds four.
                curIndexInPage = 0;
                curPage = new GameObject("Page" + pageIndex).AddComponent<RectTransform>();
                curPage.transform.SetParent(Container);
                curPage.transform.localScale = Vector3.one;
                curPage.gameObject.AddComponent<CustomGrid>();
                curPage.anchorMax = new Vector2(0, 1);
                curPage.anchorMin = new Vector2(0, 1);
            }
        }

        // Indices follow creation order, so Items[i] shows souls[i].
        indexMax = Items.Count;
        for (int i = 0; i < indexMax; i++)
        {
            Component item = Items[i];
            item.GetComponent<ShopItemBase>().Index = i;
            item.transform.Find("Name").GetComponent<Text>().text = souls[i].Name;
            var tImage = item.transform.Find("Icon").GetComponent<Image>();
            tImage.sprite = souls[i].Icon;
            tImage.SetNativeSize();
            item.transform.Find("ButtonBuy").Find("TxtDolar").GetComponent<Text>().text ="看广告领取";
        }

        foreach (RectTransform child in Container.transform)
        {
            // Every child of Container must carry a CustomGrid, or GetComponent returns null here.
            child.GetComponent<CustomGrid>().UpdateUiWithParam(25, 10, 30);
        }
    }
}
