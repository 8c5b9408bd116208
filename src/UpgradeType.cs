/// <summary>
/// Whether an upgrade targets a weapon or an armor.
/// </summary>
public enum UpgradeType
{
    Weapon,
    Armor
}
