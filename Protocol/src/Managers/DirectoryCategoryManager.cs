/*
 * Fetches the data directory tree for the logged-in user and passes the list of DCDirectory
 * entries to the callback. The cached user type and id identify the user, and parameters is
 * ignored.
 */
using System;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Packets.Data;
using Communication.Protocol;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;
using System.Collections.Generic;

namespace Protocol.Managers
{
    /// <summary>
    /// 操作数据目录树
    /// </summary>
    public class DirectoryCategoryManager : ProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<List<DCDirectory>> resultModel = new ResultModel<List<DCDirectory>>() { IsSucceed = false };
            DCPacket packet = new DCPacketGetNewDirectoryRequest(DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId);
            byte[] requestBytes = null;
            //发送请求并接受数据
            requestBytes = RequestAgentManager.Request(packet);

            if (requestBytes == null || requestBytes.Length == 0)
            {
                resultModel.Message = "操作失败, 网络无响应!";
                // exec is invoked without a null check, so a null callback throws here and again
                // on the success path.
                exec(resultModel);
            }
            else
            {
                DCPacketGetNewDirectoryResponse response = new DCPacketGetNewDirectoryResponse(requestBytes);
                if (response.ResultCode == DCResultCode.OperationSucceed)
                {
                    resultModel.IsSucceed = true;
                    // Content is the server's list as decoded. On a non-success code it stays
                    // null.
                    resultModel.Content = response.Directorys;
                }

                exec(resultModel);
            }
        }
    }
}
