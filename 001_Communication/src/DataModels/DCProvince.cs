namespace Communication.DataModels
{
    /// <summary>
    /// 省份
    /// </summary>
    public class DCProvince
    {
    }
}
