/*
 * Sends an index-update request carrying a single string, tagged with the cached login's user type
 * and id.
 */
using Protocol.Caches;
using System;
using Communication.Packets.Base;
using EvbeZo.Packets.UserBahavior;
using EvbeZo.Protocol;
using Communication.Protocol;

namespace BEProtocol.Managers
{
    public class IndexUpdateManager : BEProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec = null)
        {
            // A non-string parameters[0] becomes null; Convert re-parses the user type's text,
            // defaulting to User.
            DCPacket packet = new BEIndexUpdateRequest(DCLanguage.zh_cn, parameters[0] as string, Convert(CachesClass.LoginInfo.UserType.ToString()), CachesClass.LoginInfo.UserId);
            RequestManager client = new RequestManager(Consts.ServerIp, Consts.Port);
            client.Request(packet);
        }
    }
}
