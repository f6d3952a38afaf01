using Communication.Packets.Base;
using EvbeZo.Protocol;
using Communication.Utils.Security;

namespace EvbeZo.Packets.UserBahavior
{
    /// <summary>
    /// 上传搜索页信息后获取的信息
    /// </summary>
    public class BEUserSearchInfoResponse : DCPacketResponse
    {
    }
}
