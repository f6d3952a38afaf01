/*
 * Fetches one DCSpecial record from the server for the cached logged-in user, keyed by
 * parameters[0] converted to a string, and passes it to the callback wrapped in a ResultModel.
 * Permission-denied and expired-account codes get their own messages.
 */
using System;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Packets.Special;
using Communication.Protocol;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;

namespace Protocol.Managers
{
    public class GetMacroManager : ProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<DCSpecial> result = new ResultModel<DCSpecial>() { IsSucceed = false };

            // The last two request arguments are sent as empty strings; only the first parameter
            // varies per call.
            DCPacket packet = new DCPacketGetSpecialRequest(DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId, parameters[0].ToString(), "", "");
            byte[] packetData = null;

            packetData = RequestAgentManager.Request(packet);

            if (packetData == null || packetData.Length == 0)
            {
                result.Message = "操作超时, 网络无响应！";
                exec.Invoke(result);
                return;
            }
            DCPacketGetSpecialResponse resp = new DCPacketGetSpecialResponse(packetData);

            if (resp.ResultCode == DCResultCode.Success)
            {
                var special = resp.Special;
                result.IsSucceed = true;
                result.Content = special;
            }
            else if (resp.ResultCode == DCResultCode.PermissionDenyed)
            {
                result.Message = "您没有开通相关权限，请联系客服!";
            }
            else if (resp.ResultCode == DCResultCode.UserDateExpire)
            {
                result.Message = "您的权限已经过期，请联系客服!";
            }

            // Other failure codes reach the callback with IsSucceed false and no message.
            exec.Invoke(result);
        }
    }
}
