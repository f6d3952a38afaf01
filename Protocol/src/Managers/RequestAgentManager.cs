using System.Runtime.CompilerServices;
using Communication.Packets.Base;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;

namespace Protocol.Managers
{
    /// <summary>
    /// Sends a request over the transport the login chose and returns the reply packet's bytes, or null when nothing came back.
    /// </summary>
    public class RequestAgentManager
    {
        public static byte[] Request(DCPacket packet)
        {
            try
            {
                var login = CachesClass.LoginInfo;
                if (login != null && login.NetSetting != null && login.NetSetting.NetConnectType == NetConnectType.Socks5Proxy)
                {
                    return RequestOverSocks5(packet);
                }
                if (login == null || login.IsHttp)
                {
                    return new WebDefaultRequestAgent().PostRequest(packet.ToBinary(), Consts.TimeoutMilliseconds);
                }
                return RequestOverTcp(packet);
            }
            catch
            {
                return null;
            }
        }

        // The agents below hold WPF fields, so each is created only in a method of its own.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] RequestOverTcp(DCPacket packet)
        {
            DCPacket reply = new RequestAgentManger(Consts.ServerIp, Consts.Port, true).Request(packet, Consts.TimeoutMilliseconds);
            return reply == null ? null : reply.ToBinary();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static byte[] RequestOverSocks5(DCPacket packet)
        {
            DCPacket reply = new Socks5ProxyRequestAgent(Consts.ServerIp, Consts.Port, true).Request(packet, Consts.TimeoutMilliseconds);
            return reply == null ? null : reply.ToBinary();
        }
    }
}
