namespace Communication.DataModels
{
    /// <summary>
    /// 运输方式
    /// </summary>
    public class DCTranSport
    {
    }
}
