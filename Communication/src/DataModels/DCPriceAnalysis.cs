namespace Communication.DataModels
{
    /// <summary>
    /// 价格分析
    /// </summary>
    public class DCPriceAnalysis
    {
    }
}
