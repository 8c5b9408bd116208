/*
 * Base enemy. Each time it is enabled it resets to alive with full HP. HitDam plays the hit
 * reaction and then subtracts damage, calling EnemyDie when HP drops to zero or below. EnemyDie
 * lowers the wave's enemy count and spawns a death effect. Subclasses override the virtual hooks.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    [Header("Enemy")]
    public int EnemyIndex;
    [HideInInspector]
    public Rigidbody2D Rigid;
    [HideInInspector]
    public Transform Trans;
    [HideInInspector]
    public Transform PlayerTrans;
    public bool IsLive;
    public float Hp;
    public float CurHp;

    public virtual void Awake()
    {
        Rigid = GetComponent<Rigidbody2D>();
        Trans = transform;
    }

    public virtual void OnEnable()
    {
        IsLive = true;
        CurHp = Hp;
    }

    public virtual void Start()
    {
        PlayerTrans = Player.Instance.transform;
    }

    public virtual void Update()
    {
    }

    public virtual void UpdateFacing()
    {
    }

    public virtual void HitDam(float dam)
    {
        // Dead enemies ignore hits, so EnemyDie cannot run twice and count the wave down twice.
        if (!IsLive)
            return;
        EnemyHitDamAnimation();
        if (CurHp > 0)
        {
            CurHp -= dam;
            if (CurHp <= 0)
                EnemyDie();
        }
    }

    public virtual void EnemyHitDamAnimation()
    {
        UpdateFacing();
    }

    public virtual void EnemyKnockdown(float point)
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyKnockDown);
    }

    public virtual void EnemyDie()
    {
        IsLive = false;
        GameController.NumberOfEnermyOfWave--;
        var effects = EffectManager.Instance;
        // Picks the death effect: indexes 0–2 use EDieEffect1, 3 uses EDieEffect2, 4 uses
        // EDieEffect3, and any other index uses BDieEffect.
        var effect = EnemyIndex < 3 ? effects.EDieEffect1 : EnemyIndex == 3 ? effects.EDieEffect2 : EnemyIndex == 4 ? effects.EDieEffect3 : effects.BDieEffect;
        effects.Spawner.Spawn(effect).position = transform.position;
    }

    /// <summary>
    /// Forces death by zeroing HP; the IsLive guard keeps the wave count correct.
    /// </summary>
    public void KillEnemy()
    {
        if (!IsLive)
            return;
        CurHp = 0;
        EnemyDie();
    }
}
