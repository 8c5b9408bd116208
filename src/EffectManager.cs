/*
 * Central spawner for visual effects, reached through the static Instance that Awake sets. Effects
 * come from the pooled SpawnPool and go back to it, either all at once through DespawnAll or one
 * by one through EffectPool timers. The effect field holds only the transform from the most recent
 * spawn.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using PathologicalGames;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;

    public SpawnPool Spawner;

    [Header("EnemyEffect effects")][Tooltip("Die for e1,2,3")]
    public GameObject EDieEffect1;
    [Tooltip("Die for e4")]
    public GameObject EDieEffect2;
    [Tooltip("Die for e5")]
    public GameObject EDieEffect3;
    [Tooltip("Die for boss")]
    public GameObject BDieEffect;

    [Header("Box effects")]
    public GameObject BreakBoxEffect;

    [Header("Spawn Effect")]
    public GameObject SpawnEnemy1;
    public GameObject SpawnEnemy2;
    public GameObject SpawnBoss;

    [Header("Attack Effect")]
    public GameObject StartSkillEffect;

    public GameObject EndSkillEffect;
    public GameObject PlayerDie;
    public GameObject DashEffect;
    public GameObject DashTrigger;
    public GameObject JumpFx;

    private Transform effect;
    private void Awake()
    {
        Instance = this;
    }

    public void DespawnAll()
    {
        Spawner.DespawnAll();
    }

    /// <summary>
    /// Enemy4 gets the SpawnEnemy2 prefab and every other enemy type gets SpawnEnemy1. The pooled
    /// instance is then moved to the given position.
    /// </summary>
    public void SpawnAppearEffectEnemy(EnemyType type, Vector3 position)
    {
        if (type == EnemyType.Enemy4)
        {
            effect = Spawner.Spawn(SpawnEnemy2);
        }
        else
        {
            effect = Spawner.Spawn(SpawnEnemy1);
        }

        effect.position = position;
    }
}
