/*
 * Builds and reads the check-code reply, which carries a result code, a language, a user ID and a
 * check-code string in one DES-encrypted payload. The builder writes the fields in order and
 * encrypts them before Init. The byte-array constructor decrypts them and reads them back at fixed
 * offsets, so both sides must keep the same layout.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils;
using Communication.Utils.Security;

namespace Communication.Packets.User
{
    public class DCPacketGetCheckCodeResponse : DCPacketResponse
    {
        #region 回复客户端注册成功的结果数据

        private byte[] _EncryptKey = new byte[] { 0xFE, 0xDC, 0xBA, 0x98, 0x76, 0x54, 0x32, 0x10 };
        private string checkCode;
        public string CheckCode
        {
            get { return checkCode; }
            set { checkCode = value; }
        }
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 获取数据括中的信息
        /// </summary>
        public DCPacketGetCheckCodeResponse(byte[] Data)
            : base(Data)
        {
            // DES 解密
            byte[] buffer = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // 序列化结果代码,初始默认值为 Success
            this.ResultCode = (DCResultCode)buffer[0];
            // 序列化语言标识
            this.Language = (DCLanguage)buffer[1];
            // 序列化用户ID
            this.UserID = BitConverter.ToUInt64(buffer, 2);
            // 序列化验证码
            this.CheckCode = Encoding.UTF8.GetString(buffer, 10, buffer.Length - 10);
        }

        /// <summary>
        /// 构建括中的信息
        /// </summary>
        public DCPacketGetCheckCodeResponse(DCResultCode ResultCode, DCLanguage Language, ulong UserID, string CheckCode)
        {
            this.ResultCode = ResultCode;
            this.Language = Language;
            this.UserID = UserID;
            this.CheckCode = CheckCode;

            // Layout: byte 0 is the result code, byte 1 the language, bytes 2–9 the user ID in
            // BitConverter's machine byte order, and from byte 10 to the end the check code, with
            // no length or terminator. A four-character ASCII code gives 14 bytes before
            // encryption.
            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);
            buffer.Add((byte)Language);
            buffer.AddRange(BitConverter.GetBytes(UserID));
            // The check code must stay last because the reader takes every byte after offset 10 as
            // text, so any field added after it would be read as part of the code.
            buffer.AddRange(Encoding.UTF8.GetBytes(CheckCode));

            byte[] data;

            // DES加密
            data = DESUtil.Encrypt(buffer.ToArray(), _EncryptKey);

            // 初始化
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCheckCode, 1, 0, data);
        }

        #endregion
    }
}
