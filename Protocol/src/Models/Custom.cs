namespace Protocol.Models
{
    /// <summary>
    /// 海关口岸
    /// </summary>
    public class Custom
    {
    }
}
