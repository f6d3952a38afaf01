/*
 * Builds and reads a GetNewDirectory request whose encrypted payload is a single language byte.
 * The typed constructor records the user type and id on the packet, encrypts the one-byte body and
 * passes it to Init. The byte-array constructor decrypts with the same key and reads the language
 * back from the first byte.
 */
using System.Collections.Generic;
using System.Linq;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Utils.Security;
using Communication.Utils;

namespace Communication.Packets.Data
{
    public class DCPacketGetNewDirectoryRequest : DCPacketRequest
    {
        /// <summary>
        /// 加密密钥
        /// </summary>
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 获取目录 请求
        /// </summary>
        public DCPacketGetNewDirectoryRequest(byte[] Data)
            : base(Data)
        {
            // The body is not compressed, so decryption alone recovers the language byte at index
            // 0.
            var tdata = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Language = (DCLanguage)tdata[0];
        }

        /// <summary>
        /// 获取目录 请求
        /// </summary>
        public DCPacketGetNewDirectoryRequest(DCLanguage Language,DCUserType userType,ulong userId)
        {
            this.UserType = userType;
            this.UserID = userId;
            List<byte> data = new List<byte>();
            // The user type and id go on the packet itself, not into this payload.
            data.Add((byte)Language);

            var udata = DESUtil.Encrypt(data.ToArray(), _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetNewDirectory, 1, 0, udata.ToArray());
        }
    }
}
