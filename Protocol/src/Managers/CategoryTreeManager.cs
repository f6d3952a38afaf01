/*
 * Fetches the category tree and indicator list below one identifier and reports the result through
 * the callback. The request carries the cached user type and id. The decoded category and
 * indicator lists go into a result model that is marked succeeded only when the server returns
 * OperationSucceed.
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
    /// <summary>
    /// 品种树
    /// </summary>
    public class CategoryTreeManager : ProtocolManagerBase
    {
        #region ProtocolManagerBase 成员

        public override void Excute(object[] parameters, System.Action<object> exec)
        {
            ResultModel<CategoryAndIndicatorsProtocolModel> resultModel = new ResultModel<CategoryAndIndicatorsProtocolModel>() { IsSucceed = false };
            // parameters[0] can be any object whose ToString parses as a ulong. A null array, a
            // missing element or non-numeric text throws here, before any request is sent.
            DCPacket packet = new DCPacketGetCategoryTreeRequest(DCLanguage.Chinese, ulong.Parse(parameters[0].ToString()), CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId);
            byte[] requestBytes = null;
            //发送请求并接受数据
            requestBytes = RequestAgentManager.Request(packet);

            if (requestBytes == null || requestBytes.Length == 0)
            {
                resultModel.Message = "操作失败, 网络无响应!";
                // exec is called without a null check, so callers must pass a callback.
                exec(resultModel);
            }
            else
            {
                DCPacketGetCategoryTreeResponse response = new DCPacketGetCategoryTreeResponse(requestBytes);
                if (response.ResultCode == DCResultCode.OperationSucceed)
                {
                    resultModel.IsSucceed = true;
                    CategoryAndIndicatorsProtocolModel model = new CategoryAndIndicatorsProtocolModel();
                    model.DCCategoryInfoList = response.DCCategoryInfoList;
                    model.DCIndexInfoList = response.DCIndexInfoList;
                    resultModel.Content = model;
                }

                exec(resultModel);
            }
        }
        #endregion
    }
}
