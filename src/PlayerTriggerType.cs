/// <summary>
/// Player attack kinds, named after the attack moves.
/// </summary>
public enum PlayerTriggerType
{
    Attack1,
    Attack2,
    Attack3,
    Attack4,
    DashAttak,
    SkillAttack,
    JumpAttack
}
