/*
 * Runs the zone map: ten gate buttons laid along the current zone's DOTweenPath waypoints, joined
 * by a line and rotated connector images, with a title and a ZoneProgress indicator. Awake builds
 * the gates, Start marks open zones and lays out zone 0, and the next and previous buttons change
 * CurZoneIndex and lay the gates out again. Clicking an unlocked gate plays a selection pop, then
 * records the level and zone in GameController and swaps to StartPage. The shop, upgrade and back
 * buttons hide this page and open another.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ZonePage : PageBase
{
    public List<GateItem> Items = new List<GateItem>();
    public List<DOTweenPath> Paths = new List<DOTweenPath>();
    public List<Sprite> TitlesSprite = new List<Sprite>();

    public Image TitleImg;

    [Header("UI References")]
    [SerializeField] private RectTransform _topRect;
    [Header("UI References")]
    [SerializeField] private RectTransform _bottomRect;
    [Header("UI References")]
    [SerializeField] private RectTransform _btnBackRect;
    [Header("UI References")]
    [SerializeField] private RectTransform _btnUpgradeRect;
    [Header("UI References")]
    [SerializeField] private RectTransform _btnShopRect;
    
    public LineRenderer Line;
    public int GateItemRadius = 50;

    public int CurZoneIndex = 0;

    public ZoneProgress Progress;

    [Header("Gate Item")]
    public GameObject GateTemplate;
    public Sprite GateItemSelectSprite;
    public Sprite GateItemDeselectSprite;
    public Color GateItemSelectColor;
    public Color GateItemDeselectColor;
    public Color GateItemLockColor;
    public GameObject ObjSelection;

    public int CurGateSelected = 0;

    public override void Awake()
    {
        base.Awake();

        CreateGates();
    }

    void Start()
    {
        PageManager.Instance.NumberCoinObj.SetActive(true);
        CurZoneIndex = 0;
        InitProgress();

        UpdateGatePosition();
    }

    void CreateGates()
    {
        Transform parent = GateTemplate.transform.parent;
        
        // The template itself is gate 0, so with 9 copies there are ten gates, which
        // UpdateGatePosition assumes.
        Items.Add(GateTemplate.GetComponent<GateItem>());
        
        for (int i = 0; i < 9; i++)
        {
            Items.Add(Instantiate(GateTemplate, parent).GetComponent<GateItem>());
            
        }
    }

    void UpdateGatePosition()
    {
        Line.positionCount = 10;
        float dl = 0;
        
        var pos = Vector3.zero;

        // Each zone's path needs at least ten waypoints, one per gate.
        var wps = Paths[CurZoneIndex].wps;
		
        for (int i = 0; i < 10; i++)
        {
            pos.z = Items[i].transform.position.z;
            pos.x = wps[i].x;
            pos.y = wps[i].y;

            Items[i].transform.position = pos;
		    
            Line.SetPosition(i, pos);
            Items[i].DOKill();
            Items[i].transform.localScale = Vector3.zero;
            // Pops the gates in with staggered delays from 0 up to 0.45 seconds, in steps of 0.05.
            Items[i].transform.DOScale(1, 0.2f).SetEase(Ease.OutBack).SetDelay(dl);
            
            dl += 0.05f;
            
        }
        
        // Each connector belongs to the later gate and points back to gate i - 1; gate 0 has none,
        // so its connector is hidden below.
        for (int i = 1; i < 10; i++)
        {
            Vector3 v = Items[i - 1].transform.position - Items[i].transform.position;
            v.Normalize();

            float angle = GameHelper.GetAngle( v );
            
            Items[i].Connect.eulerAngles = new Vector3(0, 0, angle);
            
            // Offsets the connector by GateItemRadius toward the previous gate and shortens it by
            // two radii so it spans edge to edge; gates 300 apart with radius 50 give a 200-wide
            // connector 50 from this gate's centre.
            Items[i].Connect.anchoredPosition = (Items[i - 1].GetComponent<RectTransform>().anchoredPosition -
                                                 Items[i].GetComponent<RectTransform>().anchoredPosition).normalized * GateItemRadius;
		    
            Items[i].Connect.sizeDelta = new Vector2( Vector2.Distance(Items[i - 1].GetComponent<RectTransform>().anchoredPosition,
                Items[i].GetComponent<RectTransform>().anchoredPosition) - GateItemRadius * 2, Items[i].Connect.sizeDelta.y);
        }
        
        Items[0].Connect.gameObject.SetActive(false);

        Progress.SetSelect(CurZoneIndex);

        TitleImg.sprite = TitlesSprite[CurZoneIndex];
        TitleImg.SetNativeSize();

        // Scanning from the last gate down marks the furthest gate with state 1 or more; if none
        // qualifies, the marker is left as it was.
        for (int i = 9; i >= 0; --i)
        {
            if(GameData.Instance.ZonePageDt.GetGateInfor(CurZoneIndex, i).GateState >= 1)
            {
                FocusItem(i);
                return;
            }
        }
    }

    void InitProgress()
    {
        List<ZoneInfor> infos = GameData.Instance.ZonePageDt.ZoneData;

        for (int i = 0; i < infos.Count; i++)
        {
            Progress.SetActive(i, infos[i].IsOpen);
        }
    }

    void OnEnable()
    {
        // PageManager.Instance may not be set yet when this runs, so it is checked first.
        if(PageManager.Instance != null)
            PageManager.Instance.NumberCoinObj.SetActive(true);
        
        ShowAnimation();
    }

    void ShowAnimation()
    {
        _btnBackRect.localScale = Vector3.zero;
        _btnUpgradeRect.localScale = Vector3.zero;
        _btnShopRect.localScale = Vector3.zero;

        // The top and bottom bars slide in from 200 units out; the buttons pop in at 0.1, 0.2 and
        // 0.3 seconds, and only after the bottom bar lands.
        _topRect.anchoredPosition = new Vector2(0, 200f);
        _topRect.DOAnchorPosY(0, 0.3f);

        _bottomRect.anchoredPosition = new Vector2(0, -200);
        _bottomRect.DOAnchorPosY(0, 0.3f).OnComplete(() =>
        {
            _btnBackRect.DOScale(1, 0.2f).SetDelay(0.1f).SetEase(Ease.OutBack);
            _btnUpgradeRect.DOScale(1, 0.2f).SetDelay(0.2f).SetEase(Ease.OutBack);
            _btnShopRect.DOScale(1, 0.2f).SetDelay(0.3f).SetEase(Ease.OutBack);
        });
    }

    void RunShowLevelAnimation()
    {
        // Scales the children of the first path, whatever zone is shown, to 0.6 with the same
        // stagger as the gates.
        var path = Paths[0].transform;
        int childCount = path.childCount;

        Transform child;
        float dl = 0;

        for (int i = 0; i < childCount; i++)
        {
            child = path.GetChild(i);
            
            child.DOKill();
            child.localScale = Vector3.zero;
            child.DOScale(0.6f, 0.2f).SetEase(Ease.OutBack).SetDelay(dl);
            
            dl += 0.05f;
        }
    }

    public void ButtonShopClick()
    {
        PageManager.Instance.ZonePage.Hide();
        PageManager.Instance.ShopPage.OpenPage(this);
        SoundController.Instance.SoundButtonClick();    
    }

    public void ButtonBackClick()
    {
        PageManager.Instance.NumberCoinObj.SetActive(false);
        PageManager.Instance.ZonePage.Hide();
        PageManager.Instance.MainMenuPage.Show();
        SoundController.Instance.SoundButtonClick();
    }

    public void ButtonUpgradeClick()
    {
        PageManager.Instance.ZonePage.Hide();
        PageManager.Instance.UpGradePage.OpenPage(this);
        SoundController.Instance.SoundButtonClick();
    }

    public void OnButtonNextClick()
    {
        // Stops at the last zone; with NumZone 5, indexes 0 to 4 are allowed.
        if (CurZoneIndex >= GameData.NumZone - 1)
        {
            return;
        }

        // The marker is hidden and only reappears if the new zone has an unlocked gate.
        ObjSelection.SetActive(false);

        CurZoneIndex++;
        
        UpdateGatePosition();
    }

    public void OnButtonPreviousClick()
    {
        if (CurZoneIndex <= 0)
        {
            return;
        }

        ObjSelection.SetActive(false);

        CurZoneIndex--;
        UpdateGatePosition();
    }

    public void FocusItem(int index)
    {
        ObjSelection.SetActive(true);

        ObjSelection.transform.position = Items[index].transform.position;
    }

    bool canclick = true;

    public void OnGateClick(GateItem item)
    {
        // Blocks further clicks until the selection animation completes.
        if(!canclick)
            return;
        
        // Uses the gate's own hierarchy-derived zone, not CurZoneIndex.
        int lockState = GameData.Instance.ZonePageDt.GetGateInfor(item.ZoneIndex, item.GateIndex).GateState;

        if (lockState >= 1)
        {
            canclick = false;
            SoundController.Instance.SoundButtonClick();

            ObjSelection.transform.position = item.transform.position;
            ObjSelection.transform.localScale = Vector3.zero;
            ObjSelection.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                if (CurGateSelected != item.GateIndex)
                {
                    Items[CurGateSelected].GetComponent<GateItem>().DeselectGate();
                }

                CurGateSelected = item.GateIndex;
                // Level stays zero-based while Zone is one-based: zone index 0 with gate 3 gives
                // Level 3 and Zone 1.
                GameController.Level = item.GateIndex;
                GameController.Zone = item.ZoneIndex + 1;

                Items[CurGateSelected].GetComponent<GateItem>().SelectGate();

                PageManager.Instance.ZonePage.Hide();
                PageManager.Instance.StartPage.Show();
                canclick = true;

            });
        }
    }
}
