/*
 * User type stored in one byte: User 0, Public 1.
 */
namespace Communication.Protocol
{
    /// <summary>
    /// 用户类型
    /// </summary>
    public enum DCUserType : byte
    {
        User = 0,
        Public = 1,
    }
}
