/*
 * Switches an enemy's Spine skeleton between named animations. Idle and movement loop, while
 * attack, hit, knockdown and death play once. The mesh renderer is cached on Awake, and its
 * material's _Black colour is set back to black each time the object is enabled.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class EnemyAnimation : MonoBehaviour
{
    public bool IsFly;
    public bool CanKnockDown = true;

    public SkeletonAnimation Ani;

    public MeshRenderer Render;
    private void Awake()
    {
        Render = Ani.GetComponent<MeshRenderer>();
    }

    private void OnEnable()
    {
        Render.material.SetColor("_Black" , Color.black);
    }

    public void SetIdleState()
    {
        Ani.loop = true;
        Ani.AnimationName = "Idle";
    }
    
    public void SetRunState()
    {
        Ani.loop = true;
        if (IsFly)
        {
            // Flying enemies use a separate movement clip.
            Ani.AnimationName = "MoveFly";
        }
        else
        {
            Ani.AnimationName = "Moving";
        }
    }

    public void SetAttackState()
    {
        Ani.loop = false;
        Ani.AnimationName = "Attack";
    }
    
    public void SetAttack1State()
    {
        Ani.loop = false;
        Ani.AnimationName = "Attack1";
    }

    public void SetDieState()
    {
        Ani.loop = false;
        // Prefers a Die clip and falls back to Knockdown; if the skeleton has neither, the current
        // animation is left unchanged.
        if (Ani.Skeleton.data.FindAnimation("Die") != null )
        {
            Ani.AnimationName = "Die";
        }

        else if (Ani.Skeleton.data.FindAnimation("Knockdown") != null)
        {
            Ani.AnimationName = "Knockdown";
        }
    }

    public void SetKnockdownState()
    {
        Ani.loop = false;
        // Sets the clip on track 0 of the animation state directly, not through AnimationName.
        Ani.state.SetAnimation(0 , "Knockdown" ,false);
    }

    public void SetTakeHitState()
    {
        // Assigning an empty name first means the next assignment is always a change of name, even
        // when TakeHit was already set.
        Ani.AnimationName = string.Empty;
        Ani.loop = false;
        Ani.AnimationName = "TakeHit";
    }
}
