/*
 * Builds and parses an English-language login request packet. One constructor decrypts a received
 * payload with DES and splits it into a language and three strings, and the other packs the same
 * fields and encrypts them with the same key. The plain layout is one language byte, then UTF-8
 * user name, password and machine key separated by zero bytes.
 */
using Communication.Packets.Base;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Abroad
{
    public class DCPacketEnLoginRequest : DCPacketRequest
    {
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 识别码
        /// </summary>
        public string MachineKey { get; set; }
        /// <summary>
        /// The same key encrypts in the building constructor and decrypts in the parsing one, so
        /// both ends must share it.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public Protocol.DCLanguage Language = Protocol.DCLanguage.ENU;
        public DCPacketEnLoginRequest(byte[] Data)
            : base(Data)
        {
            byte[] _Data = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // The first decrypted byte is the language, so an empty decrypted payload would throw
            // here.
            this.Language = (Protocol.DCLanguage)_Data[0];
            int startIndex = 1;
            // Reads up to the next zero byte or the end of the data: bytes 41 42 00 43 after the
            // language byte give "AB" and move startIndex from 1 to 4.
            byte[] arr = _Data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.UserName = System.Text.Encoding.UTF8.GetString(arr);
            startIndex += arr.Length + 1;

            arr = _Data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Password = System.Text.Encoding.UTF8.GetString(arr);
            startIndex += arr.Length + 1;

            arr = _Data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.MachineKey = System.Text.Encoding.UTF8.GetString(arr);
            startIndex += arr.Length + 1;
        }
        public DCPacketEnLoginRequest(Protocol.DCLanguage Language, string UserName, string Password, string MachineKey)
        {
            List<byte> bArr = new List<byte>();
            bArr.Add((byte)Language);
            bArr.AddRange(System.Text.Encoding.UTF8.GetBytes(UserName ?? ""));
            bArr.Add(0);
            bArr.AddRange(System.Text.Encoding.UTF8.GetBytes(Password ?? ""));
            bArr.Add(0);
            // No zero byte follows the machine key, because the parser stops at the end of the
            // data instead.
            bArr.AddRange(System.Text.Encoding.UTF8.GetBytes(MachineKey ?? ""));
            var enData = Utils.Security.DESUtil.Encrypt(bArr.ToArray(), _EncryptKey);
            this.Init(Base.DCPacket.GetIdentifer(), Protocol.DCProtocolCommand.EnLogin, 1, 0, enData.ToArray());
        }
    }
}
