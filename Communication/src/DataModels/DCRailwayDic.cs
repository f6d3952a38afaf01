namespace Communication.DataModels
{
    /// <summary>
    /// 铁路字典
    /// </summary>
    public class DCRailwayDic
    {
    }
}
