/*
 * Lists the network connection modes as int values, with Null as zero.
 */
namespace Protocol.Models
{
    public enum NetConnectType : int
    {
        Null = 0x00,
        HttpProxy = 0x01,
        Socks5Proxy = 0x02,
        WebBrowserDefault = 0x03
    }
}
