/*
 * Carries the reply to EnRetrieveTemplate: a 19-byte header of result code, language, user type,
 * user id and last-access value, followed by the raw template file bytes. The sending constructor
 * compresses the whole body and then DES-encrypts it with the class key. The receiving constructor
 * decrypts, decompresses and then reads at fixed offsets, taking everything after the header as
 * the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;
using Communication.Utils;

namespace Communication.Packets.Abroad
{
    /// <summary>
    /// 拉取模板响应
    /// </summary>
    public class DCPacketEnRetrieveTemplateResponse : DCPacketResponse
    {
        /// <summary>
        /// The file's length is not stored; on parsing it is whatever follows offset 19.
        /// </summary>
        public Byte[] FileContent;
        private Int64 lastAccess;
        public Int64 LastAccess
        {
            get { return lastAccess; }
            set { lastAccess = value; }
        }
        /// <summary>
        /// 加密KEY
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x21, 0x22, 0x23, 0x24, 0x25, 0x26, 0x27, 0x28 };
        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">数据包</param>
        public DCPacketEnRetrieveTemplateResponse(byte[] Data)
            : base(Data)
        {
            // 解密数据
            byte[] buf = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Decompression follows decryption because the sender compresses before it encrypts.
            buf = CompressionUtil.Decompress(buf);
            //由数据写入成员列表
            ResultCode = (DCResultCode)buf[0];
            Language = (DCLanguage)buf[1];
            UserType = (DCUserType)buf[2];
            UserID = BitConverter.ToUInt64(buf, 3);
            // The header uses three single bytes at offsets 0 to 2 and the 8-byte user id at 3 to
            // 10, so LastAccess sits at 11 to 18.
            LastAccess = BitConverter.ToInt64(buf, 11);
            // The rest of the buffer is the file; a 119-byte decompressed buffer gives a 100-byte
            // FileContent.
            FileContent = buf.Skip(19).Take(buf.Length - 19).ToArray();
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DCPacketEnRetrieveTemplateResponse(DCResultCode ResultCode, DCLanguage Language, DCUserType UserType, UInt64 UserID, Byte[] FileContent, Int64 lastAccess)
        {
            this.ResultCode = ResultCode;
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.FileContent = FileContent;
            LastAccess = lastAccess;
            List<byte> lstData = new List<byte>();
            //填充包体
            lstData.Add((byte)ResultCode);
            lstData.Add((byte)Language);
            lstData.Add((byte)UserType);
            lstData.AddRange(BitConverter.GetBytes(UserID));
            lstData.AddRange(BitConverter.GetBytes(LastAccess));
            // The file bytes go last because the reader takes everything to the end; a null
            // FileContent makes AddRange throw ArgumentNullException.
            lstData.AddRange(FileContent);
            lstData = CompressionUtil.Compress(lstData.ToArray()).ToList<byte>();
            // 加密数据
            byte[] encryptData=DESUtil.Encrypt(lstData.ToArray(),_EncryptKey);
            Init(GetIdentifer(),
                 DCProtocolCommand.EnRetrieveTemplate,
                 (UInt16)DCDataFormat.Include,
                 0,
                 encryptData);
        }
    }
}
