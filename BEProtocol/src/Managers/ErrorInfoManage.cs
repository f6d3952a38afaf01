/*
 * Reports one error record to the server with the cached login's user type and user id.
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
    public class ErrorInfoManage : BEProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec = null)
        {
            DCPacket packet = new BEErrorInfoRequest(DCLanguage.zh_cn, parameters[0] as BEErrorInfo, Convert(CachesClass.LoginInfo.UserType.ToString()), CachesClass.LoginInfo.UserId);
            // Constructing RequestManager connects at once; Request then sends the packet and
            // disconnects, so each call opens its own connection.
            RequestManager client = new RequestManager(Consts.ServerIp, Consts.Port);
            client.Request(packet);
        }
    }
}
