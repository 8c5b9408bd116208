/*
 * Upgrade screen for weapons and armors, which share one set of item slots. Start reads the saved
 * upgrade and shop data, clones the first slot up to the longer of the two lists, and opens the
 * first tab. Each tab load shows only unlocked entries and selects the first of them. Selecting a
 * slot fills the info panel with the next level's description and soul price. The upgrade button
 * spends those souls, raises and saves the level, and refreshes the panel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePage : PageBase
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened page.
    /// </summary>
    public static UpgradePage Instance;
    /// <summary>
    /// Decides whether the shared slots and the info panel refer to weapons or armors; LoadWeapons
    /// and LoadArmors set it.
    /// </summary>
    private UpgradeType _upgradeType;
    /// <summary>
    /// Slot currently tinted with _selectColor; it drives only the highlight, not which data is
    /// upgraded.
    /// </summary>
    private int _curSelectIndex;
    /// <summary>
    /// Title text for the weapon load (index 0) and the armor load (index 1).
    /// </summary>
    private List<string> _title = new List<string>() { "武器", "盔甲" };

    [SerializeField] private Color _selectColor;
    [SerializeField] private Color _deselectColor;

    [Header("UI References")]
    public List<ShopTabButton> Tabs;
    public List<ShopGroup> Contents;
    public Text TxtTitle;
    public GameObject TitleNext;
    public RectTransform ContainerItems;

    [Header("Animation Reference")]
    [SerializeField] private RectTransform _topRect;
    [SerializeField] private RectTransform _bottomRect;
    [SerializeField] private RectTransform _btnBack;

    [Header("UPGRADE INFOR REFRERENCES")]
    public Text TxtName;
    public Text TxtPrice;
    public Text TxtDescription;
    public Button BtnUpgrade;
    public Image IconView;
    public UpgradeLevelProgress Progress;

    [HideInInspector] public UpgradeData UData;
    [HideInInspector] public ShopData SData;
    [HideInInspector] public ShopTabButton CurTab;
    [HideInInspector] public List<UpgradeItem> Items;
    [HideInInspector] public PageBase PreviousPage;

    [Header("New combo")]
    [SerializeField] private RectTransform _newComboRect;
    [SerializeField] private CanvasGroup _newComboCanvasGroup;
    /// <summary>
    /// Data index shown in the info panel and raised by the upgrade button; ShowWeaponInfor and
    /// ShowArmorInfor set it.
    /// </summary>
    private int _indexSelected;
    /// <summary>
    /// Price of the next level; it is refreshed only below level 10, and at level 10 the button is
    /// disabled instead.
    /// </summary>
    private int _upgradePrice;

    public override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    private void OnEnable()
    {
        // Replays the entry animation every time the page is enabled.
        ShowAnimation();
    }

    private void ShowAnimation()
    {
        // Top and bottom bars start 200 units outside and slide back over 0.3 s; the back button
        // scales in only after the bottom bar finishes.
        _btnBack.localScale = Vector3.zero;
        _topRect.anchoredPosition = new Vector2(0, 200);
        _topRect.DOAnchorPosY(0, 0.3f);

        _bottomRect.anchoredPosition = new Vector2(0, -200);
        _bottomRect.DOAnchorPosY(0, 0.3f).OnComplete(() => _btnBack.DOScale(1, 0.2f));
    }

    private void Start()
    {
        UData = GameData.Instance.UpgradeData;
        SData = GameData.ShopData;
        BtnUpgrade.onClick.AddListener(OnButtonUpgradeClick);

        // Slots must exist before OnSelectTab, because the tab loads index Items directly.
        HideAll();
        InstanceItemsUi();
        OnSelectTab(Tabs[0]);
    }

    private void InstanceItemsUi()
    {
        Items.Clear();
        // One slot per entry of the longer list; for example, 6 weapons and 4 armors give 6 slots:
        // the template plus 5 clones, with Index values 0 to 5.
        int itemCount = Mathf.Max(UData.Weapons.Count, UData.Armors.Count);

        // The container's first child is reused as slot 0, which is why one fewer clone is made.
        GameObject template = ContainerItems.transform.GetChild(0).gameObject;
        Items.Add(template.GetComponent<UpgradeItem>());
        Items[0].Index = 0;
        itemCount -= 1;

        for (int i = 0; i < itemCount; i++)
        {
            var itemGo = Instantiate(template, ContainerItems);
            Items.Add(itemGo.GetComponent<UpgradeItem>());
            Items[i + 1].Index = i + 1;
        }
    }

    public void OnSelectTab(ShopTabButton tab)
    {
        // Picking the current tab again skips the reload and only plays the click sound; CurTab is
        // null on the first call.
        if (CurTab != tab)
        {
            if (CurTab != null)
            {
                CurTab.SetDeactive();
            }

            CurTab = tab;
            CurTab.SetActive();

            // TabIndex 0 loads weapons, and any other value loads armors.
            if (CurTab.TabIndex == 0)
                LoadWeapons();
            else
                LoadArmors();
        }

        SoundController.Instance.SoundButtonClick();
    }

    public void LoadWeapons()
    {
        bool haveUnlockedWeapons = false;
        int first = 0;
        _upgradeType = UpgradeType.Weapon;
        TxtTitle.text = _title[0];

        int count = UData.Weapons.Count;
        for (int i = 0; i < count; i++)
        {
            if (UData.Weapons[i].Unlocked)
            {
                var item = Items[i];
                item.gameObject.SetActive(true);
                item.Icon.sprite = SData.Weapons[i].Icon;
                // Unlocked icons are scaled to a height of 80.
                GameHelper.SetSizeFollowHeight(item.Icon, 80);
                
                if (!haveUnlockedWeapons) first = i;
                haveUnlockedWeapons = true;
            }
            else
            {
                Items[i].gameObject.SetActive(false);
            }
        }

        // When armors outnumber weapons, the extra slots at the end are hidden.
        if (Items.Count > count)
        {
            for (int i = Items.Count - 1; i >= count; i--)
            {
                Items[i].gameObject.SetActive(false);
            }
        }

        // The info panel is refreshed from the first unlocked slot; with none, upgrading is off.
        if (haveUnlockedWeapons)
        {
            Items[first].OnClick();
        }
        else
        {
            BtnUpgrade.interactable = false;
            TitleNext.SetActive(false);
            TxtName.text = TxtDescription.text = string.Empty;
        }

        // Every tab load moves the highlight back to the first unlocked slot.
        Items[_curSelectIndex].GetComponent<Image>().color = _deselectColor;
        // With nothing unlocked, first stays 0, so the highlight goes to slot 0.
        Items[first].GetComponent<Image>().color = _selectColor;
        _curSelectIndex = first;
    }

    public void LoadArmors()
    {
        bool haveUnlockedArmors = false;
        int first = 0;
        _upgradeType = UpgradeType.Armor;
        TxtTitle.text = _title[1];

        // Mirrors LoadWeapons using the armor lists.
        int count = UData.Armors.Count;
        for (int i = 0; i < count; i++)
        {
            if (UData.Armors[i].Unlocked)
            {
                var item = Items[i];
                item.gameObject.SetActive(true);
                item.Icon.sprite = SData.Armors[i].Icon;
                GameHelper.SetSizeFollowHeight(item.Icon, 80);

                if (!haveUnlockedArmors) first = i;
                haveUnlockedArmors = true;
            }
            else
            {
                Items[i].gameObject.SetActive(false);
            }
        }

        if (Items.Count > count)
        {
            for (int i = Items.Count - 1; i >= count; i--)
            {
                Items[i].gameObject.SetActive(false);
            }
        }

        if (haveUnlockedArmors)
        {
            Items[first].OnClick();
        }
        else
        {
            BtnUpgrade.interactable = false;
            TitleNext.SetActive(false);
            TxtName.text = TxtDescription.text = string.Empty;
        }

        Items[_curSelectIndex].GetComponent<Image>().color = _deselectColor;
        Items[first].GetComponent<Image>().color = _selectColor;
        _curSelectIndex = first;
    }

    public void HideAll()
    {
        // Runs once per entry of Contents, so Tabs needs at least as many entries.
        for (int i = 0; i < Contents.Count; i++)
        {
            Tabs[i].Init();
        }
    }

    public void OpenPage(PageBase prePage)
    {
        // Remembered so ButtonBackClick can return to it; opening the page some other way leaves
        // PreviousPage unset.
        PreviousPage = prePage;
        Show();
    }

    public void ButtonBackClick()
    {
        Hide();
        PreviousPage.Show();
        SoundController.Instance.SoundButtonClick();
    }

    public void OnItemUpgradeClick(int index)
    {
        SoundController.Instance.SoundButtonClick();
        // The highlight moves only when the slot changes, but the info panel is refreshed on every
        // click.
        if (index != _curSelectIndex)
        {
            Items[_curSelectIndex].GetComponent<Image>().color = _deselectColor;
            Items[index].GetComponent<Image>().color = _selectColor;
            _curSelectIndex = index;
        }

        // The loaded tab's type, not the slot, decides which list is read.
        if (_upgradeType == UpgradeType.Weapon)
        {
            ShowWeaponInfor(index);
        }
        else
        {
            ShowArmorInfor(index);
        }
    }

    private void OnButtonUpgradeClick()
    {
        SoundController.Instance.SoundButtonClick();
        // Uses the price cached by the last info refresh for _indexSelected.
        if (GameData.CanBuyWithSoul(_upgradePrice, this))
        {
            GameData.SubNumSouls(_upgradePrice);

            if (_upgradeType == UpgradeType.Weapon)
            {
                GameData.Instance.UpgradeData.Weapons[_indexSelected].Level++;
                GameData.Instance.UpgradeData.SaveWeaponsUpgradeData();
                // Refreshing the panel shows the next price, or disables the button once the new
                // level reaches 10.
                ShowWeaponInfor(_indexSelected);
                // Read after the increment, so buying level 1 or level 3 shows the new combo
                // notice; this happens for weapons only.
                int curLevel = GameData.Instance.UpgradeData.Weapons[_indexSelected].Level;
                if (curLevel == 1 || curLevel == 3)
                {
                    ShowUpgradeNotify();
                }

                Firebase.Analytics.FirebaseAnalytics.LogEvent(
                    Firebase.Analytics.FirebaseAnalytics.EventSelectContent,
                    new Firebase.Analytics.Parameter[] {
                        new Firebase.Analytics.Parameter(
                            Firebase.Analytics.FirebaseAnalytics.ParameterItemId, _indexSelected),
                        new Firebase.Analytics.Parameter(
                            Firebase.Analytics.FirebaseAnalytics.ParameterItemName, "weapon" + _indexSelected),
                        new Firebase.Analytics.Parameter("level", curLevel)
            });
            }
            else
            {
                GameData.Instance.UpgradeData.Armors[_indexSelected].Level++;
                GameData.Instance.UpgradeData.SaveArmorsUpgradeData();
                // Armor upgrades refresh the panel and log the event, but show no notice.
                ShowArmorInfor(_indexSelected);
                int curLevel = GameData.Instance.UpgradeData.Armors[_indexSelected].Level;

                Firebase.Analytics.FirebaseAnalytics.LogEvent(
                    Firebase.Analytics.FirebaseAnalytics.EventSelectContent,
                    new Firebase.Analytics.Parameter[] {
                        new Firebase.Analytics.Parameter(
                            Firebase.Analytics.FirebaseAnalytics.ParameterItemId, _indexSelected),
                        new Firebase.Analytics.Parameter(
                            Firebase.Analytics.FirebaseAnalytics.ParameterItemName, "armor" + _indexSelected),
                        new Firebase.Analytics.Parameter("level", curLevel)
            });
            }
        }
    }

    public void ShowWeaponInfor(int index)
    {
        _indexSelected = index;
        TxtName.text = SData.Weapons[index].Name;
        IconView.sprite = SData.Weapons[index].Icon;
        GameHelper.SetSizeFollowHeight(IconView, 80);

        // get current level
        var currentLevel = UData.Weapons[index].Level;
        Progress.UpdateLevel(currentLevel);

        // Level 10 is the cap: the button and the next-level title are turned off.
        if (currentLevel >= 10)
        {
            BtnUpgrade.interactable = false;
            TitleNext.SetActive(false);
            TxtDescription.text = string.Empty;
        }
        else
        {
            var current = GameData.Instance.UpgradeData.Weapons[index].Level;
            // Levels is indexed by level, so level 2 reads Levels[3] for the description and the
            // soul price.
            var data = GameData.UpgradeLevelData.Weapons[index].Levels[current + 1];

            TxtDescription.text = data.Description;
            _upgradePrice = data.Soul;
            TxtPrice.text = _upgradePrice.ToString();

            BtnUpgrade.interactable = true;
            TitleNext.SetActive(true);
        }
    }

    public void ShowArmorInfor(int index)
    {
        _indexSelected = index;
        TxtName.text = SData.Armors[index].Name;
        IconView.sprite = SData.Armors[index].Icon;
        // Unlike weapons, the armor icon keeps its native size instead of being fitted to a height
        // of 80.
        IconView.SetNativeSize();

        // get current level
        var currentLevel = UData.Armors[index].Level;
        Progress.UpdateLevel(currentLevel);

        if (currentLevel >= 10)
        {
            BtnUpgrade.interactable = false;
            TitleNext.SetActive(false);
            TxtDescription.text = string.Empty;
        }
        else
        {
            var current = GameData.Instance.UpgradeData.Armors[index].Level;
            var data = GameData.UpgradeLevelData.Armors[index].Levels[current + 1];

            TxtDescription.text = data.Description;
            _upgradePrice = data.Soul;
            TxtPrice.text = _upgradePrice.ToString();

            BtnUpgrade.interactable = true;
            TitleNext.SetActive(true);
        }
    }

    void ShowUpgradeNotify()
    {
        _newComboCanvasGroup.gameObject.SetActive(true);
        // Killing running tweens lets a second upgrade restart the notice cleanly.
        _newComboCanvasGroup.DOKill();
        _newComboRect.DOKill();
        _newComboRect.localScale = new Vector3(1f, 0f);
        _newComboRect.DOScale(1f, 0.3f);
        _newComboCanvasGroup.alpha = 0f;
        // The notice grows from zero height over 0.3 s and fades in over 0.5 s; after that it
        // waits 2 s, then rises 100 units and fades out over 0.3 s before deactivating.
        _newComboCanvasGroup.DOFade(1f, 0.5f).OnComplete(() =>
        {
            _newComboRect.DOAnchorPosY(100f, 0.3f).SetDelay(2f);
            _newComboCanvasGroup.DOFade(0f, 0.3f).OnComplete(() =>
            {
                _newComboCanvasGroup.gameObject.SetActive(false);
            }).SetDelay(2f);
        });
        // The position is reset when the method is called, before the delayed rise starts, so
        // every notice begins at the centre.
        _newComboRect.anchoredPosition = Vector2.zero;
    }
}
