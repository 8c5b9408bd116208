/*
 * Listens for Spine animation events and activates the Enemy1 attack trigger object when the
 * configured end-of-attack event fires.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy1AnimationTrigger : EnemyAnimationTrigger
{
    [SpineEvent] public string EndAttack;

    public Enemy1Controller E1Controller;
    public override void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name.Equals(EndAttack))
        {
            E1Controller.TriggerAttack1.SetActive(true);
        }
    }
}
