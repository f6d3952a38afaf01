/*
 * Builds and parses the template download request and response. The request body is not encrypted:
 * a language byte, a user-type byte and an 8-byte user ID, 10 bytes in all. The response is
 * compressed and then DES-encrypted. It holds a result code, language, user type, user ID, an
 * 8-byte LastAccess value, and the file bytes to the end. Both classes set the inherited UserType
 * and UserID when parsing and when building, and both call Init with the RetrieveTemplate command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using Communication.Utils;

namespace Communication.Packets.Data
{
    /// <summary>
    /// 模板下载请求数据包
    /// </summary>
    public class DCPacketRetrieveTemplateRequest : DCPacketRequest
    {
        #region 变量
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// 语言，默认简体中文
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">原始数据</param>
        public DCPacketRetrieveTemplateRequest(byte[] Data)
            : base(Data)
        {
            // The request body is read as is, with no decryption or decompression.
            byte[] decyptData = this.Data.ToArray();
            this.Language = (DCLanguage)decyptData[0];
            this.UserType = (DCUserType)decyptData[1];
            // The user ID occupies bytes 2 to 9, so the body needs at least 10 bytes.
            this.UserID = BitConverter.ToUInt64(decyptData, 2);
        }
        /// <summary>
        /// 根据给出的值生成完整的数据包
        /// </summary>
        /// <param name="UserType">用户类型</param>
        /// <param name="UserID">用户ID</param>
        public DCPacketRetrieveTemplateRequest(DCLanguage Language, DCUserType UserType, UInt64 UserID)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            List<byte> list = new List<byte>();
            list.Add((byte)Language);
            list.Add((byte)UserType);
            // BitConverter writes the ID in the machine's byte order, and the parser reads it back
            // with the same byte order.
            list.AddRange(BitConverter.GetBytes(UserID));

            //初始化数据包
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.RetrieveTemplate, 1, 0, list.ToArray());
        }
        #endregion

    }
    /// <summary>
    /// 模板下载响应数据包
    /// </summary>
    public class DCPacketRetrieveTemplateResponse : DCPacketResponse
    {
        #region 变量
        /// <summary>
        /// 用于加密的一个字节数组
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// 文件内容
        /// </summary>
        public byte[] FileContent;
        /// <summary>
        /// Holds the value sent at offsets 11 to 18 of the response. It is a signed 64-bit number
        /// whose meaning is not decoded here.
        /// </summary>
        private long _LastAccess = 0;

        public long LastAccess
        {
            get { return _LastAccess; }
            set { _LastAccess = value; }
        }
        /// <summary>
        /// 语言，默认简体中文
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">原始数据</param>
        public DCPacketRetrieveTemplateResponse(byte[] Data)
            : base(Data)
        {
            // This reverses the builder: decrypt first, then decompress.
            byte[] decyptData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            decyptData = CompressionUtil.Decompress(decyptData);
            this.ResultCode = (DCResultCode)decyptData[0];
            this.Language = (DCLanguage)decyptData[1];
            this.UserType = (DCUserType)decyptData[2];
            // Offsets: 0 result code, 1 language, 2 user type, 3 to 10 user ID, 11 to 18
            // LastAccess.
            this.UserID = BitConverter.ToUInt64(decyptData, 3);
            this.LastAccess= BitConverter.ToInt64(decyptData, 3+8);
            // The header is 1+1+1+8+8 = 19 bytes, and the rest is the file. A payload of exactly
            // 19 bytes gives an empty FileContent.
            this.FileContent = decyptData.Skip(19).Take(decyptData.Length - 19).ToArray();

        }
        /// <summary>
        /// 根据给出的值生成完整的数据包
        /// </summary>
        /// <param name="ResultCode">返回结果代码</param>
        /// <param name="Language">语言</param>
        /// <param name="UserType">用户类型</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="FileContent">文件内容</param>
        public DCPacketRetrieveTemplateResponse(DCResultCode ResultCode, DCLanguage Language, DCUserType UserType, UInt64 UserID, byte[] FileContent, long lastAccess)
        {
            this.ResultCode = ResultCode;
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.FileContent = FileContent;
            // The values are stored on the object as well as serialized, so the sender can read
            // them back without parsing.
            this.LastAccess = lastAccess;
            List<byte> list = new List<byte>();
            list.Add((byte)ResultCode);
            list.Add((byte)Language);
            list.Add((byte)UserType);
            list.AddRange(BitConverter.GetBytes(UserID));
            list.AddRange(BitConverter.GetBytes(LastAccess));
            // FileContent must be non-null, because AddRange throws on a null collection. The file
            // bytes go last with no length prefix, and the parser relies on that.
            list.AddRange(FileContent);
            //先压缩
            byte[] compressData = CompressionUtil.Compress(list.ToArray());
            //再加密
            byte[] encryptedData = DESUtil.Encrypt(compressData, _EncryptKey);

            //初始化数据包
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.RetrieveTemplate, 1, 0, encryptedData);
        }
        #endregion

    }
}
