/*
 * Asks the server for the logged-in user's extraction count and date, using the cached login's
 * user type and ID, and hands the callback a ResultModel wrapping an IndicatorsExtractCountModel.
 * A null or empty reply yields a failure with a timeout message, and a non-success result code
 * yields a failure with no message.
 */
using Communication.Packets.Base;
using Communication.Packets.Data;
using Communication.Protocol;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;
using System;

namespace Protocol.Managers
{
    public class ExtractIndicatorsCountManager : ProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<IndicatorsExtractCountModel> result = new ResultModel<IndicatorsExtractCountModel>() { IsSucceed = false };

            DCPacket packet = new DCPacketGetExtractNumRequest(DCLanguage.Chinese, CachesClass.LoginInfo.UserType,CachesClass.LoginInfo.UserId);

            byte[] packetData = null;

            packetData = RequestAgentManager.Request(packet);

            if (packetData == null || packetData.Length == 0)
            {
                result.Message = "操作超时, 网络无响应";
                exec.Invoke(result);
                return;
            }

            var resp = new DCPacketGetExtractNumResponse(packetData);

            if (resp.ResultCode == DCResultCode.Success)
            {
                result.IsSucceed = true;
                var model = new IndicatorsExtractCountModel();
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // an unparsable string, which nothing here catches; new DateTime reads
                // DateTimeLong as a tick count.
                model.ExtractDate = Convert.ToDateTime(resp.DateTimeString);
                model.Count = resp.ExtractNum;
                model.UserLimitList = resp.UserLimitList;
                model.DateTimeLong = new DateTime(resp.DateTimeLong);
                result.Content = model;
            }

            exec.Invoke(result);
        }
    }
}
