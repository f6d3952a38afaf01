namespace Protocol.Models
{
    /// <summary>
    /// 海关省份
    /// </summary>
    public class CustomProvince
    {
    }
}
