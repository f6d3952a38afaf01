namespace Protocol.Models
{
    /// <summary>
    /// 收藏栏目
    /// </summary>
    public class CollectModel
    {
    }
}
