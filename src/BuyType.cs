/// <summary>
/// How a purchase is paid: with souls or by in-app purchase.
/// </summary>
public enum BuyType
{
    Soul,
    Iap
}
