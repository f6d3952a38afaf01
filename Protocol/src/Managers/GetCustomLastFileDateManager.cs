/*
 * Asks the server for the latest data file date, with a request that carries no user information,
 * and passes the date string to the callback inside a ResultModel<string>.
 */
using System;
using Communication.Packets.Base;
using Protocol.Models;
using Protocol.Helpers;
using Communication.Protocol;
using Communication.Packets.Customs;

namespace Protocol.Managers
{
    public class GetCustomLastFileDateManager : ProtocolManagerBase
    {
        /// <summary>
        /// 获取最新数据更新日期
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="exec"></param>
        public override void Excute(object[] parameters, Action<object> exec)
        {
            ResultModel<string> result = new ResultModel<string>() { IsSucceed = false };

            DCPacket packet = new DCPacketGetLastFileDateRequest(DCLanguage.Chinese);

            byte[] packetData = null;

            packetData = RequestAgentManager.Request(packet);

            if (packetData == null || packetData.Length == 0)
            {
                // A null or empty reply yields a failure with a timeout message.
                result.Message = "操作超时, 网络无响应！";
                exec.Invoke(result);
                return;
            }
            
            DCPacketGetLastFileDateResponse resp = new DCPacketGetLastFileDateResponse(packetData);
            if (resp.ResultCode == DCResultCode.Success)
            {
                result.Content = resp.FileDate;
                result.IsSucceed = true;
            }
            // A non-success result code reaches the callback as a failure with neither content nor
            // message.
            exec.Invoke(result);
        }
    }
}
