/*
 * A tab button shared by ShopPage and UpgradePage; a click is routed to one of the two by Type.
 * Init snaps the tab to its inactive look, with the slide background at OutAnchor and white text.
 * SetActive and SetDeactive tween the text color, text scale and slide position over 0.3 s.
 * InitReference fills the two references from the first two children.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopTabButton : MonoBehaviour, IPointerClickHandler
{
    public TabType Type;
    public int TabIndex;
    public Color ActiveTextColor;
    public Color DeactiveTextColor;
    public RectTransform BgSlide;
    public Text TxtContent;

    [MethodButton("InitReference")]
    public int CalInitReference;

    public int OutAnchor = -300;

    public void OnTabClick()
    {
        if (Type == TabType.ShopTab)
        {
            ShopPage.Instance.OnSelectTab(this);
        }
        else
        {
            UpgradePage.Instance.OnSelectTab(this);
        }
    }

    public void Init()
    {
        // Init sets position and color at once without tweening, which suits a reset before any
        // tab is selected.
        BgSlide.anchoredPosition = new Vector2(OutAnchor, 0f);
        TxtContent.color = Color.white;
    }

    public void SetActive()
    {
        // When active, the text turns black and grows to 1.2 times its size while the background
        // slides from OutAnchor (default -300) to 0.
        TxtContent.DOColor(Color.black, 0.3f);
        TxtContent.transform.DOScale(Vector3.one * 1.2f, 0.3f);
        BgSlide.DOAnchorPosX(0f, 0.3f);
    }

    public void SetDeactive()
    {
        TxtContent.DOColor(Color.white, 0.3f);
        TxtContent.transform.DOScale(Vector3.one, 0.3f);
        BgSlide.DOAnchorPosX(OutAnchor, 0.3f);
    }

    //Auto get reference
    public void InitReference()
    {
        // This expects child 0 to carry a RectTransform and child 1 a Text, in that order.
        BgSlide = transform.GetChild(0).GetComponent<RectTransform>();
        TxtContent = transform.GetChild(1).GetComponent<Text>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Pointer clicks go through the same routing as OnTabClick.
        OnTabClick();
    }
}
