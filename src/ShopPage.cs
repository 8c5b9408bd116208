/*
 * A singleton shop page with tabs. Tab buttons and content groups are paired through TabIndex,
 * which indexes into Contents. Awake resets every tab to inactive, and the first Start selects
 * Tabs[1] unless OpenSoulShop has already chosen a tab. The static IsDataChanged flag makes the
 * next enable refresh the weapon and armor groups. Back returns to the page recorded by OpenPage.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ShopPage : PageBase
{
    public static ShopPage Instance;
    public static bool IsDataChanged;

    [Header("UI References")]
    public List<ShopTabButton> Tabs;
    public List<ShopGroup> Contents;
    [HideInInspector]
    public ShopTabButton CurTab;
    public SaleGroup SaleGroup;
    public WeaponsGroup WeaponsGroup;
    public ArmorGroup ArmorGroup;
    public SoulGroup SoulGroup;
    [HideInInspector]
    public PageBase PreviousPage;
    [SerializeField]
    [Header("Animation Reference")]
    private RectTransform _topRect;
    [SerializeField]
    private RectTransform _bottomRect;
    [SerializeField]
    private RectTransform _btnBack;

    /// <summary>
    /// _isLoaded stops Start's default tab from replacing the soul tab when OpenSoulShop runs
    /// first.
    /// </summary>
    private bool _isLoaded = false;
    public override void Awake()
    {
        base.Awake();
        Instance = this;
        HideAll();
    }
    // Use this for initialization
    void Start()
    {
        if (!_isLoaded)
        {
            _isLoaded = true;
            OnSelectTab(Tabs[1]);
        }
    }

    private void OnEnable()
    {
        ShowAnimation();
        if (IsDataChanged)
        {
            // The flag is cleared before the refresh; only the weapon and armor groups are
            // updated, not the sale or soul groups.
            IsDataChanged = false;
            WeaponsGroup.UpdateState();
            ArmorGroup.UpdateState();
        }
    }

    private void ShowAnimation()
    {
        _btnBack.localScale = Vector3.zero;
        _topRect.anchoredPosition = new Vector2(0f, 200f);
        _topRect.DOAnchorPosY(0f, 0.3f);
        _bottomRect.anchoredPosition = new Vector2(0f, -200f);
        // The back button scales in only after the bottom bar lands, 0.3 s for the slide and then
        // 0.2 s for the scale.
        _bottomRect.DOAnchorPosY(0f, 0.3f).OnComplete(
            () =>
            {
                _btnBack.DOScale(1f, 0.2f);
            });
    }

    public override void Show()
    {
        base.Show();
        // Moving to last sibling draws the shop above the other pages under the same parent.
        transform.SetAsLastSibling();
    }

    public void OpenPage(PageBase prePage)
    {
        PreviousPage = prePage;
        Show();
    }

    public void OpenSoulShop()
    {
        _isLoaded = true;
        if (!gameObject.activeInHierarchy)
        {
            Show();
        }
        OnSelectTab(Tabs[3]);
    }

    public void HideAll()
    {
        // The loop is bounded by Contents.Count, so Tabs needs at least as many entries as
        // Contents.
        for (int i = 0; i < Contents.Count; ++i)
        {
            Tabs[i].Init();
            Contents[i].gameObject.SetActive(false);
        }
    }

    public void OnSelectTab(ShopTabButton tab)
    {

        // Selecting the tab that is already current changes nothing except the click sound.
        if (CurTab != tab)
        {
            if (CurTab != null)
            {
                CurTab.SetDeactive();
                // The content group is chosen by the tab's TabIndex, not by its position in Tabs.
                Contents[CurTab.TabIndex].gameObject.SetActive(false);
            }
            CurTab = tab;
            CurTab.SetActive();
            Contents[CurTab.TabIndex].gameObject.SetActive(true);
        }
        SoundController.Instance.SoundButtonClick();
    }

    public void ButtonBackClick()
    {
        Hide();
        if (PreviousPage != null)
        {
            PreviousPage.Show();
            // Cleared so that a later back press reopens nothing unless OpenPage sets a page
            // again.
            PreviousPage = null;
        }
        SoundController.Instance.SoundButtonClick();
    }
}
