/*
 * Sends a position search for the first parameter, tagged with the cached login's user type and
 * id, then hands a ResultModel to the callback. A null or empty reply yields a failure with a
 * network message. Otherwise the reply is parsed, and Content is filled only when the result code
 * is Succeed. On either path the callback runs once, and only when it is not null.
 */
using Protocol.Caches;
using Protocol.Models;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Packets.Data;
using Protocol.Helpers;

namespace Protocol.Managers
{
    public class SearchPositionManager : ProtocolManagerBase
    {
        /// <summary>
        /// 执行搜索位置请求
        /// </summary>
        /// <param name="parameters">参数, 第一个为搜索关键字</param>
        /// <param name="exec">结果回调</param>
        public override void Excute(object[] parameters, System.Action<object> exec)
        {
            // Starts as a failure, so any path that misses the success branch reports IsSucceed
            // false.
            ResultModel<DCCategoryAndIndex> result = new ResultModel<DCCategoryAndIndex>
            {
                IsSucceed = false
            };

            // `as` gives null for a non-string first element, and an empty array throws here.
            string term = parameters[0] as string;
            Communication.Packets.Base.DCPacket packet = new DCPacketSearchPositionRequest(Communication.Protocol.DCLanguage.CN
                , term
                , CachesClass.LoginInfo.UserType
                , CachesClass.LoginInfo.UserId);
            byte[] buffer = null;
            buffer = RequestAgentManager.Request(packet);
            if (buffer == null || buffer.Length == 0)
            {
                result.Message = "操作失败, 网络无响应!";
                if (exec != null) exec.Invoke(result);
            }
            else
            {
                DCPacketSearchPositionResponse resPacket = new DCPacketSearchPositionResponse(buffer);
                // Any other result code leaves IsSucceed false and Message unset, so the callback
                // gets a failure with no text.
                if (resPacket.ResultCode == Communication.Protocol.DCResultCode.Succeed)
                {
                    result.IsSucceed = true;
                    result.Content = resPacket.CategoryAndIndex;
                }
                if (exec != null) exec.Invoke(result);
            }
        }
    }
}
