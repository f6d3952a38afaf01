namespace Protocol.Models
{
    /// <summary>
    /// 海关贸易方式
    /// </summary>
    public class CustomTrade
    {
    }
}
