/*
 * Base for enemy animation listeners: Start subscribes HandleEvent to SpineAni's animation events,
 * and subclasses override it.
 */
using DG.Tweening;
using Spine;
using UnityEngine;
using Spine.Unity;

public class EnemyAnimationTrigger : MonoBehaviour
{
    public SkeletonAnimation SpineAni;
    public virtual void Start()
    {
        SpineAni.state.Event += HandleEvent;
    }

    public virtual void HandleEvent(TrackEntry entry, Event e)
    {
       
    }
}
