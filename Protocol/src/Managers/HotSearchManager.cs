/*
 * Fetches the hot-search list for a user ID and user type given in parameters[0] and
 * parameters[1], and passes a ResultModel to the callback if one was supplied. A wrong argument
 * count, no reply, a non-success code and an exception raised inside the try all end in a failed
 * result instead of an exception.
 */
using System;
using Communication.Packets.Base;
using Communication.Packets.Data;
using Communication.Protocol;
using Protocol.Helpers;
using Protocol.Models;

namespace Protocol.Managers
{
    public class HotSearchManager : ProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<System.Collections.Generic.List<Communication.DataModels.DCHotSearch>> result = new ResultModel<System.Collections.Generic.List<Communication.DataModels.DCHotSearch>>() { IsSucceed = false };
            try
            {
                // Any argument count other than two sends nothing and reports failure with no
                // message.
                if (parameters != null && parameters.Length == 2)
                {
                    // These are unboxing casts, so parameters[0] must hold exactly a boxed ulong.
                    // A boxed int throws InvalidCastException, which the catch below turns into a
                    // failed result.
                    DCPacket packet = new Communication.Packets.User.DCPacketGetHotSearchRequest(Communication.Protocol.DCLanguage.Chinese, (ulong)parameters[0], (DCUserType)parameters[1]);
                    byte[] packetData = null;

                    packetData = RequestAgentManager.Request(packet);

                    if (packetData == null || packetData.Length == 0)
                    {
                        result.Message = "网络无响应!";

                        if (exec != null) exec(result);
                        return;
                    }

                    Communication.Packets.User.DCPacketGetHotSearchResponse resp = new Communication.Packets.User.DCPacketGetHotSearchResponse(packetData);

                    if (resp.ResultCode == DCResultCode.Success)
                    {
                        result.IsSucceed = true;
                        result.Content = resp.HotSearch;
                    }
                }
                if (exec != null)
                {
                    exec(result);
                }
            }
            catch (Exception)
            {
                if (exec != null)
                {
                    exec(result);
                }
            }
        }
    }
}
