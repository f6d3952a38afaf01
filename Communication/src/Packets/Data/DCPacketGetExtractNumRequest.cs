/*
 * Builds and reads a GetExtractNum request whose encrypted payload is a single byte holding the
 * language. The typed constructor sets the user fields on the packet and encrypts the one-byte
 * body. The byte-array constructor decrypts the body with the same key and reads that byte back.
 */
using System.Collections.Generic;
using System.Linq;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using Communication.Utils;

namespace Communication.Packets.Data
{
    public class DCPacketGetExtractNumRequest : DCPacketRequest
    {
        /// <summary>
        /// 加密密钥
        /// </summary>
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketGetExtractNumRequest(byte[] Data)
            : base(Data)
        {
            // There is no decompression step here, because the writer encrypts the raw byte
            // without compressing it.
            var tdata = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Language = (DCLanguage)tdata[0];
        }

        public DCPacketGetExtractNumRequest(DCLanguage Language, DCUserType UserType, ulong UserID)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.UserType = UserType;

            List<byte> data = new List<byte>();
            data.Add((byte)Language);
            // Only the language goes into the payload. UserType and UserID are set on the packet
            // itself.
            byte[] udata = DESUtil.Encrypt(data.ToArray(), _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetExtractNum, 1, 0, udata);
        }
    }
}
