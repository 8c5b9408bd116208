/*
 * Serializable set of character state flags plus an attack index and count; CharacterJump reads
 * IsDashing and sets IsJumping.
 */
using System;

[Serializable]
public class CharacterStateBase
{
    public bool CanDash;
    public bool IsJumpAttack;
    public bool IsAttacking;
    public bool IsMoveLeft;
    public bool IsMoveRight;
    public bool CanSwitchAttack;
    public bool CanSwitchAttack3;
    public bool IsTakeHit;
    public bool IsDashing;
    public bool DelayDash;
    public bool IsFalling;
    public bool IsJumping;
    public bool CanDashAttack;
    public int AttackIndex;
    public int CountAttack;
}
