/*
 * Builds and parses the EnGetExtractNum request, whose body is one language byte DES-encrypted
 * with the class key. The sending constructor keeps language, user type and user id on the packet
 * object but writes only the language into the body. The receiving constructor decrypts the base
 * packet's Data and reads that single byte back into Language.
 */
using System;
using System.Collections.Generic;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;
using Communication.DataModels;

namespace Communication.Packets.Abroad
{
    /// <summary>
    /// 获取当前拉取数量请求
    /// </summary>
    public class DCPacketEnGetExtractNumRequest : DCPacketRequest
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
        public DCPacketEnGetExtractNumRequest(byte[] Data)
            : base(Data)
        {
            // 解密数据
            byte[] buf = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            //由数据写入成员列表
            Language = (DCLanguage)buf[0];
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DCPacketEnGetExtractNumRequest(DCLanguage Language, DCUserType UserType, ulong UserID)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.UserType = UserType;
            // The body is one byte before encryption; user type and user id are not written into
            // it.
            List<byte> lstByte = new List<byte>();
            //填充包体
            lstByte.Add((byte)Language);
            // 加密数据
            byte[] buf = DESUtil.Encrypt(lstByte.ToArray(), _EncryptKey);
            // The encrypted byte is sent under the EnGetExtractNum command, the same command its
            // response uses.
            Init(GetIdentifer(),
                 DCProtocolCommand.EnGetExtractNum,
                 (UInt16)DCDataFormat.Include,
                 0,
                 buf);
        }
    }
}
