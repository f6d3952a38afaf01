/*
 * Builds and reads a login request whose body is a language byte, then user name, password and
 * machine key in UTF-8, separated by single zero bytes and DES-encrypted. Parsing decrypts the
 * data kept after base construction and walks the fields with a moving offset. Building writes the
 * same layout and passes the ciphertext to Init under the Login command.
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
    public class DCPacketLoginRequest : DCPacketRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string MachineKey { get; set; }
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;
        public DCPacketLoginRequest(byte[] Data)
            : base(Data)
        {
            byte[] DecryptedData = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
            this.Language = (DCLanguage)DecryptedData[0];


            int Start = 1;
            // Each field runs up to the next zero byte or the end of the buffer, so the machine
            // key, written without a trailing zero, still reads in full.
            byte[] Field = DecryptedData.Skip(Start).TakeWhile((value, index) => value != 0).ToArray();
            this.UserName = Encoding.UTF8.GetString(Field);
            // Adding one skips the separator: for a body [lang, 'a', 'l', 0, 'p', 'w', 0, 'k'],
            // Start goes 1, then 4, then 7.
            Start += Field.Length + 1;

            Field = DecryptedData.Skip(Start).TakeWhile((value, index) => value != 0).ToArray();
            this.Password = Encoding.UTF8.GetString(Field);
            Start += Field.Length + 1;

            Field = DecryptedData.Skip(Start).TakeWhile((value, index) => value != 0).ToArray();
            this.MachineKey = Encoding.UTF8.GetString(Field);
            Start += Field.Length + 1;

        }
        public DCPacketLoginRequest(DCLanguage Language, string UserName, string Password, string MachineKey)
        {
            List<byte> Writer = new List<byte>();
            Writer.Add((byte)Language);
            // A null string becomes an empty field while both separators stay, so the parser still
            // finds three fields.
            Writer.AddRange(Encoding.UTF8.GetBytes(UserName ?? ""));
            Writer.Add(0);
            Writer.AddRange(Encoding.UTF8.GetBytes(Password ?? ""));
            Writer.Add(0);
            Writer.AddRange(Encoding.UTF8.GetBytes(MachineKey ?? ""));

            var CryptData = DESUtil.Encrypt(Writer.ToArray(), this._EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.Login, 1, 0, CryptData.ToArray());
        }

    }


}
