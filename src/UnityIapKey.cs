using System.Collections.Generic;

// One entry per ShopData row, in the same order. Rows that are free, sold for souls or by video
// have an empty key, and UnityIap leaves them out of the store.
public static class UnityIapKey
{
    public static List<IapInfor> Soul = new List<IapInfor>
    {
        new IapInfor(string.Empty), new IapInfor(string.Empty), new IapInfor(string.Empty), new IapInfor(string.Empty)
    };

    public static List<IapInfor> Sale = new List<IapInfor>
    {
        new IapInfor("overdrive.sale0"), new IapInfor("overdrive.sale1")
    };

    public static List<IapInfor> Weapons = new List<IapInfor>
    {
        new IapInfor(string.Empty), new IapInfor(string.Empty), new IapInfor(string.Empty),
        new IapInfor(string.Empty), new IapInfor(string.Empty), new IapInfor("overdrive.weapon5")
    };

    public static List<IapInfor> Armors = new List<IapInfor>
    {
        new IapInfor(string.Empty), new IapInfor(string.Empty), new IapInfor(string.Empty), new IapInfor("overdrive.armor3")
    };
}
