using Communication.Packets.Base;
using EvbeZo.Protocol;
using Communication.Utils.Security;

namespace EvbeZo.Packets.UserBahavior
{
    /// <summary>
    /// 上传BEWebPlateInfo包到服务器后获取的信息
    /// </summary>
    public class BEWebPlateInfoResponse : DCPacketResponse
    {
    }
}
