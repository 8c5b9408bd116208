/*
 * Coordinates a game session through static state (level, zone, score, soul count, playing flag)
 * and scene-wide singletons. Awake clears the camera's targets, and Start adds the player as a
 * target. StartGame shows an Android ad, resets the counters, optionally advances the level, and
 * passes two callbacks to the loading page. The first builds the map and player; the second shows
 * the gameplay pages. StopGame hides the pages, disables the player and despawns enemies, bullets,
 * items, effects and map objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Firebase.Analytics;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using Spine;
using Spine.Unity;

public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public static int NumberOfEnermyOfWave;
    public static int EnemySpeedBase = 5;

    private static int _numSoul;

    public static int NumSoul
    {
        get => _numSoul;
        // Every assignment raises OnNumSoulChange after storing the value, even when the value is
        // unchanged.
        set
        {
            _numSoul = value;
            OnNumSoulChange?.Invoke();
        }
    }

    public static int Level = 0;
    public static int Zone = 1;
    public static bool IsPlaying = false;

    [HideInInspector] public Player Player;

    public static int EnemyLevel = 0;

    public static int Score;

    public static Action OnNumSoulChange;

    private void Awake()
    {
        Instance = this;
        // Targets are cleared here, and the player is added in Start, which runs after every
        // Awake, so Player.Instance must exist by then.
        Camera.main.GetComponent<ProCamera2D>().CameraTargets.Clear();
    }

    // Start is called before the first frame update
    void Start()
    {
        SoundController.PlayBackgroundSound(SoundController.Instance.Menu , true);
        // With vSyncCount at 0, the frame rate follows Application.targetFrameRate instead of the
        // display refresh.
        QualitySettings.vSyncCount = 0;
        Camera.main.GetComponent<ProCamera2D>().CameraTargets.Add(new CameraTarget
        {
            TargetTransform = Player.Instance.transform
        });
        Player = Player.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        // While K is held and a scene is set, the current wave is killed on every frame.
        if (Input.GetKey(KeyCode.K) && SceneInforObj.CurScene != null)
        {
            SceneInforObj.CurScene.KillWave();
        }
    }

    public void StartGame(bool isNext = false)
    {
        // Calls the static showInnerAd method on the current Android activity's class through JNI.
        AndroidJavaObject ca = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = ca.GetStatic<AndroidJavaObject>("currentActivity");
        activity.CallStatic("showInnerAd");
        Score = 0;
        if (isNext)
        {
            // Only a "next" start advances the level; a retry replays the same level.
            Level++;
        }

        Time.timeScale = 1;
        NumberOfEnermyOfWave = 0;
        NumSoul = 0;
        IsPlaying = true;
        PageManager.Instance.LoadingPage.RunLoading(Loading1 , Loading2);
        Player.ChangeSkin();
        Player.ChangeArmor();
        SoundController.PlayBackgroundSound(SoundController.Instance.GamePlay , true);
        // The event value joins Zone and the one-based level: Zone 1 with Level 0 logs level_1_1.
        FirebaseAnalytiaManager.Instance.LogEvent("playing", "level_" + Zone + "_" + (Level + 1) , 1);
        FirebaseAnalytics.SetUserProperty( "level_play" , "level_" + Zone + "_" + (Level + 1));
    }

    private void Loading1()
    {
        GameData.ComboData.InitCombo();
        PageManager.Instance.StartPage.Hide();
        PageManager.Instance.StartGame();
        Player.gameObject.SetActive(true);
        // Map numbers are one-based, so Level 0 loads map 1 of the zone.
        MapManager.Instance.LoadMap(Zone, Level + 1);
        MapManager.Instance.ResetLimit(false); 
        Player.Instance.InitPlayerInfor(0);
        Camera.main.GetComponent<ProCamera2DNumericBoundaries>().CurrentBoundariesTrigger = null;
        PageManager.Instance.GamePage.ResetHpBar();
    }

    private void Loading2()
    {
        PageManager.Instance.ControlPage.Show();
        PageManager.Instance.GamePage.Show();
    }

    public void StopGame()
    {
        PageManager.Instance.StopGame();
        PageManager.Instance.ControlPage.Hide();
        Player.gameObject.SetActive(false);
        IsPlaying = false;
        EnemyManager.Instance.DespawnAllEnemies();
        EnemyManager.Instance.DespawnAllBullets();
        ItemManager.Instance.DespawnAllItem();
        EffectManager.Instance.DespawnAll();
        MapManager.Instance.Spawner.DespawnAll();
        // CurMap may still be null if no map has been loaded.
        if (MapManager.Instance.CurMap != null)
        {
            MapManager.Instance.CurMap.SetActive(false);
        }
    }

    public void ShakeCamera()
    {
        Camera.main.GetComponent<ProCamera2DShake>().Shake(0);
    }

    public void RevivePlayer()
    {
        Player.Instance.gameObject.SetActive(true);
        // Revival passes 2 where a new game passes 0.
        Player.Instance.InitPlayerInfor(2);
    }

    public void UnlockCamSize(float _camSize)
    {
        StartCoroutine(CorouUnlockCamSize(_camSize));
    }

    public void UnlockCamSizeWithReset(float _camSize)
    {
        MapManager.Instance.SetToMapBoundsWithSize( _camSize, true);
    }
    
    /// <summary>
    /// Waits one second before applying the size; UnlockCamSizeWithReset applies it at once with
    /// the reset flag set.
    /// </summary>
    public IEnumerator CorouUnlockCamSize(float _camSize)
    {
        yield return new WaitForSeconds(1);
        MapManager.Instance.SetToMapBoundsWithSize(_camSize , false);
    }
}
