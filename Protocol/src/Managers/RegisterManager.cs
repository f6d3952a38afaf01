/*
 * Registers a new account by packing 17 caller-supplied values into a registration request and
 * sending it through RequestAgentManager.Request. The reply's result code becomes a ResultModel
 * that is passed to exec. Parsing the reply sits inside a try, so a reply that cannot be decoded
 * is reported as a generic registration failure instead of an exception.
 */
using Communication.Packets.Base;
using Communication.Packets.User;
using Communication.Protocol;
using Communication.Sockets;
using Pellato.Data.Models;
using Protocol.Helpers;
using Protocol.Models;
using System;

namespace Protocol.Managers
{
    /// <summary>
    /// 注册协议
    /// </summary>
    public class RegisterManager : ProtocolManagerBase
    {
        /// <summary>
        /// Expects at least 17 parameters, with [5] a DCGender.
        /// </summary>
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel result = new ResultModel()
            {
                IsSucceed = false
            };
            // Element 5 is unboxed to DCGender and the rest are read through ToString. A null
            // element or fewer than 17 elements throws here, outside the try, so the exception
            // reaches the caller and exec is not called.
            DCPacket packet = new DCPacketNewRegisterRequest(DCLanguage.Chinese, parameters[0].ToString(), parameters[1].ToString(), parameters[2].ToString(), parameters[3].ToString(), parameters[4].ToString(), (DCGender)parameters[5], parameters[6].ToString(), parameters[7].ToString(), parameters[8].ToString(), parameters[9].ToString(), parameters[10].ToString(), parameters[11].ToString(), parameters[12].ToString(), parameters[13].ToString(), parameters[14].ToString(), parameters[15].ToString(), parameters[16].ToString());
            byte[] response = null;
            response = RequestAgentManager.Request(packet);
            // A null or zero-length reply ends the call with a no-response message.
            if (response == null || response.Length == 0)
            {
                result.Message = "操作失败, 网络无响应!";
                exec(result);
                return;
            }
            // Any exception while decoding or checking the reply discards the partial result and
            // replaces it with a fresh failure result carrying a contact-the-administrator
            // message.
            try
            {

                DCPacketNewRegisterResponse respon = new DCPacketNewRegisterResponse(response);
                // Result codes other than the three handled leave IsSucceed false with no message.
                if (respon.ResultCode == DCResultCode.UserExisted)
                {
                    result.Message = "此机器码已经注册!";
                }
                else if (respon.ResultCode == DCResultCode.UserNameExisted)
                {
                    result.Message = "此帐号已经注册!";
                }
                else if (respon.ResultCode == DCResultCode.Success)
                {
                    result.IsSucceed = true;
                }
            }
            catch
            {
                result = new ResultModel()
                {
                    IsSucceed = false,
                    Message = "注册失败,请联系管理员"
                };
            }
            exec(result);
        }
    }
}
