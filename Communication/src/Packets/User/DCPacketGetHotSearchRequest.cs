/*
 * Builds and reads the hot-search-list request, which holds a language byte, an 8-byte user ID and
 * a user-type byte, DES-encrypted with the class key. The three-argument constructor stores the
 * fields, serializes and encrypts them, then calls Init with the GetHotSearchList command. The
 * byte-array constructor decrypts the payload and reads the same three fields back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils;
using Communication.Utils.Security;
using System.Linq;
using Communication.DataModels;

namespace Communication.Packets.User
{
    public class DCPacketGetHotSearchRequest : DCPacketRequest
    {
        #region 请求热门搜索

        private byte[] _EncryptKey = new byte[] { 0x73, 0x20, 0x62, 0x0A, 0xA0, 0xEF, 0xF8, 0xF9 };
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 获取数据括中的信息
        /// </summary>
        public DCPacketGetHotSearchRequest(byte[] Data)
            : base(Data)
        {
            // DES 解密
            byte[] buffer = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // 序列化语言标识
            this.Language = (DCLanguage)buffer[0];
            // i tracks the read offset. It starts just after the language byte, and once the 8 ID
            // bytes are consumed it reaches 9, the position of the user-type byte.
            int i = 1;

            // 序列化用户ID
            byte[] user = buffer.Skip(1).Take(8).ToArray();
            this.UserID = BitConverter.ToUInt64(user, 0);
            i += user.Length;

            //序列化用户类型
            this.UserType = (DCUserType)buffer[i];
        }

        /// <summary>
        /// 构建括中的信息
        /// </summary>
        public DCPacketGetHotSearchRequest(DCLanguage Language, ulong UserID, DCUserType UserType)
        {
            this.Language = Language;
            this.UserID = UserID;
            this.UserType = UserType;

            // 数据格式化
            List<byte> buffer = new List<byte>();
            // Writes 10 bytes in exactly the order the reader expects: language at 0, ID at 1–8,
            // user type at 9.
            buffer.Add((byte)Language);
            buffer.AddRange(BitConverter.GetBytes(UserID));
            buffer.Add((byte)UserType);

            byte[] data;

            // DES加密
            data = DESUtil.Encrypt(buffer.ToArray(), _EncryptKey);

            // 初始化
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetHotSearchList, 1, 0, data.ToArray());
        }

        #endregion
    }
}
