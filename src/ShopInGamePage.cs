/*
 * Builds and refreshes the in-game shop page. Start lays out the consumable items from Data and
 * builds the weapon grid from GameData.ShopData.Weapons. In that grid, each weapon's UI state is
 * read from the saved upgrade data. OnEnable then resyncs those states with changes made
 * elsewhere. Show and Hide swap the page with the control page and toggle the coin and soul
 * displays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopInGamePage : PageBase
{
    /// <summary>
    /// Set externally when unlock data may have changed, and consumed and cleared on the next
    /// OnEnable.
    /// </summary>
    public static bool IsDataChanged;
    public GameObject ItemPrefab;
    public GameObject RewardPrefab;
    public Transform ItemsContain;
    public Transform WeaponContain;
    public ShopData Data;
    public GameObject WeaponTemplate;
    public List<ShopInGameWeaponItem> WeaponsUi;
    /// <summary>
    /// Cached equipped-weapon index, which OnEnable compares against the saved value to know which
    /// two entries to restate.
    /// </summary>
    public static int CurWeaponquipped;

    private void Start()
    {
        CurWeaponquipped = GameData.Instance.UpgradeData.CurWeaponquipped;
        InitWeaponsGroup();
        InitItems();
    }

    private void OnEnable()
    {
        // IsDataChanged is part of the loop condition, so the loop is skipped entirely when it is
        // false. Otherwise, entries still in state 2 whose weapon is now unlocked move to state 1.
        for (int i = 0; IsDataChanged && i < WeaponsUi.Count; i++)
        {
            if (WeaponsUi[i].State == 2 && GameData.Instance.UpgradeData.Weapons[i].Unlocked)
            {
                WeaponsUi[i].UpdateState(1);
            }
        }
        IsDataChanged = false;
        // When the equipped weapon changed, the old entry drops to state 1 and the new one goes to
        // state 0.
        if (WeaponsUi.Count > 0 && GameData.Instance.UpgradeData.CurWeaponquipped != CurWeaponquipped)
        {
            WeaponsUi[CurWeaponquipped].UpdateState(1);
            WeaponsUi[GameData.Instance.UpgradeData.CurWeaponquipped].UpdateState(0);
            CurWeaponquipped = GameData.Instance.UpgradeData.CurWeaponquipped;
        }
    }

    public override void Show()
    {
        base.Show();
        PageManager.Instance.ControlPage.Hide();
        PageManager.Instance.NumberCoinObj.SetActive(true);
        PageManager.Instance.GamePage.SoulBg.SetActive(false);
    }

    public override void Hide()
    {
        // The coin display is hidden before the base Hide, and the control page is shown after it,
        // mirroring Show in reverse.
        PageManager.Instance.NumberCoinObj.SetActive(false);
        base.Hide();
        PageManager.Instance.ControlPage.Show();
        PageManager.Instance.GamePage.SoulBg.SetActive(true);
    }

    private void InitItems()
    {
        var items = new List<ShopInGameItemItem>();
        // The ItemPrefab reference itself serves as the first entry, so only Count - 1 copies are
        // instantiated into ItemsContain.
        items.Add(ItemPrefab.GetComponent<ShopInGameItemItem>());

        for (int i = 0; i < Data.Items.Count - 1; i++)
        {
            items.Add(Instantiate(ItemPrefab, ItemsContain).GetComponent<ShopInGameItemItem>());
        }

        for (int i = 0; i < Data.Items.Count; i++)
        {
            var item = items[i];
            item.transform.localScale = Vector3.one;
            item.transform.Find("Button").Find("Text").GetComponent<Text>().text = Data.Items[i].Name;
            item.transform.Find("Button").Find("Value").GetComponent<Text>().text = Data.Items[i].SoulPrice.ToString();
            item.transform.Find("Icon").GetComponent<Image>().sprite = Data.Items[i].Icon;
            item.transform.Find("Icon").GetComponent<Image>().SetNativeSize();
        }

        int spaceX = 10;
        int spaceY = 10;

        // Positions every child of ItemsContain as a diagonal stack. Child i is shifted 10*i left
        // and i*(height+10) down, so with height 100, child 2 lands at (-20, -220).
        for (int i = 0; i < ItemsContain.childCount; i++)
        {
            var rectTrans = ItemsContain.GetChild(i).GetComponent<RectTransform>();
            rectTrans.anchoredPosition = new Vector2(-spaceX * i, (-i) * rectTrans.rect.height - spaceY * i);
        }
    }

    private void InitWeaponsGroup()
    {
        // count starts at 1 because the template already fills the first slot.
        int count = 1;
        int pageIndex = 0;

        var data = GameData.ShopData.Weapons;
        int limit = data.Count - 1;
        var page = new GameObject("Page" + pageIndex).AddComponent<RectTransform>();
        page.transform.SetParent(WeaponContain);
        page.transform.localScale = Vector3.one;
        page.gameObject.AddComponent<CustomGrid>();
        page.anchorMax = new Vector2(0f, 1f);
        page.anchorMin = new Vector2(0f, 1f);

        // The template is moved into the first page and becomes weapon 0, so only data.Count - 1
        // clones are made.
        WeaponTemplate.transform.SetParent(page);
        WeaponTemplate.transform.localScale = Vector3.one;
        WeaponsUi.Add(WeaponTemplate.GetComponent<ShopInGameWeaponItem>());

        for (int i = 0; i < limit; i++)
        {
            var go = Instantiate(WeaponTemplate, page);
            go.transform.localScale = Vector3.one;
            WeaponsUi.Add(go.GetComponent<ShopInGameWeaponItem>());

            count++;
            // A page is closed at six entries, and the i < limit - 1 check keeps an empty trailing
            // page from being made when the last weapon fills one. With 12 weapons the pages hold
            // 6 and 6.
            if (count >= 6 && i < limit - 1)
            {
                pageIndex++;
                count = 0;
                page = new GameObject("Page" + pageIndex).AddComponent<RectTransform>();
                page.transform.SetParent(WeaponContain);
                page.transform.localScale = Vector3.one;
                page.gameObject.AddComponent<CustomGrid>();
                page.anchorMax = new Vector2(0f, 1f);
                page.anchorMin = new Vector2(0f, 1f);
            }
        }

        limit = WeaponsUi.Count;
        for (int i = 0; i < limit; i++)
        {
            var item = WeaponsUi[i];
            // Indices follow creation order, so UI entry i matches data[i] and the saved
            // Weapons[i].
            item.GetComponent<ShopItemBase>().Index = i;

            item.transform.Find("Name").GetComponent<Text>().text = data[i].Name;
            var icon = item.transform.Find("Icon").GetComponent<Image>();
            icon.sprite = data[i].Icon;
            icon.SetNativeSize();

            // States used here: 0 for the unlocked and equipped weapon, 1 for other unlocked
            // weapons, 2 for locked ones.
            if (GameData.Instance.UpgradeData.Weapons[i].Unlocked)
            {
                if (GameData.Instance.UpgradeData.CurWeaponquipped == i)
                {
                    item.UpdateState(0);
                }
                else
                {
                    item.UpdateState(1);
                }
            }
            else
            {
                // A weapon with no soul price and no dollar price is marked unlocked in the save
                // data and loses its buy button. One with only a dollar price has its currency
                // icon removed and the price replaced by a fixed caption. Otherwise the soul price
                // is shown.
                if (data[i].SoulPrice == 0)
                {
                    if (data[i].DolarPrice == 0)
                    {
                        GameData.Instance.UpgradeData.Weapons[i].Unlocked = true;
                        Destroy(item.transform.Find("BtnBuy").gameObject);
                    }
                    else
                    {
                        Destroy(item.transform.Find("UnitIcon").gameObject);
                        item.transform.Find("BtnBuy").Find("TxtPrice").GetComponent<Text>().text = "看广告领取";
                    }
                }
                else
                {
                    item.transform.Find("BtnBuy").Find("TxtPrice").GetComponent<Text>().text = data[i].SoulPrice.ToString();
                }
                item.UpdateState(2);
            }
        }

        // Every child of WeaponContain is expected to be a page carrying a CustomGrid, and the
        // grids are laid out only after all entries exist.
        foreach (RectTransform child in WeaponContain)
        {
            child.GetComponent<CustomGrid>().UpdateUiWithParam(20, 10, 30);
        }
    }

    public void OnButtonBackClick()
    {
        SoundController.Instance.SoundButtonClick();
        Hide();
    }

    /// <summary>
    /// Rebuilds the item list from scratch with a reward entry first, then one entry per item. The
    /// reward takes index 0 in the same diagonal layout, which shifts every item down one step.
    /// </summary>
    public void CreateItemsUi()
    {
        GameHelper.RemoveAllChildOnEditor(ItemsContain);
        var reward = Instantiate(RewardPrefab, ItemsContain);
        reward.transform.localScale = Vector3.one;

        for (int i = 0; i < Data.Items.Count; i++)
        {

            var item = Instantiate(ItemPrefab, ItemsContain);
            item.transform.localScale = Vector3.one;
            item.transform.Find("Button").Find("Text").GetComponent<Text>().text = Data.Items[i].Name;
            item.transform.Find("Button").Find("Value").GetComponent<Text>().text = Data.Items[i].SoulPrice.ToString();
            item.transform.Find("Icon").GetComponent<Image>().sprite = Data.Items[i].Icon;
            item.transform.Find("Icon").GetComponent<Image>().SetNativeSize();
        }

        int spaceX = 10;
        int spaceY = 10;

        for (int i = 0; i < ItemsContain.childCount; i++)
        {
            var rectTrans = ItemsContain.GetChild(i).GetComponent<RectTransform>();
            rectTrans.anchoredPosition = new Vector2(-spaceX * i, (-i) * rectTrans.rect.height - spaceY * i);
        }
    }
}
