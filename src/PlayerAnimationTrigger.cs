/*
 * Turns Spine animation events into player attack actions. Start subscribes HandleEvent to the
 * player's skeleton animation state, and each event name is compared with the names chosen in the
 * inspector. The first match either updates the attack flags on Controller.State, turns on one of
 * the player's hit-trigger objects, or starts the dash attack.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class PlayerAnimationTrigger : MonoBehaviour
{
    [Header("Attacks")]
    [SpineEvent] public string End1;
    [SpineEvent] public string End2;

    [Header("Attacks Dam")]
    [SpineEvent] public string atk_d1;
    [SpineEvent] public string atk_d2;
    [SpineEvent] public string atk_d3;
    [SpineEvent] public string atk_d4;
    [SpineEvent] public string atk_jump;
    [SpineEvent] public string dashdam;
    [SpineEvent] public string jumdam;
    [SpineEvent] public string skilldam;

    [Header("End Animation")]
    [SpineEvent] public string JumpAttackEnd;

    public Player Controller;
    public SkeletonAnimation SpineAni;

    public void Start()
    {
        // Takes the skeleton from the player instead of using the inspector value, so
        // Controller.SpinAni must already be set when Start runs.
        SpineAni = Controller.SpinAni;
        SpineAni.state.Event += HandleEvent;
    }

    void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        // The names are checked in order and only the first match acts, so two fields set to the
        // same event name would only run the earlier branch.
        if (e.Data.Name.Equals(End1))
        {
            // End1 marks the point where the next attack in the combo may start; it also ends any
            // jump attack.
            Controller.State.CanSwitchAttack = true;
            if (Controller.State.IsJumpAttack) Controller.State.IsJumpAttack = false;
        }
        else if (e.Data.Name.Equals(End2))
        {
            // End2 ends the attack state completely.
            Controller.State.IsAttacking = false;
        }
        else if (e.Data.Name.Equals(atk_d1))
        {
            Controller.Trigger1.SetActive(true);
        }
        else if (e.Data.Name.Equals(atk_d2))
        {
            Controller.Trigger2.SetActive(true);
        }
        else if (e.Data.Name.Equals(atk_d3))
        {
            Controller.Trigger3.SetActive(true);
        }
        else if (e.Data.Name.Equals(atk_d4))
        {
            Controller.Trigger4.SetActive(true);
        }
        else if (e.Data.Name.Equals(atk_jump))
        {
            Controller.TriggerJump.SetActive(true);
            // The jump attack's hit frame also shakes the camera.
            GameController.Instance.ShakeCamera();
        }
        else if (e.Data.Name.Equals(dashdam))
        {
            Controller.DashAttack();
        }
        else if (e.Data.Name.Equals(skilldam))
        {
            Controller.TriggerSkill.SetActive(true);
        }
    }
}
