namespace Communication.DataModels
{
    /// <summary>
    /// 海关字典版本
    /// </summary>
    public class DCScManager
    {
    }
}
