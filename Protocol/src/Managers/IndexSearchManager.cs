/*
 * Runs an index search on the server using four caller-supplied values plus the cached login's
 * user type and ID. It hands the callback the response's page, size, page count, total row count
 * and index list in a SearchProtocolModel.
 */
using System;
using Communication.Packets.Base;
using Communication.Packets.Data;
using Communication.Protocol;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;

namespace Protocol.Managers
{
    public class IndexSearchManager : ProtocolManagerBase
    {
        #region Methods

        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<SearchProtocolModel> result = new ResultModel<SearchProtocolModel>() { IsSucceed = false };

            // The casts require parameters[0] and [1] to be boxed ints, [2] a string array and [3]
            // a DCIndexType. A mismatch throws InvalidCastException, which nothing here catches.
            DCPacket packet = new DCPacketSearchIndexesRequest(DCLanguage.Chinese,(int)parameters[0], (int)parameters[1], (string[])parameters[2], (DCIndexType)parameters[3], CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId);

            byte[] packetData = null;

            packetData = RequestAgentManager.Request(packet);

            if (packetData == null || packetData.Length == 0)
            {
                result.Message = "操作失败, 网络无响应!";
                exec.Invoke(result);
                return;
            }

            var resp = new DCPacketSearchIndexesResponse(packetData);

            if (resp.ResultCode == DCResultCode.Success)
            {
                result.IsSucceed = true;
                var model = new SearchProtocolModel();
                model.CurrentPage = resp.Page;
                model.PageSize = resp.Size;
                model.TotalPage = resp.Pages;
                model.TotalCount = resp.TotalRows;
                model.DataItems = resp.DCIndexInfoList;
                result.Content = model;
            }

            // A non-success code reaches the callback as a failure with no message.
            exec.Invoke(result);
        }

        #endregion
    }
}
