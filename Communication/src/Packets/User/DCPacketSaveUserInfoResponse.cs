/*
 * Replies to a request to save user info. The body is two bytes, a result code and then a
 * language, DES-encrypted with the class key. One constructor decrypts the data held by the base
 * packet and reads both bytes back. The other encodes and encrypts them, then initializes a single
 * frame (count 1, index 0) under SaveUserInfo.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Communication.Packets.Base;
using Communication.Protocol;
namespace Communication.Packets.User
{
    /// <summary>
    /// 保存用户的基本信息 - 响应
    /// </summary>
    public class DCPacketSaveUserInfoResponse : DCPacketResponse
    {
        public DCLanguage Language = DCLanguage.CHS;
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public DCPacketSaveUserInfoResponse(byte[] Data)
            : base(Data)
        {
            byte[] decrypt = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Byte order matches the encoding constructor: byte 0 is the result code, byte 1 the
            // language.
            this.ResultCode = (DCResultCode)decrypt[0];
            this.Language = (DCLanguage)decrypt[1];
        }

        public DCPacketSaveUserInfoResponse(DCResultCode ResultCode, DCLanguage Language)
        {
            this.ResultCode = ResultCode;
            this.Language = Language;
            List<byte> array = new List<byte>();
            array.Add((byte)ResultCode);
            array.Add((byte)Language);
            byte[] encrypt = Utils.Security.DESUtil.Encrypt(array.ToArray(), _EncryptKey);
            Init(GetIdentifer(), DCProtocolCommand.SaveUserInfo, 1, 0, encrypt);
        }
    }
}
