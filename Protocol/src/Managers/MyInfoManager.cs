/*
 * Changes a user's password by sending a change-password request and turning the reply's result
 * code into a ResultModel for exec. The override takes the user type and ID from
 * CachesClass.LoginInfo, so it acts on the logged-in user. The extra overload takes them from the
 * caller instead and can target any account. Both follow the same steps: build the packet, send
 * it, treat an empty reply as no network answer, then map the result code.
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
    /// 修改或重置用户登录 密码
    /// </summary>
    public class MyInfoManager : ProtocolManagerBase
    {
        /// <summary>
        /// parameters[0] is the new password, read through ToString. CachesClass.LoginInfo must
        /// already be set by a successful login, because its UserType and UserId go into the
        /// packet.
        /// </summary>
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel result = new ResultModel()
            {
                IsSucceed = false
            };
            DCPacket packet = new DCPacketChangePasswordRequest(Communication.Protocol.DCLanguage.Chinese, CachesClass.LoginInfo.UserType, CachesClass.LoginInfo.UserId, parameters[0].ToString());
            byte[] response = null;
            response = RequestAgentManager.Request(packet);
            // A null or zero-length reply ends the call early with a no-response message.
            if (response == null || response.Length == 0)
            {
                result.Message = "操作失败, 网络无响应!";
                exec(result);
                return;
            }
            DCPacketChangePasswordResponse respon = new DCPacketChangePasswordResponse(response);
            // Only Success sets IsSucceed. A code other than the three handled here leaves
            // IsSucceed false and Message unset, so the caller sees a failure with no text.
            if (respon.ResultCode == Communication.Protocol.DCResultCode.Success)
            {
                result.IsSucceed = true;
            }
            else if (respon.ResultCode == Communication.Protocol.DCResultCode.UserInfoNotExisted)
            {
                result.Message = "获取用户信息失败!";
            }
            else if (respon.ResultCode == Communication.Protocol.DCResultCode.ProhibitChangePassword)
            {
                result.Message = "身份是游客或者是内部用户，不能修改密码!";
            }
            exec(result);
        }

        /// <summary>
        /// 修改或者重置会员密码
        /// </summary>
        /// <param name="parameters">新密码</param>
        /// <param name="UserType">会员身份</param>
        /// <param name="UserID">会员ID</param>
        public void Excute(object[] parameters, Action<object> exec, Communication.Protocol.DCUserType UserType, ulong UserID)
        {
            ResultModel result = new ResultModel()
            {
                IsSucceed = false
            };
            // The supplied UserType and UserID replace the cached identity used by the override.
            DCPacket packet = new DCPacketChangePasswordRequest(Communication.Protocol.DCLanguage.Chinese, UserType, UserID, parameters[0].ToString());
            byte[] response = null;
            response = RequestAgentManager.Request(packet);
            if (response == null || response.Length == 0)
            {
                result.Message = "操作失败, 网络无响应!";
                exec(result);
                return;
            }
            DCPacketChangePasswordResponse respon = new DCPacketChangePasswordResponse(response);
            if (respon.ResultCode == Communication.Protocol.DCResultCode.Success)
            {
                result.IsSucceed = true;
            }
            else if (respon.ResultCode == Communication.Protocol.DCResultCode.UserInfoNotExisted)
            {
                result.Message = "获取用户信息失败!";
            }
            else if (respon.ResultCode == Communication.Protocol.DCResultCode.ProhibitChangePassword)
            {
                result.Message = "身份是游客或者是内部用户，不能修改密码!";
            }
            exec(result);
        }
    }
}
