/*
 * Sends one user-search record, tagged with the user type and id in CachesClass.LoginInfo.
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
    public class UserSearchManager : BEProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec = null)
        {
            DCPacket packet = new BEUserSearchInfoRequest(DCLanguage.zh_cn, parameters[0] as BEUserSearchInfo, Convert(CachesClass.LoginInfo.UserType.ToString()), CachesClass.LoginInfo.UserId);
            // A new connection is made per call; Request sends the packet's binary form under a
            // static lock, then disconnects.
            RequestManager client = new RequestManager(Consts.ServerIp, Consts.Port);
            client.Request(packet);
        }
    }
}
