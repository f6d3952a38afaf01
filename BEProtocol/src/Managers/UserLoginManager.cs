/*
 * Sends one user-login record to the server, tagged with the user type and id held in
 * CachesClass.LoginInfo.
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
    public class UserLoginManager : BEProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec = null)
        {
            // parameters[0] must be a BEUserLoginInfo, otherwise as passes null into the packet.
            DCPacket packet = new BEUserLoginInfoRequest(DCLanguage.zh_cn, parameters[0] as BEUserLoginInfo, Convert(CachesClass.LoginInfo.UserType.ToString()), CachesClass.LoginInfo.UserId);
            RequestManager client = new RequestManager(Consts.ServerIp, Consts.Port);
            client.Request(packet);
        }
    }
}
