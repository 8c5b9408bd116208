/// <summary>
/// The two tabs: shop and upgrade.
/// </summary>
public enum TabType
{
    ShopTab,
    UpgradeTab
}
