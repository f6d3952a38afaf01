/*
 * Builds and parses the server's reply to a feedback image upload: one result-code byte,
 * optionally followed by a UTF-8 file name. Outgoing bytes are compressed and then DES-encrypted.
 * Incoming bytes are decrypted and then decompressed, the exact reverse, so both steps must stay
 * paired.
 */
namespace Communication.Packets.User
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Communication.Packets.Base;
    using Communication.Protocol;
    using Communication.Utils.Security;
    using Communication.Utils;

    /// <summary>
    /// 意见反馈图片上传-服务器响应数据包
    /// </summary>
    public class DCPacketUploadFeedbackImgResponse : DCPacketResponse
    {
        /// <summary>
        /// This key is shared by both constructors; encryption and decryption must use the same
        /// bytes.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 客户端语言类型
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 文件名
        /// </summary>
        public String FileName { get; set;}

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">解密后的数据</param>
        public DCPacketUploadFeedbackImgResponse(Byte[] Data)
            : base(Data)
        {
            byte[] bytesValue = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
            bytesValue = CompressionUtil.Decompress(bytesValue);

            var index = 0;
            // Byte 0 is the result code; an empty decompressed buffer throws here.
            this.ResultCode = (DCResultCode)bytesValue[index];
            index++;

            // A one-byte body carries no file name and leaves FileName null. Otherwise everything
            // after byte 0 is the name, which has no terminator. For example, a code byte plus
            // "a.png" is 6 bytes and yields "a.png".
            if (bytesValue.Length > 1)
            {
                this.FileName = Encoding.UTF8.GetString(bytesValue.Skip(index).ToArray());
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ResultCode">返回代码</param>
        /// <param name="FileName">文件名</param>
        public DCPacketUploadFeedbackImgResponse(DCResultCode ResultCode, String FileName)
        {
            this.ResultCode = ResultCode;
            this.FileName = FileName;

            List<byte> bytes = new List<byte>();
            bytes.Add((byte)ResultCode);
            // A null or empty name is left out, so the reader sees a one-byte body and gets null
            // back.
            if (!String.IsNullOrEmpty(FileName))
            {
                bytes.AddRange(Encoding.UTF8.GetBytes(FileName));
            }
            // The data is compressed first and then encrypted; the parsing constructor undoes
            // these in reverse order.
            var compressData = CompressionUtil.Compress(bytes.ToArray());
            var encryptData = DESUtil.Encrypt(compressData, this._EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.FeedbackUploadImg, 1, 0, encryptData);
        }
    }
}
