/*
 * Runs one combat area of the map. InitData places the area and sizes both the camera trigger
 * boundaries and the box trigger from SceneInfor. When the player first enters the trigger, the
 * area locks the camera to those bounds and spawns each wave in turn, waiting for the wave's enemy
 * count to reach zero before the next wave. After the last wave it releases the camera limits and
 * zoom. ResetScene, also called on disable, stops the waves and re-arms the trigger.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class SceneInforObj : MonoBehaviour
{
    public static SceneInforObj CurScene;
    public SceneInfor SceneInfor;
    [HideInInspector]
    public ProCamera2DTriggerBoundaries TriggerBoundaries;

    private BoxCollider2D _trigger;
    private bool _isTriggered;
    private readonly List<Enemy> _waveEnemies = new List<Enemy>();

    private void Awake()
    {
        TriggerBoundaries = GetComponent<ProCamera2DTriggerBoundaries>();
        _trigger = GetComponent<BoxCollider2D>();
    }

    private void OnDisable()
    {
        ResetScene();
    }

    public void InitData()
    {
        transform.position = SceneInfor.Position;
        TriggerBoundaries.LeftBoundary = SceneInfor.Left;
        TriggerBoundaries.RightBoundary = SceneInfor.Right;
        TriggerBoundaries.TopBoundary = SceneInfor.Top;
        TriggerBoundaries.BottomBoundary = SceneInfor.Bottom;
        // The box is centred on the bounds and spans them: Left -5, Right 15, Top 6 and Bottom -2
        // give offset (5, 2) and size (20, 8), local to the object.
        _trigger.offset = new Vector2((SceneInfor.Left + SceneInfor.Right) / 2, (SceneInfor.Top + SceneInfor.Bottom) / 2);
        _trigger.size = new Vector2(SceneInfor.Right - SceneInfor.Left, SceneInfor.Top - SceneInfor.Bottom);
        // Clears any run left over from earlier use, so the moved area can trigger again.
        ResetScene();
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // _isTriggered stops a second entry from starting the waves again while they run.
        if (_isTriggered || !coll.CompareTag(GameTag.PlayerTag))
            return;
        _isTriggered = true;
        StartCoroutine(RunWaves());
    }

    private IEnumerator RunWaves()
    {
        CurScene = this;
        TriggerBoundaries.SetBoundaries();
        MapManager.Instance.UpdateLimitPos();
        foreach (var wave in SceneInfor.Waves)
        {
            // Each wave's StartTime is a delay counted from the end of the previous wave, or from
            // the trigger for the first wave.
            yield return new WaitForSeconds(wave.StartTime);
            _waveEnemies.Clear();
            if (wave.IsBossWave)
                GamePage.Instance.FightNotify.gameObject.SetActive(true);
            foreach (var infor in wave.Enemies)
            {
                var position = transform.position + infor.Position;
                Transform enemy;
                if (wave.IsBossWave)
                {
                    enemy = EnemyManager.Instance.SpawnBoss((int) infor.Type);
                    EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.SpawnBoss).position = position;
                }
                else
                {
                    enemy = EnemyManager.Instance.SpawnEnemy((int) infor.Type);
                    EffectManager.Instance.SpawnAppearEffectEnemy(infor.Type, position);
                }
                enemy.position = position;
                SoundController.PlaySoundEffect(SoundController.Instance.EnemyAppear);
                // The wait below ends only when this shared count is back at 0 or less, so
                // whatever lowers it decides when the next wave starts.
                GameController.NumberOfEnermyOfWave++;
                _waveEnemies.Add(enemy.GetComponent<Enemy>());
            }
            yield return new WaitUntil(() => GameController.NumberOfEnermyOfWave <= 0);
        }
        _waveEnemies.Clear();
        CurScene = null;
        MapManager.Instance.ResetLimit();
        GameController.Instance.UnlockCamSize(GetCamSize());
    }

    public void KillWave()
    {
        foreach (var enemy in _waveEnemies)
        {
            if (enemy.IsLive && enemy.gameObject.activeInHierarchy)
                enemy.KillEnemy();
        }
    }

    public float GetCamSize()
    {
        return SceneInfor.TargetZoom;
    }

    public void ResetScene()
    {
        StopAllCoroutines();
        _waveEnemies.Clear();
        _isTriggered = false;
        if (CurScene == this)
            CurScene = null;
    }
}
