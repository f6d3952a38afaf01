/*
 * Asks the server to clear a customer's device code and passes a plain success or failure result
 * to the optional callback.
 */
using Communication.Packets.Base;
using Communication.Packets.User;
using Protocol.Helpers;
using Protocol.Models;
using System;

namespace Protocol.Managers
{
    /// <summary>
    /// 清除客户端设备码
    /// </summary>
    public class ClearDeviceCodeManager : ProtocolManagerBase
    {
        #region 参数说明
        /// <summary>
        /// 参数说明
        /// </summary>
        /// <param name="parameters">
        /// 必须两个：
        ///     客户ID (ulong)
        ///     Communication.Protocol.DCUserType
        /// </param>
        /// <param name="exec"></param>
        #endregion 参数说明
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel resultModel = new ResultModel() { IsSucceed = false };
            // Any other argument count skips the request and reports failure with no message.
            if (parameters != null && parameters.Length == 2)
            {
                // These are unboxing casts, not conversions: parameters[0] must be a boxed ulong,
                // so a boxed int throws InvalidCastException.
                DCPacket packet = new DCPacketClearDeviceCodeRequest(Communication.Protocol.DCLanguage.Chinese, (ulong)parameters[0], (Communication.Protocol.DCUserType)parameters[1]);//parameters[0]为客户ID
                byte[] requestBytes = null;

                requestBytes = RequestAgentManager.Request(packet);

                if (requestBytes == null || requestBytes.Length == 0)
                {
                    resultModel.Message = "网络无响应!";
                    if (exec != null)
                    {
                        exec(resultModel);
                    }
                    // Returning here keeps the callback from firing a second time at the end of
                    // the method.
                    return;
                }

                // A result code other than OperationSucceed leaves IsSucceed false and Message
                // empty.
                DCPacketClearDeviceCodeResponse response = new DCPacketClearDeviceCodeResponse(requestBytes);
                if (response.ResultCode == Communication.Protocol.DCResultCode.OperationSucceed)
                {
                    resultModel.IsSucceed = true;
                }
            }
            if (exec != null)
            {
                exec(resultModel);
            }
        }
    }
}
