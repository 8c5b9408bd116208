/// <summary>
/// Tag strings for enemy, player and finish objects, kept as constants.
/// </summary>
public class GameTag
{
    public const string EnemyTag = "E";
    public const string PlayerTag = "Player";
    public const string FinishTag = "Finish";
}
