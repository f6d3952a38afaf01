/*
 * Requests an SMS verification code for the phone number in parameters[0] and reports the outcome
 * to the callback as a ResultModel<string>. On success the code itself becomes the result content.
 * Known failure codes get specific messages and any other code gets a generic one.
 */
using System;
using Communication.Packets.Base;
using Protocol.Models;
using Communication.Protocol;
using Protocol.Helpers;
using Communication.Packets.User;
namespace Protocol.Managers
{
    public class GetCheckCodeManager : ProtocolManagerBase
    {
        /// <summary>
        /// 获取短信验证码 
        /// </summary>
        /// <param name="parameters">
        /// [0] 手机
        /// </param>
        /// <param name="exec"></param>
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<string> result = new ResultModel<string>() { IsSucceed = false };

            // The final flag is false here; the retrieve-password manager sends the same request
            // type with true.
            DCPacket packet = new DCPacketGetCheckCodeRequest(DCLanguage.Chinese, parameters[0].ToString(), false);

            byte[] packetData = null;

            packetData = RequestAgentManager.Request(packet);

            // A null or empty reply counts as no response; the callback still runs once, with a
            // failure.
            if (packetData == null || packetData.Length == 0)
            {
                result.Message = "操作失败, 网络无响应!";
                exec.Invoke(result);
                return;
            }

            DCPacketGetCheckCodeResponse resp = new DCPacketGetCheckCodeResponse(packetData);

            if (resp.ResultCode == DCResultCode.Success)
            {
                result.IsSucceed = true;

                result.Content = resp.CheckCode;
            }
            else if (resp.ResultCode == DCResultCode.PhoneNumberFormatError)
            {
                result.IsSucceed = false;

                result.Message = "手机格式不正确！";
            }
            else if (resp.ResultCode == DCResultCode.PhoneNumberSendFail)
            {
                result.IsSucceed = false;

                result.Message = "发送验证码失败，请检查手机号码是否正确！";
            }
            else if (resp.ResultCode == DCResultCode.UserPhoneExist)
            {
                // IsSucceed is not set in this branch but stays false from initialization, so the
                // result still reads as a failure.
                result.Message = "该手机号已被注册!";
            }
            else
            {
                result.IsSucceed = false;

                result.Message = "获取短信验证码失败！";
            }

            exec.Invoke(result);
        }
    }
}
