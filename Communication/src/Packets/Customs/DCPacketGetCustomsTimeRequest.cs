/*
 * Carries the single language byte of a NewCustomTime query, encrypted with DESUtil and not
 * compressed. The byte-array constructor decrypts the payload and reads the language back from
 * byte 0.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using System.Collections.Generic;
using System.Linq;

namespace Communication.Packets.Customs
{
    /// <summary>
    /// Shares the NewCustomTime command with DCPacketGetCustomsTimeResponse, whose payload is
    /// compressed before encryption while this one is not.
    /// </summary>
    public class DCPacketGetCustomsTimeRequest : DCPacketRequest
    {
        /// <summary>
        /// 签名key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 查询返回初始化
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketGetCustomsTimeRequest(byte[] Data) : base(Data)
        {
            // Only byte 0 is read; any further decrypted bytes are ignored.
            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            //解析语言
            this.Language = (DCLanguage)DecodeData[0];
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Language">语言</param>
        public DCPacketGetCustomsTimeRequest(DCLanguage Language)
        {
            List<byte> dataList = new List<byte>();

            //语言
            dataList.Add((byte)Language);

            // The payload is exactly one byte before encryption.
            byte[] resultData = DESUtil.Encrypt(dataList.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.NewCustomTime, 1, 0, resultData);
        }
    }
}
