namespace Communication.DataModels
{
    /// <summary>
    /// 省份集合
    /// </summary>
    public class Provinces
    {
    }
}
