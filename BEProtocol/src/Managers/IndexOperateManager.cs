/*
 * Sends an index-operation record and its detail list, tagged with the cached login's user type
 * and id.
 */
using Protocol.Caches;
using System;
using System.Collections.Generic;
using EvbeZo.DataModels;
using Communication.Packets.Base;
using EvbeZo.Packets.UserBahavior;
using EvbeZo.Protocol;
using Communication.Protocol;

namespace BEProtocol.Managers
{
    public class IndexOperateManager : BEProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec = null)
        {
            // Expects the record at index 0 and the detail list at index 1; a mistyped entry
            // becomes null through as.
            DCPacket packet = new BEIndexOperateInfoRequest(DCLanguage.zh_cn, parameters[0] as BEIndexOperateInfo, parameters[1] as List<BEIndexOperateDetail>, Convert(CachesClass.LoginInfo.UserType.ToString()), CachesClass.LoginInfo.UserId);
            RequestManager client = new RequestManager(Consts.ServerIp, Consts.Port);
            client.Request(packet);
        }
    }
}
