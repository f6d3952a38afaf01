/*
 * Language stored in one byte; the four Chinese names share value 0.
 */
namespace Communication.Protocol
{
    /// <summary>
    /// 语言
    /// </summary>
    public enum DCLanguage : byte
    {
        CHS = 0,
        CN = CHS,
        Chinese = CHS,
        zh_cn = CHS,
        ENU = 1,
    }
}
