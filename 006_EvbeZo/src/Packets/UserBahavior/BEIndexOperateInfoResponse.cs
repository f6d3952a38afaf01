using EvbeZo.Packets.Base;
using EvbeZo.Protocol;
using EvbeZo.Utils.Security;

namespace EvbeZo.Packets.UserBahavior
{
    /// <summary>
    /// 上传BEIndexOperateInfo包到服务器后获取的信息
    /// </summary>
    public class BEIndexOperateInfoResponse : DCPacketResponse
    {
    }
}
