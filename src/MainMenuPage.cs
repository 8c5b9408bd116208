/*
 * The main menu page. Each time it is enabled, DOTween slides and pops in its title, tap-to-start
 * prompt and settings button. A start tap goes to the zone page once the tutorial is finished, and
 * to the first intro otherwise.
 */
using DG.Tweening;
using UnityEngine;

public class MainMenuPage : PageBase
{
    [SerializeField]
    private RectTransform _title;
    [SerializeField]
    private RectTransform _txtTabToStart;
    [SerializeField]
    private RectTransform _tabToStartButton;
    [SerializeField]
    private RectTransform _btnSetting;

    void OnEnable()
    {
        ShowAnimation();
    }

    private void ShowAnimation()
    {
        // Each element is reset to its offscreen or zero-scale start before its tween, so every
        // enable replays the intro. The delays stagger the motion: the title moves from 0 to 0.3
        // s, the button from 0.2 to 0.5 s, the text from 0.3 to 0.6 s, and settings from 0.5 to
        // 0.8 s.
        _title.anchoredPosition = new Vector2(0f, 200f);
        _title.DOAnchorPosY(-109f, 0.3f);

        _txtTabToStart.localScale = Vector3.zero;
        _txtTabToStart.DOScale(1f, 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f);

        _tabToStartButton.anchoredPosition = new Vector2(0f, -200f);
        _tabToStartButton.DOAnchorPosY(162f, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);

        _btnSetting.localScale = Vector3.zero;
        _btnSetting.DOScale(1f, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);
    }

    public void OnButtonStartClick()
    {
        if (GameData.FinishTutorial)
        {
            Hide();
            PageManager.Instance.ZonePage.Show();
            SoundController.Instance.SoundButtonClick();
        }
        else
        {
            Hide();
            PageManager.Instance.Intro1.gameObject.SetActive(true);
            SoundController.Instance.SoundButtonClick();
        }
    }

    public void OnButtonStart2Click()
    {
        OnButtonStartClick();
    }

    public void OnButtonCreditClick()
    {
        // The settings page deactivates this page and turns it back on when it closes.
        PageManager.Instance.SettingPage.OpenSetting(this);
        SoundController.Instance.SoundButtonClick();
    }
}
