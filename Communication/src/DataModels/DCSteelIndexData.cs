namespace Communication.DataModels
{
    /// <summary>
    /// 钢铁指标数据
    /// </summary>
    public class DCSteelIndexData
    {
    }
}
