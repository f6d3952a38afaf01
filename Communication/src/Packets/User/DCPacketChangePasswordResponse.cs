/*
 * Carries a ChangePassword reply as two bytes, the result code and the language. These are
 * DES-encrypted under the key the user packets use, with no compression or JSON.
 */
using System.Collections.Generic;
using System.Linq;
using Communication.Utils;
using Communication.Utils.Security;
using Communication.Protocol;

namespace Communication.Packets.User
{
    public class DCPacketChangePasswordResponse : Base.DCPacketResponse
    {
        /// <summary>
        /// 解密Key
        /// </summary>
        private byte[] _EncryptKey = { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };

        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketChangePasswordResponse(byte[] Data)
            : base(Data)
        {
            // There is no decompression step here, matching the building constructor, which
            // encrypts the two raw bytes directly.
            byte[] result = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            ResultCode = (DCResultCode)result[0];
            // Byte 1 replaces the CHS default with the language the sender wrote.
            Language = (DCLanguage)result[1];

        }

        public DCPacketChangePasswordResponse(DCResultCode ResultCode, DCLanguage Language)
        {
            this.ResultCode = ResultCode;
            this.Language = Language;

            List<byte> result = new List<byte>();

            result.Add((byte)ResultCode);

            // The order must match the parser, with the code at index 0 and the language at index
            // 1.
            result.Add((byte)Language);

            byte[] Data = DESUtil.Encrypt(result.ToArray(), _EncryptKey);

            Init(Base.DCPacket.GetIdentifer(), DCProtocolCommand.ChangePassword, 0x01, 0x00, Data);
        }
    }


}
