/*
 * Builds and reads the ChangePassword request. The layout is a language byte, a user type byte,
 * the eight-byte UserID from BitConverter, then the new password in UTF-8 running to the end with
 * no terminator. The whole layout is encrypted with DESUtil under _EncryptKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;

namespace Communication.Packets.User
{
    public class DCPacketChangePasswordRequest : DCPacketRequest
    {
        private byte[] _EncryptKey = new byte[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };
        public DCLanguage Language = DCLanguage.CHS;
        private string _NewPassword;
        public string NewPassword
        {
            get { return _NewPassword; }
            set { _NewPassword = value; }
        }
        public DCPacketChangePasswordRequest(byte[] Data)
            : base(Data)
        {
            byte[] src = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            this.Language = (DCLanguage)src[0];
            UserType = (DCUserType)src[1];
            // The decrypted buffer needs at least 10 bytes or these reads throw. With a 12-byte
            // buffer, the password is bytes 10 and 11.
            UserID = BitConverter.ToUInt64(src, 2);
            this.NewPassword = Encoding.UTF8.GetString(src, 10, src.Length - 10);
        }
        public DCPacketChangePasswordRequest(DCLanguage Language, DCUserType UserType, UInt64 UserID, string NewPassword)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.UserType = UserType;
            this.NewPassword = NewPassword;
            List<byte> result = new List<byte>();
            result.Add((byte)Language);
            result.Add((byte)UserType);
            // BitConverter uses the machine's byte order, so sender and reader must share it for
            // UserID to round-trip.
            result.AddRange(BitConverter.GetBytes(UserID));
            result.AddRange(Encoding.UTF8.GetBytes(NewPassword));
            byte[] data = DESUtil.Encrypt(result.ToArray(), _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.ChangePassword, 1, 0, data);
        }
    }
}
