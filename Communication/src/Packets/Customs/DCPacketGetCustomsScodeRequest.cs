/*
 * Carries the single language byte of a GetCustomsScode query. The sending constructor encrypts
 * that byte with DESUtil and passes it to Init. The byte-array constructor decrypts the payload
 * and reads the language back from byte 0. This payload is not compressed, unlike the matching
 * reply.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using System.Collections.Generic;
using System.Linq;

namespace Communication.Packets.Customs
{
    /// <summary>
    /// 海关牌种类型查询(DC-TCP-09 接口文档)
    /// </summary>
    public class DCPacketGetCustomsScodeRequest : DCPacketRequest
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
        /// 构造函数
        /// </summary>
        /// <param name="Language">语言</param>
        public DCPacketGetCustomsScodeRequest(DCLanguage Language)
        {
            List<byte> dataList = new List<byte>();

            //语言
            dataList.Add((byte)Language);


            // The one-byte payload is encrypted without compression, so the receiver decrypts it
            // with no decompression step.
            byte[] resultData = DESUtil.Encrypt(dataList.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCustomsScode, 1, 0, resultData);
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="Data">源数据</param>
        public DCPacketGetCustomsScodeRequest(byte[] Data) : base(Data)
        {
            // Only the first decrypted byte is read; any further bytes are ignored.
            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            //解析语言
            this.Language = (DCLanguage)DecodeData[0];
        }
    }
}
