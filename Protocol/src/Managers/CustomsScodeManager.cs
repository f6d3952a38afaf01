/*
 * Loads the breed dictionary keyed for customs codes and passes it to the optional callback. Of
 * the CustomsDicModel, only dicDCBreed is filled. parameters is ignored.
 */
using Communication.Packets.Customs;
using Protocol.Helpers;
using Protocol.Models;
using System;
using Communication.Packets.Base;

namespace Protocol.Managers
{
    public class CustomsScodeManager : ProtocolManagerBase
    {
        #region ProtocolManagerBase 成员

        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<CustomsDicModel> resultModel = new ResultModel<CustomsDicModel>() { IsSucceed = false };
            DCPacket packet = new DCPacketGetCustomsScodeRequest(Communication.Protocol.DCLanguage.Chinese);
            byte[] requestBytes = null;
            // Blocks until RequestAgentManager returns. Null or empty bytes mean no reply and
            // produce the failure message.
            requestBytes = RequestAgentManager.Request(packet);
            if (requestBytes == null || requestBytes.Length == 0)
            {
                resultModel.Message = "操作失败, 网络无响应!";
                if (exec != null) exec(resultModel);
            }
            else
            {
                DCPacketGetCustomsScodeResponse response = new DCPacketGetCustomsScodeResponse(requestBytes);
                // Success rests on the response object existing, not on its ResultCode.
                if(response!=null)
                {
                    CustomsDicModel m = new CustomsDicModel();
                    m.dicDCBreed = response.dicDCBreed;
                    resultModel.Content = m;
                    resultModel.IsSucceed = true;
                }
                if (exec != null) exec(resultModel);
            }
        }
        #endregion
    }
}
