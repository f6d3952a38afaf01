/*
 * Carries a user template backup under the BackupTemplate command. The payload is a 10-byte header
 * followed by the raw file bytes. The header holds a language byte, a user-type byte and an 8-byte
 * user ID. The whole payload is compressed and then encrypted with DESUtil. The sending
 * constructor also records these values on the instance and base packet. The byte-array
 * constructor decrypts and decompresses, then reads the header fields at fixed offsets and keeps
 * the remaining bytes as FileContent.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Data
{
    /// <summary>
    /// 客户端请求备份用户模板
    /// </summary>
    public class DCPacketBackupTemplateRequest : DCPacketRequest
    {
        /// <summary>
        /// 签名key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 文件内容
        /// </summary>
        public byte[] FileContent;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="Data">源数据</param>
        public DCPacketBackupTemplateRequest(byte[] Data) : base(Data)
        {
            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Decompression has to come after decryption, because the sender compressed before
            // encrypting.
            DecodeData = CompressionUtil.Decompress(DecodeData);

            //语言类型
            this.Language = (DCLanguage)DecodeData[0];

            //解构用户类型
            this.UserType = (DCUserType)DecodeData[1];

            //解析用户ID
            this.UserID = BitConverter.ToUInt64(DecodeData, 2);

            // Skip(10) leaves Length - 10 bytes, which is fewer than the Take count, so
            // FileContent is every byte after the header. For example, a 1,010-byte payload yields
            // 1,000 bytes of file content.
            this.FileContent = DecodeData.Skip(10).Take(DecodeData.Length - 2).ToArray();
        }

        /// <summary>
        /// 初始化读取
        /// </summary>
        /// <param name="Language">语言</param>
        /// <param name="UserType">用户类型</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="FileContent">文件内容</param>
        public DCPacketBackupTemplateRequest(DCLanguage Language, DCUserType UserType, UInt64 UserID, byte[] FileContent)
        {
            this.Language = Language;
            this.FileContent = FileContent;
            this.UserType = UserType;
            this.UserID = UserID;

            // The layout is: byte 0 language, byte 1 user type, bytes 2 to 9 UserID, then the file
            // bytes. BitConverter writes UserID in the machine's byte order, and the parser reads
            // it back the same way.
            List<byte> dataList = new List<byte>();

            //加入语言类型
            dataList.Add((byte)Language);

            //加入用户类型
            dataList.Add((byte)UserType);

            //加入用户ID
            dataList.AddRange(BitConverter.GetBytes(UserID));

            //加入文件内容
            dataList.AddRange(FileContent);

            // The header and the file bytes are compressed together, so the receiver has to
            // decompress before it can read even the language byte.
            byte[] zipedData = CompressionUtil.Compress(dataList.ToArray());
            byte[] resultData = DESUtil.Encrypt(zipedData, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.BackupTemplate, 1, 0, resultData.ToArray());
        }

    }
}
