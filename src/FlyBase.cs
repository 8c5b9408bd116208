/// <summary>
/// A MoveBase subtype that adds nothing of its own.
/// </summary>
public class FlyBase : MoveBase
{
}
