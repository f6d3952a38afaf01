/*
 * Gender stored in one byte: 0 male, 1 female.
 */
namespace Communication.Protocol
{
    /// <summary>
    /// 性别
    /// </summary>
    public enum DCGender : byte
    {
        Male = 0,
        Female = 1,
    }
}
