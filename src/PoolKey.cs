/// <summary>
/// Short keys that select a pool. Each one must stay distinct from the others.
/// </summary>
public class PoolKey
{ 
    /// <summary>
    /// icon pool key
    /// </summary>
    public const string ItemPoolKey = "IT";
    /// <summary>
    /// enemy pool key
    /// </summary>
    public const string EnemyPoolKey = "EN";
    /// <summary>
    /// effect pool key
    /// </summary>
    public const string EffectPoolKey = "EF";
}
