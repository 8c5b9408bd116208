/// <summary>
/// Object item kinds; Box is the only one.
/// </summary>
public enum ObjtectItemType
{
    Box
}
