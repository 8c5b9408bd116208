/*
 * Routes Spine animation events to the boss controller: an event whose name equals RightAttack
 * calls AttackRightHand, one equal to LeftAttack calls AttackLeftHand, and any other is ignored.
 */
using Spine;
using UnityEngine;
using Spine.Unity;

public class Boss1AnimationTrigger :EnemyAnimationTrigger
{
    [SpineEvent]
    public string RightAttack;
    [SpineEvent]
    public string LeftAttack;

    public Boss1Controller Controller;
    public override void HandleEvent(TrackEntry entry, Event e)
    {
        if (e.Data.Name.Equals(RightAttack))
        {
            Controller.AttackRightHand();
        }
        else if (e.Data.Name.Equals(LeftAttack))
        {
            Controller.AttackLeftHand();
        }
       
    }
}
