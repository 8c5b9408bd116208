/*
 * Drives the in-game HUD: a two-layer HP bar, the soul counter, a hit flash and the pause button.
 * UpdateHp sets the front fill at once and lets Update ease the follower fill toward the same
 * value each frame. ResetHpBar and UpdateHpWithoutDelay set both layers together. The soul text is
 * refreshed through GameController.OnNumSoulChange. Show and Hide toggle PageManager's coin
 * counter so it is hidden while this page is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GamePage : PageBase
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened GamePage.
    /// </summary>
    public static GamePage Instance;

    public GameObject SoulBg;
    
    public Image Notify;

    [Header("HP Bar")] 
    public Image ImgHpProgres;
    public Image ImgHpProgresFolow;
    
    public Text TxtSoul;
    
    public FightNotify FightNotify;

    [SerializeField] private GameObject _reviveIcon;
    
    public bool IsHpRunning = false;
    public float ProgressValue = 0f;
    public float FollowSpeed = 0.01f;

    public override void Awake()
    {
        base.Awake();
        Instance = this;
        
        FightNotify.gameObject.SetActive(false);
    }
    
    void OnEnable()
    {
        UpdateReviveState();
    }

    private void Start()
    {
        TxtSoul.text = GameController.NumSoul.ToString();
        
        GameController.OnNumSoulChange += OnNumSoulChanged;
    }

    public void UpdateReviveState()
    {
        if (GameData.CanRevive)
            _reviveIcon.SetActive(true);
        else
            _reviveIcon.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        
        PageManager.Instance.NumberCoinObj.SetActive(false);
    }

    public override void Hide()
    {
        base.Hide();
        
        PageManager.Instance.NumberCoinObj.SetActive(true);
    }

    void Update()
    {
        if (IsHpRunning)
        {
            // The follower moves a fixed fraction of the gap each frame, so catch-up speed depends
            // on frame rate; with FollowSpeed 0.01, a follower at 1 chasing 0.5 moves to 0.995 on
            // the next frame.
            ImgHpProgresFolow.fillAmount = Mathf.Lerp(ImgHpProgresFolow.fillAmount, ProgressValue, FollowSpeed);

            // Snaps once within 0.01, because the easing only approaches the target and would not
            // otherwise end.
            if (Mathf.Abs(ImgHpProgresFolow.fillAmount - ProgressValue) <= 0.01f)
            {
                IsHpRunning = false;
                ImgHpProgresFolow.fillAmount = ProgressValue;
            }
        }
    }

    public void ResetHpBar()
    {
        IsHpRunning = false;
        ProgressValue = 1f;
        
        ImgHpProgres.fillAmount = ProgressValue;
        ImgHpProgresFolow.fillAmount = ProgressValue;
    }

    public void UpdateHp(float progress)
    {
        ProgressValue = progress;
        IsHpRunning = true;

        ImgHpProgres.fillAmount = progress;
    }

    public void UpdateHpWithoutDelay(float progress)
    {
        ProgressValue = progress;

        ImgHpProgres.fillAmount = progress;
        ImgHpProgresFolow.fillAmount = progress;
    }

    public void OnButtonPauseClick()
    {
        // A negative level, as set by Intro1 before its scripted run, disables pausing.
        if (GameController.Level < 0) return;
        
        if (GameController.IsPlaying)
        {
            API.ShowFull(() =>
            {    
                GameController.IsPlaying = false;
                Time.timeScale = 0;
                PageManager.Instance.GamePopup.SetGamePause();
            });
        }
    }

    private UnityEngine.Color _defaultColor = new Color(1, 1, 1, 0);
    private UnityEngine.Color _hitColor = Color.white;

    public void PlayerTakeHit()
    {
        // Kills any running fade so a new hit restarts the flash from full white, then fades to
        // transparent over 0.6 seconds.
        Notify.DOKill();
        Notify.color = _hitColor;
        Notify.DOColor(_defaultColor, 0.6f).SetEase(Ease.Linear);
    }

    void OnNumSoulChanged()
    {
        TxtSoul.text = GameController.NumSoul.ToString();
    }
}
