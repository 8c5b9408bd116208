/*
 * Boss version of enemy reactions. A hit plays a sound and flashes the material's _Black color to
 * white and back. Knockdown is empty. Every trigger deals Damage1.
 */
using DG.Tweening;
using UnityEngine;

public class BossController : EnemyController
{
    public override void EnemyHitDamAnimation()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyTakeHit);
        Ani.Render.material.DOColor(Color.white, "_Black", 0.1f).SetLoops(2, LoopType.Yoyo);
    }

    public override void EnemyKnockdown(float point)
    {
    }

    public virtual void TriggerEnter(int triggerIndex, Transform hitbox)
    {
        Player.Instance.TakeDamFromEnemy(Infor.Damage1);
    }
}
