/*
 * A settings page that flips the sound and music flags on SoundController and keeps the toggle
 * buttons' look in step with those flags. It remembers the page that opened it, hides that page
 * while open, and reactivates it on close, so OpenSetting must run before OnButtonCloseClick.
 */
using UnityEngine;

public class SettingPage : PageBase
{
    [SerializeField]
    private ButtonToggle _btnMusic;
    [SerializeField]
    private ButtonToggle _btnSound;

    private PageBase _requestPage;

    void Start()
    {
        UpdateSoundState();
        UpdateMusicState();
    }

    public void OpenSetting(PageBase requestPage)
    {
        _requestPage = requestPage;
        // The requesting page is deactivated directly, not through its Hide.
        _requestPage.gameObject.SetActive(false);
        Show();
    }

    public void OnButtonFacebookClick()
    {
        FacebookController.LoginFacebook(null, null);
    }

    public void OnButtonCreditClick()
    {
        Debug.Log("Button credit clicked");
    }

    public void OnButtonCloseClick()
    {
        Hide();
        // _requestPage is set only by OpenSetting, so it is null if the page was shown any other
        // way.
        _requestPage.gameObject.SetActive(true);
    }

    public void OnButtonSoundClick()
    {
        SoundController.Instance.OnSound = !SoundController.Instance.OnSound;
        UpdateSoundState();
    }

    public void OnButtonMusicClick()
    {
        SoundController.Instance.OnMusic = !SoundController.Instance.OnMusic;
        if (SoundController.Instance.OnMusic)
        {
            // Turning music back on resumes whichever background clip SoundController holds as
            // current.
            SoundController.PlayBackgroundSound(SoundController.CurrentBgClip);
        }
        else
        {
            SoundController.StopBackgroundSound();
        }
        UpdateMusicState();
    }

    private void UpdateMusicState()
    {
        if (SoundController.Instance.OnMusic)
        {
            _btnMusic.SetOn();
        }
        else
        {
            _btnMusic.SetOff();
        }
    }

    private void UpdateSoundState()
    {
        if (SoundController.Instance.OnSound)
        {
            _btnSound.SetOn();
        }
        else
        {
            _btnSound.SetOff();
        }
    }
}
