/*
 * Loads the customs base dictionaries in one request and passes them to the optional callback in a
 * CustomsDicModel. These are the country, customs, province and trade lists. parameters is
 * ignored.
 */
using Communication.Packets.Base;
using Communication.Packets.Customs;
using Protocol.Helpers;
using Protocol.Models;
using System;

namespace Protocol.Managers
{
    public class CustomsBaseManager : ProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<CustomsDicModel> resultModel = new ResultModel<CustomsDicModel>() { IsSucceed = false };
            DCPacket packet = new DCPacketGetCustomsBaseDicRequest(Communication.Protocol.DCLanguage.Chinese);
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
                DCPacketGetCustomsBaseDicResponse response = new DCPacketGetCustomsBaseDicResponse(requestBytes);
                // Success here depends only on the response object existing. ResultCode is not
                // consulted, so the four lists are copied whatever code the server returned.
                if(response!=null)
                {
                    CustomsDicModel m = new CustomsDicModel();
                    m.listDCCountry=response.listDCCountry;
                    m.listDCCustoms=response.listDCCustoms;
                    m.listDCProvince=response.listDCProvince;
                    m.listDCTrade=response.listDCTrade;
                    resultModel.Content = m;
                    resultModel.IsSucceed = true;
                }
                if (exec != null) exec(resultModel);
            }
        }
    }
}
