/*
 * Builds and reads a check-code request whose body is one language byte plus the UTF-8 mobile
 * number, DES-encrypted. The byte-array constructor decrypts the data kept after base construction
 * and splits it. The other constructor builds the body and hands the ciphertext to Init with a new
 * identifier.
 */
using System.Linq;
using System.Collections.Generic;
using Communication.Utils;
using Communication.Utils.Security;
using Communication.Protocol;
using Communication.Packets.Base;
using System.Security.Cryptography;
using System.Text;
namespace Communication.Packets.User
{
    public class DCPacketGetCheckCodeRequest : DCPacketRequest
    {
        public string Mobile { get; set; }
        /// <summary>
        /// Both constructors use this key, so a body built here decrypts in the parsing
        /// constructor.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;
        public DCPacketGetCheckCodeRequest(byte[] Data)
            : base(Data)
        {
            byte[] DecryptedData = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
            this.Language = (DCLanguage)DecryptedData[0];
            // With no separator, the mobile number is every byte after the language byte: a
            // decrypted buffer of [language, '1', '3', '8'] yields "138".
            this.Mobile = Encoding.UTF8.GetString(DecryptedData, 1, DecryptedData.Length - 1);
        }
        public DCPacketGetCheckCodeRequest(DCLanguage Language, string Mobile, bool GetReSetPwdCheckCode = false)
        {
            this.Language = Language;
            this.Mobile = Mobile;

            List<byte> Writer = new List<byte>();
            Writer.Add((byte)Language);
            Writer.AddRange(Encoding.UTF8.GetBytes(Mobile));

            var CryptData = DESUtil.Encrypt(Writer.ToArray(), this._EncryptKey);

            // The flag only changes the command; the body is encrypted the same way either way.
            if (GetReSetPwdCheckCode)
                Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetResetPwdCheckCode, 1, 0, CryptData);
            else
                Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCheckCode, 1, 0, CryptData);
        }

    }


}
