/*
 * Listens for Spine animation events, and when the event named by EndAttack fires it turns on
 * Enemy5Controller's attack trigger object and shakes the camera.
 */
using UnityEngine;
using Spine;
public class Enemy5AnimationTrigger : EnemyAnimationTrigger
{
    [Spine.Unity.SpineEvent("", "", true)]
    public string EndAttack;

    public Enemy5Controller E5Controller;

    public override void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name.Equals(EndAttack)){
            E5Controller.TriggerAttack1.SetActive(true);
            GameController.Instance.ShakeCamera();
        }
    }
}
