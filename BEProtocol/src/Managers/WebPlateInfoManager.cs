/*
 * Sends one web-plate record to the server, tagged with the user type and id in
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
    public class WebPlateInfoManager : BEProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec = null)
        {
            // A mistyped parameters[0] becomes null through as; the language is always zh_cn.
            DCPacket packet = new BEWebPlateInfoRequest(DCLanguage.zh_cn, parameters[0] as BEWebPlateInfo, Convert(CachesClass.LoginInfo.UserType.ToString()), CachesClass.LoginInfo.UserId);
            RequestManager client = new RequestManager(Consts.ServerIp, Consts.Port);
            client.Request(packet);
        }
    }
}
