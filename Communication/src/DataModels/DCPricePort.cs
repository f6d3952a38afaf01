namespace Communication.DataModels
{
    /// <summary>
    /// 价格港口
    /// </summary>
    public class DCPricePort
    {
    }
}
