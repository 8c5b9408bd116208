/*
 * Creates the slots once in Start by cloning each template up to the shop's item count, then marks
 * each slot as equipped, owned or for sale from the upgrade data. Other code sets IsDataChanged so
 * that the states are refreshed the next time the page is enabled; the Play and Back buttons start
 * the game or return to the zone page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The loadout before a level: one StartItem per shop weapon and armor, built from the templates.
public class StartPage : PageBase
{
    public static int CurWeaponquipped;
    public static bool IsDataChanged;

    public GameObject WeaponTemplate;
    public GameObject ArmorTemplate;
    public List<StartItem> WeaponsUi = new List<StartItem>();
    public List<StartItem> ArmorsUi = new List<StartItem>();

    private void Start()
    {
        CreateItems(WeaponsUi, WeaponTemplate, StartItemType.Weapon);
        CreateItems(ArmorsUi, ArmorTemplate, StartItemType.Armor);
        UpdateStates();
    }

    private void OnEnable()
    {
        // The check on WeaponsUi.Count skips the refresh when OnEnable runs before Start has built
        // the slots; the flag then stays set, and Start's own UpdateStates covers that first
        // showing.
        if (IsDataChanged && WeaponsUi.Count > 0)
        {
            IsDataChanged = false;
            UpdateStates();
        }
    }

    private void CreateItems(List<StartItem> items, GameObject template, StartItemType type)
    {
        var data = GameData.ShopData;
        bool isWeapon = type == StartItemType.Weapon;
        int count = isWeapon ? data.Weapons.Count : data.Armors.Count;

        // The template itself is the first slot, so only count - 1 copies are made: with a count
        // of 3, the slots are the template plus two clones.
        items.Add(template.GetComponent<StartItem>());
        for (int i = 1; i < count; i++)
        {
            var go = Instantiate(template, template.transform.parent);
            go.transform.localScale = Vector3.one;
            items.Add(go.GetComponent<StartItem>());
        }

        for (int i = 0; i < count; i++)
        {
            var item = items[i];
            item.Index = i;
            item.ItemType = type;
            // No state yet, so UpdateStates sets every item once.
            item.State = -1;
            item.transform.Find("Name").GetComponent<Text>().text = isWeapon ? data.Weapons[i].Name : data.Armors[i].Name;
            var icon = item.transform.Find("Icon").GetComponent<Image>();
            icon.sprite = isWeapon ? data.Weapons[i].Icon : data.Armors[i].Icon;
            icon.SetNativeSize();
        }
    }

    // 0 equipped, 1 owned, 2 for sale. An item is updated only when its state changes, as
    // StartItem.UpdateState removes the unit icon once.
    private void UpdateStates()
    {
        var data = GameData.Instance.UpgradeData;
        CurWeaponquipped = data.CurWeaponquipped;
        for (int i = 0; i < WeaponsUi.Count; i++)
        {
            // Slot i is matched to upgrade entry i, so the upgrade lists must be at least as long
            // as the shop lists.
            SetState(WeaponsUi[i], data.Weapons[i].Unlocked, i == data.CurWeaponquipped);
        }
        for (int i = 0; i < ArmorsUi.Count; i++)
        {
            SetState(ArmorsUi[i], data.Armors[i].Unlocked, i == data.CurArmorEquipped);
        }
    }

    private static void SetState(StartItem item, bool unlocked, bool equipped)
    {
        // An item that is not unlocked shows as for sale even when its index is the equipped one.
        int state = !unlocked ? 2 : equipped ? 0 : 1;
        if (item.State != state)
        {
            item.UpdateState(state);
        }
    }

    public void OnButtonPlayClick()
    {
        SoundController.Instance.SoundButtonClick();
        GameController.Instance.StartGame();
    }

    public void OnButtonBackClick()
    {
        SoundController.Instance.SoundButtonClick();
        Hide();
        PageManager.Instance.ZonePage.Show();
    }
}
