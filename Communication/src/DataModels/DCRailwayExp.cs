namespace Communication.DataModels
{
    /// <summary>
    /// 铁路运费
    /// </summary>
    public class DCRailwayExp
    {
    }
}
