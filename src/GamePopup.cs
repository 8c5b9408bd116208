/*
 * Drives the in-game popup page, where each Set method shows one of the game-over, complete and
 * pause panels, hides the other two and fills in level, score and soul texts. Souls earned in a
 * run are added to GameData when the game-over or complete panel opens. Revives cost souls, at a
 * price that rises with each soul revive through the static counter, or a rewarded video. Each
 * button that resumes or leaves play sets Time.timeScale back to 1 first.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GamePopup : PageBase
{
    public GameObject PopupGameover, PopupGameComplete, PopupPause;
    /// <summary>
    /// TEXT trong popup
    /// </summary>
    [SerializeField] Text _txtNumSoul, _txtLevelPause, _txtLevelWin, _txtScore, _txtLevelGameover,_txtSoul;
    [SerializeField] Button _btnX2Souls;
    /// <summary>
    /// Static, so the count outlives any one popup; it picks the revive price and is zeroed on
    /// completion and on returning to the menu.
    /// </summary>
    public static int CountReviveBySoul;
    /// <summary>
    /// Computed when the game-over panel opens and charged by ButtonContinueWithSoul.
    /// </summary>
    public int NumSoulToRevive;
    //var ani reference
    [Header("Animation Reference")]
    [SerializeField] RectTransform _topRect, _bottomRect;
    [MethodButton("TestFibonasi")]
    public int CallTestFibonasi;
    /// <summary>
    /// Replays the slide-in each time the page object is enabled.
    /// </summary>
    void OnEnable()
    {
        ShowAnimation();
    }

    public override void Show()
    {
        base.Show();
        // Hides the in-game controls while a panel is up; ButtonContinueClick shows them again.
        PageManager.Instance.ControlPage.Hide();
    }

    private void ShowAnimation()
    {
        _topRect.anchoredPosition = new Vector2(0.0f, 200);
        _bottomRect.anchoredPosition = new Vector2(0.0f, -200);
        // SetUpdate(true) runs both tweens on unscaled time, so the 0.3 s slide from 200 units
        // away still plays when Time.timeScale is 0.
        _topRect.DOAnchorPosY(0, 0.3f).SetUpdate(true);
        _bottomRect.DOAnchorPosY(0, 0.3f).SetUpdate(true);
    }



    #region SET POPUP GAME OVER
    public void SetGameover()
    {
        // Banks the souls from this run before the revive offer appears; a revived run counts anew.
        GameData.AddNumSouls(GameController.NumSoul);
        GameController.NumSoul = 0;
        PopupGameover.SetActive(true);
        PopupGameComplete.SetActive(false);
        PopupPause.SetActive(false);
        Show();
       
        PageManager.Instance.NumberCoinObj.SetActive(true);
        // CALCULATE SOUL
        NumSoulToRevive = GetNumSoulToRevive(CountReviveBySoul);
        //UPDATE UI
        _txtNumSoul.text = NumSoulToRevive.ToString();
        // Level is zero-based, so the text shows Level + 1.
        _txtLevelGameover.text = string.Format("Level {0} - {1}", GameController.Zone, GameController.Level + 1);
        _txtScore.text = GameController.Score.ToString();
        Firebase.Analytics.FirebaseAnalytics.LogEvent("level_gameover", "level" + GameController.Zone + "_" + GameController.Level, 1);
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("level_gameover", "level_" + GameController.Zone + "_" + (GameController.Level + 1));
    }

    public void TestFibonasi()
    {
        for (int i = 0; i < 30; i++)
        {
            Debug.Log(GetNumSoulToRevive(i));
        }
    }
    /// <summary>
    /// Fibonacci-style price seeded with 100 and 150: n = 2 gives 250, n = 3 gives 400, n = 4 gives
    /// 650.
    /// </summary>
    private int GetNumSoulToRevive(int n)
    {
        if (n == 0)
        {
            return 100;
        }
        if (n == 1)
        {
            return 150;
        }
        return GetNumSoulToRevive(n - 1) + GetNumSoulToRevive(n - 2);
    }
    #endregion
    #region SET POPUP GAME COMPLETE
    /// <summary>
    /// Banks the run's souls but leaves GameController.NumSoul as it is, which
    /// ProcessPostDoubleCoinClick relies on to add the same amount again; the doubling button is
    /// re-enabled on each completion.
    /// </summary>
    public void SetGameComlete()
    {
        _btnX2Souls.interactable = true;
        GameData.AddNumSouls(GameController.NumSoul);
        PageManager.Instance.NumberCoinObj.SetActive(true);
        
        PopupGameover.SetActive(false);
        PopupGameComplete.SetActive(true);
        PopupPause.SetActive(false);
        Show();
        // Completing a level puts the soul revive price back to 100.
        CountReviveBySoul = 0;
        _txtNumSoul.text = GameController.NumSoul.ToString();
        _txtLevelWin.text = string.Format("{0} - {1}", GameController.Zone, GameController.Level + 1);
        _txtScore.text = GameController.Score.ToString();
        _txtSoul.text = GameController.NumSoul.ToString();
        Firebase.Analytics.FirebaseAnalytics.LogEvent("level_complete", "level" + GameController.Zone + "_" + (GameController.Level + 1), 1);
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("level_complete", "level_" + GameController.Zone + "_" + (GameController.Level + 1));
    }
    #endregion

    #region SET POPUP PAUSE
    public void SetGamePause()
    {
        PopupGameover.SetActive(false);
        PopupGameComplete.SetActive(false);
        PopupPause.SetActive(true);
        Show();
        _txtLevelPause.text = string.Format("Level {0} - {1}", GameController.Zone, GameController.Level + 1);
    }
    #endregion

    #region ON BUTTON CLICK
    /// <summary>
    /// Returns to the zone page: restores time, plays menu music, stops the game and resets the
    /// revive price.
    /// </summary>
    public void ButtonMenuClick()
    {
        SoundController.Instance.SoundButtonClick();
        SoundController.PlayBackgroundSound(SoundController.Instance.Menu, true);
        Time.timeScale = 1;
        GameController.Instance.StopGame();

        PageManager.Instance.GamePage.Hide();
        PageManager.Instance.ZonePage.Show();
        Hide();
        CountReviveBySoul = 0;
    }

    /// <summary>
    /// Restarts the current Zone and Level by stopping the game and calling StartGame(false).
    /// </summary>
    public void ButtonReplayClick()
    {
        SoundController.Instance.SoundButtonClick();
        Time.timeScale = 1;
        GameController.Instance.StopGame();
        GameController.Instance.StartGame(false);
        Hide();
        Firebase.Analytics.FirebaseAnalytics.LogEvent("level_replay", "level" + GameController.Zone + "_" + (GameController.Level + 1), 1);
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("level_replay", "level_" + GameController.Zone + "_" + (GameController.Level + 1));
    }

    /// <summary>
    /// Resumes after pause or revive: restores time, brings back the controls and sets IsPlaying.
    /// </summary>
    public void ButtonContinueClick()
    {
        SoundController.Instance.RunSound();
        Time.timeScale = 1;
        Hide();
        PageManager.Instance.ControlPage.Show();
        GameController.IsPlaying = true;
    }

    /// <summary>
    /// Level 9 is the last of a zone: from Zone 1 Level 9 it moves to Zone 2 Level 0, and in the
    /// last zone it goes to the menu instead. Zone and Level change before StopGame and StartGame
    /// run.
    /// </summary>
    public void ButtonNextClick()
    {
        if (GameController.Level >= 9)
        {
            if (GameController.Zone >= GameData.NumZone)
            {
                ButtonMenuClick();
                return;
            }
            else
            {
                GameController.Zone++;
                GameController.Level = 0;
            }
        }
        else
        {
            GameController.Level++;
        }
        SoundController.Instance.SoundButtonClick();
        Time.timeScale = 1;
        GameController.Instance.StopGame();
        GameController.Instance.StartGame(false);
        Hide();
    }


    #region BUTTON REVIVE AND X2 COIN
    /// <summary>
    /// Both video buttons hand ProcessPostRewardVideoRevive to API.ShowVideo as the callback.
    /// </summary>
    public void ButtonWatchVideoClick()
    {
        SoundController.Instance.SoundButtonClick();
        API.ShowVideo(ProcessPostRewardVideoRevive);
    }

    public void ButtonContinueWithRewardVideo()
    {
        SoundController.Instance.SoundButtonClick();
        API.ShowVideo(ProcessPostRewardVideoRevive);
    }

    public void ButtonContinueWithSoul()
    {
        SoundController.Instance.SoundButtonClick();
        // Checks the banked souls in GameData, not the run count, against the current price; on a
        // shortfall the not-enough popup is opened with this page.
        if (GameData.NumSoul >= NumSoulToRevive)
        {
            GameData.AddNumSouls(-NumSoulToRevive);
            // Raises the price of the next revive: the next value of GetNumSoulToRevive.
            CountReviveBySoul++;
            SetContinue();
            FirebaseAnalytiaManager.Instance.LogEvent("revive", "soul", 1);
        }
        else
        {
            PageManager.Instance.NotEnoughCoin.OpenPopup(this);
        }
    }

    /// <summary>
    /// Revives without charging souls or raising CountReviveBySoul, and logs under both
    /// reward_video and revive.
    /// </summary>
    private void ProcessPostRewardVideoRevive()
    {
        SetContinue();
        FirebaseAnalytiaManager.Instance.LogEvent("reward_video", "revive", 1);
        FirebaseAnalytiaManager.Instance.LogEvent("revive", "reward_video", 1);
    }
    #endregion
    #region BUTTON X2 COIN
    public void OnButtonX2CoinClick()
    {
        API.ShowVideo(ProcessPostDoubleCoinClick);
    }


    /// <summary>
    /// The text shows twice the run souls while the second AddNumSouls raises the banked total by
    /// the same doubled amount; disabling the button limits this to one use per completion.
    /// </summary>
    private void ProcessPostDoubleCoinClick()
    {
        _txtNumSoul.text = (GameController.NumSoul * 2).ToString();
        GameData.AddNumSouls(GameController.NumSoul);
        _btnX2Souls.interactable = false;
        FirebaseAnalytiaManager.Instance.LogEvent("reward_video", "double_soul", 1);
    }
    #endregion

    public void SetContinue()
    {
        Player.Instance.Revive();
        ButtonContinueClick();
        GameController.IsPlaying = true;
    }
    #endregion

}
