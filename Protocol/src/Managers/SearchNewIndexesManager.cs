/*
 * Runs a paged search by sending two numbers, three string arrays, a string and the logged-in
 * user's identity in a search request. On success it copies the paging figures and result items
 * from the reply into a SearchNewProtocolModel carried by the ResultModel. exec may be null.
 */
using Communication.Packets.Base;
using Communication.Packets.Data;
using Communication.Sockets;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;
using System;

namespace Protocol.Managers
{
    public class SearchNewIndexesManager : ProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<SearchNewProtocolModel> result = new ResultModel<SearchNewProtocolModel>()
            {
                IsSucceed = false
            };
            // Elements 0 and 1 go through ToString and int.Parse, so both 2 and "2" are accepted,
            // while non-numeric text throws FormatException. Elements 2 to 5 use as-casts, so a
            // value of the wrong type is passed on as null.
            DCPacket packet = new DCPacketSearchNewIndexesRequest(Communication.Protocol.DCLanguage.Chinese,
                int.Parse(parameters[0].ToString()), int.Parse(parameters[1].ToString()), parameters[2] as string[], parameters[3] as string[], parameters[4] as string[],
                parameters[5] as string,CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId);

            byte[] response = null;
            response = RequestAgentManager.Request(packet);
            // A null or zero-length reply ends the call with a no-response message.
            if (response == null || response.Length == 0)
            {
                result.Message = "操作失败, 网络无响应!";
                if (exec != null)
                    exec(result);
                return;
            }
            DCPacketSearchNewIndexesResponse searchRespon = new DCPacketSearchNewIndexesResponse(response);
            if (searchRespon.ResultCode == Communication.Protocol.DCResultCode.Success)
            {
                result.IsSucceed = true;
                // The page, size, page count, total rows and item list are copied from the reply.
                // Content stays unset when the code is not Success.
                SearchNewProtocolModel model = new SearchNewProtocolModel();
                model.CurrentPage = searchRespon.Page;
                model.PageSize = searchRespon.Size;
                model.TotalPage = searchRespon.Pages;
                model.TotalCount = searchRespon.TotalRows;
                model.DataItems = searchRespon.DCNewIndexInfoList;

                result.Content = model;
            }
            if (exec != null)
                exec(result);
        }
    }
}
