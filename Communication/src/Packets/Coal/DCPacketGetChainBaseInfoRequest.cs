/*
 * Builds and reads a request carrying language, user type and user ID, sent under ChainBaseInfo.
 * The 10-byte body is a language byte, a user-type byte and then an 8-byte ID, an order unlike the
 * user-rights request. The sender compresses the body and then DES-encrypts it. The parser
 * decrypts, decompresses, and reads at fixed offsets 0, 1 and 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;

namespace Communication.Packets.Coal
{
    /// <summary>
    /// 煤焦-获取产业链基础信息
    /// </summary>
    public class DCPacketGetChainBaseInfoRequest : Base.DCPacketRequest
    {
        /// <summary>
        /// 对数据进行加密的key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// Defaults to CHS here, where the Abroad packets default to ENU; either constructor
        /// overwrites it.
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;
        /// <summary>
        /// 获取产业链基础信息
        /// </summary>
        /// <param name="language"></param>
        public DCPacketGetChainBaseInfoRequest(DCLanguage language, DCUserType usertype, ulong userId)
        {
            UserID = userId;
            Language = language;
            UserType = usertype;

            //二进制数组，先做数据的组装。
            List<byte> binData = new List<byte>();
            binData.Add((byte)Language);
            binData.Add((byte)UserType);
            // The ID follows the two single bytes, so it starts at offset 2 on the parsing side.
            binData.AddRange(BitConverter.GetBytes(UserID));

            //压缩
            byte[] binCompressionData = Utils.CompressionUtil.Compress(binData.ToArray());

            //将组装后的二进制进行加密
            byte[] binEncryptData = Utils.Security.DESUtil.Encrypt(binCompressionData, _EncryptKey);

            // Init receives the compressed and encrypted body under ChainBaseInfo.
            Init(Communication.Packets.Base.DCPacket.GetIdentifer(), DCProtocolCommand.ChainBaseInfo, (ushort)1, (ushort)0, binEncryptData.ToArray<byte>());
        }

        /// <summary>
        /// Request数据包
        /// </summary>
        /// <param name="data">二进制数据</param>
        public DCPacketGetChainBaseInfoRequest(byte[] data)
            : base(data)
        {
            //解包的时候，先要对收到的数据解密、解压再做处理！
            byte[] DecryptData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Decompression follows decryption, undoing the build steps in reverse order.
            DecryptData = Utils.CompressionUtil.Decompress(DecryptData);

            Language = (DCLanguage)DecryptData[0];
            UserType = (DCUserType)DecryptData[1];
            // Reads the 8 bytes from offset 2 in BitConverter's machine byte order, matching how
            // they were written.
            UserID = BitConverter.ToUInt64(DecryptData, 2);
        }
    }
}
