/// <summary>
/// Enemy kinds, cast to int by SceneInforObj to choose which enemy or boss to spawn.
/// </summary>
public enum EnemyType
{
    Enemy1,
    Enemy2,
    Enemy3,
    Enemy4,
    Enemy5
}
