/*
 * Gives 50 souls for watching a video, then locks the button until a local countdown ends. While
 * the countdown runs the remaining time is shown, and when it ends the text is cleared and the
 * button unlocked again.
 */
using UnityEngine.UI;
using UnityEngine;

public class ShopInGameReward : MonoBehaviour
{
    [SerializeField] private Text _txtCountDown;
    [SerializeField] private LocalCountDown _countDown;

    private void Awake()
    {
        _txtCountDown.text = string.Empty;
        // The handlers are added in Awake so they are in place before Start reads Done or a click
        // starts the countdown.
        _countDown.OnTick += () =>
        {
            _txtCountDown.text = _countDown.GetTime();
        };

        _countDown.OnComplete += () =>
        {
            _txtCountDown.text = string.Empty;
            GetComponent<Button>().interactable = true;
        };
    }

    private void Start()
    {
        // The button starts usable only if the previous countdown has already finished.
        GetComponent<Button>().interactable = _countDown.Done;
    }

    public void OnButtonRewardClick()
    {
        SoundController.Instance.SoundButtonClick();

        API.ShowVideo(() =>
        {
            // The button is locked and the souls given only inside the video callback, so the
            // reward follows a finished video.
            GetComponent<Button>().interactable = false;

            GameData.AddNumSouls(50);
            _countDown.StartCountDown(true);

            FirebaseAnalytiaManager.Instance.LogEvent("reward_video", "shop_in_game", 1);
        });
    }
}
