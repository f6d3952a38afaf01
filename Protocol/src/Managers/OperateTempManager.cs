/*
 * Backs up or retrieves a template file for the logged-in user. The length of parameters picks the
 * direction. A non-empty array uploads the bytes in parameters[0] and returns a plain ResultModel.
 * An empty array downloads the stored file, choosing HTTP or TCP from the cached login's IsHttp
 * flag, and returns a ResultModel<TempSyncModel> that carries the file content and its last-access
 * value.
 */
using Communication.Packets.Base;
using Communication.Packets.Data;
using Communication.Sockets;
using Pellato.Helper;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;
using System;

namespace Protocol.Managers
{
    /// <summary>
    /// 历史报价数据（报表）备份与下载
    /// </summary>
    public class OperateTempManager : ProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec)
        {
            // For example, Excute(new object[] { bytes }, cb) uploads, while Excute(new object[0],
            // cb) downloads.
            if (parameters.Length > 0)
            {
                ResultModel result = new ResultModel()
                {
                    IsSucceed = false
                };
                // The as-cast yields null when parameters[0] is not a byte array, and that null is
                // what goes into the request.
                DCPacket packet = new DCPacketBackupTemplateRequest(Communication.Protocol.DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId, parameters[0] as byte[]);
                byte[] response = null;
                response = RequestAgentManager.Request(packet);
                // On upload, a null or empty reply both count as a timeout, and the message asks
                // the user to upload again.
                if (response == null || response.Length == 0)
                {
                    result.Message = "操作超时, 网络无响应，请重新上传";
                    exec(result);
                    return;
                }
                DCPacketBackupTemplateResponse respon = new DCPacketBackupTemplateResponse(response);
                // Only Success marks the upload as done. Other codes return a failure with no
                // message.
                if (respon.ResultCode == Communication.Protocol.DCResultCode.Success)
                {
                    result.IsSucceed = true;

                }
                exec(result);
            }
            else
            {
                ResultModel<TempSyncModel> result = new ResultModel<TempSyncModel>()
                {
                    IsSucceed = false
                };
                DCPacket packet = new DCPacketRetrieveTemplateRequest(Communication.Protocol.DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId);
                byte[] response = null;
                // HTTP is used when there is no cached login or when the login is flagged IsHttp;
                // otherwise the request goes over TCP. The HTTP call waits up to
                // Consts.TimeoutMilliseconds.
                if (CachesClass.LoginInfo == null || CachesClass.LoginInfo.IsHttp)
                {
                    response = new HttpRequestAgentManger().PostRequest(packet.ToBinary(), Consts.TimeoutMilliseconds);
                }
                else
                {
                    response = RequestAgentManager.RequestOverTcp(packet);
                }
                // Unlike the upload branch, only null counts as no reply here. An empty array goes
                // on to be parsed.
                if (response == null)
                {
                    result.Message = "操作超时, 网络无响应，请重新同步";
                    exec(result);
                    return;
                }
                DCPacketRetrieveTemplateResponse respon = new DCPacketRetrieveTemplateResponse(response);
                if (respon.ResultCode == Communication.Protocol.DCResultCode.Success)
                {
                    result.IsSucceed = true;
                    // Content is set only on Success, copying FileContent and LastAccess from the
                    // reply. On failure, Content stays unset.
                    TempSyncModel content = new TempSyncModel();
                    content.FileContent = respon.FileContent;
                    content.LastAccess = respon.LastAccess;
                    result.Content = content;
                }
                exec(result);
            }
        }
    }
}
