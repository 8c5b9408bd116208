using DG.Tweening;
using UnityEngine;

public class BossController : EnemyController
{
    public override void EnemyHitDamAnimation()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyTakeHit);
        ShortcutExtensions.DOColor(Ani.Render.material, Color.white, "_Black", 0.1f).SetLoops<Tweener>(2, LoopType.Yoyo);
    }

    public override void EnemyKnockdown(float point)
    {
    }

    public virtual void TriggerEnter(int triggerIndex, Transform hitbox)
    {
        Player.Instance.TakeDamFromEnemy(Infor.Damage1);
    }
}
