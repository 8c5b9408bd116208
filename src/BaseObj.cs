/*
 * Breakable object. Each OnHit removes one HP; at zero or below it plays the box-break sound,
 * spawns the break effect at its position and deactivates itself.
 */
using UnityEngine;

public class BaseObj : ObjectItem
{
    public void OnHit()
    {
        Hp--;
        if (Hp > 0)
            return;

        SoundController.PlaySoundEffect(SoundController.Instance.BoxBreak);
        EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.BreakBoxEffect).position = transform.position;
        gameObject.SetActive(false);
    }
}
