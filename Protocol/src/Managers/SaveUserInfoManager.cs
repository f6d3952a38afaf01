/*
 * Saves the logged-in user's profile by sending 13 caller-supplied values together with the cached
 * user type and ID, then reports success or failure through a ResultModel. Unlike most managers
 * here, exec may be null, in which case the call completes without notifying anyone.
 */
using Communication.Packets.Base;
using Communication.Packets.User;
using Communication.Sockets;
using Pellato.Data.Models;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;
using System;

namespace Protocol.Managers
{
    /// <summary>
    /// 保存个人资料
    /// </summary>
    public class SaveUserInfoManager : ProtocolManagerBase
    {
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel result = new ResultModel()
            {
                IsSucceed = false
            };
            // Element 1 is unboxed to DCGender and the other elements are read through ToString.
            // CachesClass.LoginInfo must already be set by a login.
            DCPacket packet = new DCPacketSaveUserInfoRequest(Communication.Protocol.DCLanguage.Chinese, parameters[0].ToString(), (Communication.Protocol.DCGender)parameters[1],
                parameters[2].ToString(), parameters[3].ToString(), parameters[4].ToString(), parameters[5].ToString(), parameters[6].ToString(), parameters[7].ToString(),
                parameters[8].ToString(), parameters[9].ToString(), parameters[10].ToString(), parameters[11].ToString(), parameters[12].ToString(), CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId);

            byte[] response = null;
            response = RequestAgentManager.Request(packet);
            if (response == null || response.Length == 0)
            {
                result.Message = "操作失败, 网络无响应!";
                // The null check on exec lets a caller send the save without a callback.
                if (exec != null)
                    exec(result);
                return;
            }
            DCPacketSaveUserInfoResponse respon = new DCPacketSaveUserInfoResponse(response);
            // Only Success sets IsSucceed. Other codes return a failure with no message.
            if (respon.ResultCode == Communication.Protocol.DCResultCode.Success)
            {
                result.IsSucceed = true;
            }
            if (exec != null)
                exec(result);
        }
    }
}
