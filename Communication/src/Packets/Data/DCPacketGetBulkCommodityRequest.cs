/*
 * Requests the bulk-commodity listing with a body that is a single language byte, DES-encrypted
 * without compression. The unpacking constructor decrypts this.Data and reads only that byte.
 */
using System.Collections.Generic;
using System.Linq;
using Communication.Packets.Base;
using Communication.Protocol;

namespace Communication.Packets.Data
{
    /// <summary>
    /// 请求主力矿包
    /// </summary>
    public class DCPacketGetBulkCommodityRequest : DCPacketRequest
    {
        /// <summary>
        /// Not the key used by the ExtractByNum and ExtractIndexes packets; it matches the
        /// bulk-commodity response's key.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x10, 0x32, 0x54, 0x76, 0x98, 0xBA, 0xDC, 0xFE };
        public DCLanguage Language = DCLanguage.CHS;



        /// <summary>
        /// 构造函数（解包）
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public DCPacketGetBulkCommodityRequest(byte[] Data)
            : base(Data)
        {
            byte[] decryptedData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // Only byte 0 is read; this body carries no user type or user ID.
            this.Language = (DCLanguage)decryptedData[0];
        }

        /// <summary>
        /// 构造函数（打包）
        /// </summary>
        /// <param name="Language"></param>
        /// <returns></returns>
        public DCPacketGetBulkCommodityRequest(DCLanguage Language )
        {
            List<byte> dataBytes = new List<byte>();
            dataBytes.Add((byte)Language);
           

            byte[] encryptedData = Utils.Security.DESUtil.Encrypt(dataBytes.ToArray(), _EncryptKey);

            // Tags the body with the GetBulkCommodityInfo command and a fresh identifier.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetBulkCommodityInfo, 1, 0, encryptedData.ToArray());
        }
    }
}
