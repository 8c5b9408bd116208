using System;
using UnityEngine;

// Counts Duration seconds down on unscaled time, calling OnTick each second and OnComplete at 0.
// A saved countdown keeps its end time in PlayerPrefs, so it goes on after a restart.
public class LocalCountDown : MonoBehaviour
{
    public float Duration = 300f;
    public string SaveKey = "LocalCountDown";
    public Action OnTick;
    public Action OnComplete;
    public bool Done = true;

    private float _timeLeft;

    // A saved countdown goes on from its end time: after a restart, or when time passed while hidden.
    private void OnEnable()
    {
        if (PlayerPrefs.GetString(SaveKey) != string.Empty)
        {
            float timeLeft = Mathf.Max(SavedTimeLeft(), 0f);
            Run(Done ? timeLeft : Math.Min(timeLeft, _timeLeft));
        }
    }

    public void StartCountDown(bool save)
    {
        float timeLeft = save ? SavedTimeLeft() : 0f;
        if (timeLeft <= 0f)
        {
            timeLeft = Duration;
            if (save)
            {
                PlayerPrefs.SetString(SaveKey, DateTime.UtcNow.AddSeconds(Duration).Ticks.ToString());
            }
        }
        Run(timeLeft);
    }

    public string GetTime()
    {
        int seconds = Mathf.CeilToInt(_timeLeft);
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

    private void Run(float timeLeft)
    {
        _timeLeft = timeLeft;
        Done = false;
        OnTick?.Invoke();
    }

    private float SavedTimeLeft()
    {
        long end;
        if (!long.TryParse(PlayerPrefs.GetString(SaveKey), out end))
        {
            return 0f;
        }
        return (float)TimeSpan.FromTicks(end - DateTime.UtcNow.Ticks).TotalSeconds;
    }

    private void Update()
    {
        if (Done)
        {
            return;
        }

        int shown = Mathf.CeilToInt(_timeLeft);
        _timeLeft -= Time.unscaledDeltaTime;
        if (_timeLeft <= 0f)
        {
            _timeLeft = 0f;
            Done = true;
            PlayerPrefs.SetString(SaveKey, string.Empty);
            OnComplete?.Invoke();
        }
        else if (Mathf.CeilToInt(_timeLeft) != shown)
        {
            OnTick?.Invoke();
        }
    }
}
