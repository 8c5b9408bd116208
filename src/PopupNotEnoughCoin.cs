/*
 * Shows a popup that hides the requesting page while it is open and logs a "not_enough_coin"
 * analytics event. Either button closes the popup and reactivates that page, and the Get button
 * then opens the soul shop. A null page is allowed and simply skipped.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PopupNotEnoughCoin : PageBase
{
    [HideInInspector] public PageBase RequestPage;
    public  void OpenPopup(PageBase page)
    {
        RequestPage = page;
        if (RequestPage != null)
        {
            RequestPage.gameObject.SetActive(false);
        }
        Show();
        FirebaseAnalytiaManager.Instance.LogEvent("popup", "not_enough_coin", 1);
    }

    public void OnButtonNoClick()
    {
        Hide();
        if (RequestPage != null)
        {
            RequestPage.gameObject.SetActive(true);
        }
            
    }

    public void OnButtonGetClick()
    {
        Hide();
        if (RequestPage != null)
        {
            RequestPage.gameObject.SetActive(true);
        }
        PageManager.Instance.ShopPage.OpenSoulShop();
    }
}
