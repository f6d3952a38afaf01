/*
 * Sends one client-operation record to the server, tagged with the cached login's converted user
 * type and user id.
 */
using Protocol.Caches;
using System;
using EvbeZo.DataModels;
using Communication.Packets.Base;
using EvbeZo.Packets.UserBahavior;
using EvbeZo.Protocol;
using Communication.Protocol;

namespace BEProtocol.Managers
{
    public class ClientOperateManager : BEProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec = null)
        {
            // A parameters[0] of another type becomes null through as; the packet language is
            // fixed to zh_cn.
            DCPacket packet = new BEClientOperateInfoRequest(DCLanguage.zh_cn, parameters[0] as BEClientOperateInfo, Convert(CachesClass.LoginInfo.UserType.ToString()), CachesClass.LoginInfo.UserId);
            RequestManager client = new RequestManager(Consts.ServerIp, Consts.Port);
            client.Request(packet);
        }
    }
}
