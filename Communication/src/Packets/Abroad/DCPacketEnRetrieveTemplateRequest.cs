/*
 * Builds and parses the EnRetrieveTemplate request, a fixed 10-byte body made of a language byte,
 * a user type byte and an 8-byte user id. Neither constructor passes the body through DESUtil, so
 * it travels exactly as written.
 */
using System;
using System.Collections.Generic;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;

namespace Communication.Packets.Abroad
{
    /// <summary>
    /// 拉取模板请求
    /// </summary>
    public class DCPacketEnRetrieveTemplateRequest : DCPacketRequest
    {
        /// <summary>
        /// 加密KEY
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">数据包</param>
        public DCPacketEnRetrieveTemplateRequest(byte[] Data)
            : base(Data)
        {
            byte[] by = this.Data.ToArray();
            Language = (DCLanguage)by[0];
            UserType = (DCUserType)by[1];
            // The user id starts at offset 2, after the two one-byte fields; a body shorter than
            // 10 bytes makes ToUInt64 throw ArgumentException.
            UserID = BitConverter.ToUInt64(by, 2);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DCPacketEnRetrieveTemplateRequest(DCLanguage Language, DCUserType UserType, UInt64 UserID)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            List<byte> lstByte = new List<byte>();
            //填充包体
            lstByte.Add((byte)Language);
            lstByte.Add((byte)UserType);
            // GetBytes(UInt64) adds 8 bytes in machine byte order, ending the 10-byte body.
            lstByte.AddRange(BitConverter.GetBytes(UserID));
            // The plain body goes to Init as is, which is why the parsing constructor reads
            // this.Data directly.
            Init(GetIdentifer(),
                 DCProtocolCommand.EnRetrieveTemplate,
                 (UInt16)DCDataFormat.Include,
                 0,
                 lstByte.ToArray());
        }
    }
}
