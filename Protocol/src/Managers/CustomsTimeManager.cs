/*
 * Fetches the customs code timing record, copies three of its fields into a ScManagerModel and
 * passes that to the optional callback. parameters is ignored.
 */
using Communication.Packets.Customs;
using Communication.Packets.Base;
using Protocol.Helpers;
using Protocol.Models;
using System;
using Communication.Protocol;

namespace Protocol.Managers
{
    public class CustomsTimeManager : ProtocolManagerBase
    {
        #region ProtocolManagerBase 成员

        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<ScManagerModel> resultModel = new ResultModel<ScManagerModel>() { IsSucceed = false };
            DCPacket packet = new DCPacketGetCustomsTimeRequest(Communication.Protocol.DCLanguage.Chinese);
            byte[] requestBytes = null;
            // Blocks until RequestAgentManager returns. Null or empty bytes mean no reply.
            requestBytes = RequestAgentManager.Request(packet);
            if (requestBytes == null || requestBytes.Length == 0)
            {
                resultModel.Message = "操作失败, 网络无响应!";
                if (exec != null) exec(resultModel);
            }
            else
            {
                DCPacketGetCustomsTimeResponse response = new DCPacketGetCustomsTimeResponse(requestBytes);
                // This manager checks ResultCode, so a non-success code leaves Content null and
                // IsSucceed false with no message.
                if (response.ResultCode == DCResultCode.OperationSucceed)
                {
                    ScManagerModel m = new ScManagerModel();
                    // ScodeManager is read only after the success check.
                    m.Field_1 = response.ScodeManager.Field_1;
                    m.LastAccess = response.ScodeManager.LastAccess;
                    m.ScodeYear = response.ScodeManager.ScodeYear;
                    resultModel.Content = m;
                    resultModel.IsSucceed = true;
                }
                if (exec != null) exec(resultModel);
            }
        }
        #endregion
    }
}
