using Communication.Packets.Base;
using EvbeZo.Protocol;
using Communication.Utils.Security;

namespace EvbeZo.Packets.UserBahavior
{
    /// <summary>
    /// 上传登录信息后获取的包信息
    /// </summary>
    public class BEUserLoginInfoResponse : DCPacketResponse
    {
    }
}
