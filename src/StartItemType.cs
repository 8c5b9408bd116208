/// <summary>
/// Whether a StartItem shows a weapon or an armor.
/// </summary>
public enum StartItemType
{
    Weapon,
    Armor
}
