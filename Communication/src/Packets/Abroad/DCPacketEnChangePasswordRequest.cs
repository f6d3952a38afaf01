/*
 * Builds and parses a change-password request packet whose payload is encrypted with DESUtil under
 * a key held in the class. The sending constructor packs language, user type, user ID and new
 * password, encrypts them and hands them to base.Init; the receiving constructor decrypts the base
 * Data and reads the same layout back.
 */
using Communication.Protocol;
using Communication.Packets.Base;
using System.Collections.Generic;
using System;
using Communication.Utils.Security;
using System.Text;
namespace Communication.Packets.Abroad
{

    #region DCPacketEnChangePasswordRequest
    public class DCPacketEnChangePasswordRequest : DCPacketRequest
    {
        private string _NewPassword;
        public string NewPassword
        {
            get
            {
                return _NewPassword;
            }
            set
            {
                _NewPassword = value;
            }
        }
        /// <summary>
        /// Both constructors use this key, so sender and receiver must hold the same bytes.
        /// </summary>
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.ENU;

        public DCPacketEnChangePasswordRequest(byte[] Data) : base(Data)
        {
            // Layout: byte 0 is the language, byte 1 the user type, bytes 2 to 9 the user ID, and
            // the rest the UTF-8 password, so the password "abc" gives 13 bytes.
            byte[] EnDatas = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Language = (DCLanguage)EnDatas[0];
            this.UserType = (DCUserType)EnDatas[1];
            this.UserID = BitConverter.ToUInt64(EnDatas, 2);
            this.NewPassword = Encoding.UTF8.GetString(EnDatas, 10, EnDatas.Length - 10);
        }

        public DCPacketEnChangePasswordRequest(DCLanguage Language,DCUserType UserType, UInt64 UserID, string NewPassword)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.UserType = UserType;
            this.NewPassword = NewPassword;
            List<byte> Datas = new List<byte>();
            Datas.Add((byte)Language);
            Datas.Add((byte)UserType);
            // BitConverter writes 8 bytes in machine byte order, which matches the ToUInt64 read
            // at offset 2 on a machine with the same order.
            Datas.AddRange(BitConverter.GetBytes(UserID));
            Datas.AddRange(Encoding.UTF8.GetBytes(NewPassword));

            byte[] EnDatas = DESUtil.Encrypt(Datas.ToArray(), _EncryptKey);
            base.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnChangePassword, 1, 0, EnDatas);
        }
    }
    #endregion
}
