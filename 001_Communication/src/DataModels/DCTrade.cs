namespace Communication.DataModels
{
    /// <summary>
    /// 贸易方式
    /// </summary>
    public class DCTrade
    {
    }
}
