public class IapInfor
{
    public string Key; //id mua ingame
    public string Price = ""; //giá trị dưới dạng chuỗi có $

    public IapInfor(string key,string price = "")
    {
        Key = key;
        Price = price;
    }
}
