/*
 * Builds and parses the customs class request, whose payload is a single language byte,
 * DES-encrypted with the instance key and sent under GetCustomsClass. The byte-array constructor
 * lets the base class load the packet, then decrypts it and reads the byte back.
 */
using System.Collections.Generic;
using System.Linq;
using Communication.Packets.Base;
using Communication.Protocol;
using Pellato.Helper;
using Communication.Utils.Security;
using Communication.DataModels;

namespace Communication.Packets.Customs
{
    /// <summary>
    /// 类别数据包
    /// </summary>
    public class DCPacketGetCustomsClassRequest : DCPacketRequest
    {
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 获取海关类别请求的构造函数
        /// </summary>
        /// <param name="Language">语言</param>
        public DCPacketGetCustomsClassRequest(DCLanguage Language)
        {
            List<byte> list = new List<byte>();

            list.Add((byte)Language);

            // There is no compression step here, unlike in the response packets, so the reader
            // only decrypts.
            byte[] encrypted = DESUtil.Encrypt(list.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCustomsClass, 1, 0, encrypted);
        }

        /// <summary>
        /// 由二进制数据构造海关类别请求
        /// </summary>
        /// <param name="Data">待构造DCPacket的二进制数据</param>
        public DCPacketGetCustomsClassRequest(byte[] Data)
            : base(Data)
        {
            byte[] decrypted = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Reads the byte that the other constructor places at the head of the payload.
            Language = (DCLanguage)decrypted[0];
        }
    }
}
