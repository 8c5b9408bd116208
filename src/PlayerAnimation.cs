/*
 * Holds the player's Spine animation names, editable in the inspector, each defaulting to the
 * animation of the same name; the SpineAnimation attribute lets the editor pick the names from the
 * skeleton's animations.
 */
using System;
using Spine.Unity;

[Serializable]
public class PlayerAnimation
{
    [SpineAnimation] public string Idle = "Idle";
    [SpineAnimation] public string Run = "Run";
    [SpineAnimation] public string JumpDown = "JumpDown";
    [SpineAnimation] public string TakeDam = "TakeDam";
    [SpineAnimation] public string Attack1 = "Attack1";
    [SpineAnimation] public string Attack2 = "Attack2";
    [SpineAnimation] public string Attack3 = "Attack3";
    [SpineAnimation] public string Attack4 = "Attack4";
    [SpineAnimation] public string JumpAttack = "JumpAttack";
    [SpineAnimation] public string Dash = "Dash";
    [SpineAnimation] public string DashAttack = "DashAttack";
    [SpineAnimation] public string StartSkill = "StartSkill";
    [SpineAnimation] public string EndSkill = "EndSkill";
}
