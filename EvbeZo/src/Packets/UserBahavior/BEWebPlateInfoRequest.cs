/*
 * Sends a BEWebPlateInfo as JSON after a language byte, encrypted with DESUtil and wrapped under
 * command SendWebInfo. The receiving constructor decrypts the base packet's Data with the same key
 * and turns the JSON back into the object. Both sides expect the language at offset 0, followed by
 * UTF-8 JSON that ends at the first zero byte or at the end of the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvbeZo.DataModels;
using Communication.Packets.Base;
using EvbeZo.Protocol;
using Communication.Protocol;
using Communication.Utils.Security;
using Pellato.Helper;

namespace EvbeZo.Packets.UserBahavior
{
    /// <summary>
    /// 请求上传BEWebPlateInfo包
    /// </summary>
    public class BEWebPlateInfoRequest : DCPacketRequest
    {
        /// <summary>
        /// 传入对象BEWebPlateInfo
        /// </summary>
        public BEWebPlateInfo BEWebPlateInfo { get; set; }
        /// <summary>
        /// The 8-byte key shared by the encrypting and decrypting constructors; the two sides only
        /// interoperate while it is identical.
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };

        /// <summary>
        /// 客户端语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 接收时构建BEWebPlateInfoRequest
        /// </summary>
        /// <param name="Data"></param>
        public BEWebPlateInfoRequest(Byte[] Data)
            : base(Data)
        {
            //解密
            Byte[] decryptByte = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // Offset 0 of the decrypted body holds the language.
            Language = (DCLanguage)decryptByte[0];
            int index = 1;
            // The JSON is taken from offset 1 up to the first zero byte; if the sender passed a
            // null info, this string is empty.
            var str = Encoding.UTF8.GetString(decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray());
            //BEWebPlateInfo
            BEWebPlateInfo = JsonHelper.FromJsonTo<BEWebPlateInfo>(str);
        }

        /// <summary>
        /// 发送时构建BEWebPlateInfoRequest
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="bEWebPlateInfo"></param>
        /// <param name="userType"></param>
        /// <param name="userId"></param>
        public BEWebPlateInfoRequest(DCLanguage Language, BEWebPlateInfo bEWebPlateInfo, DCUserType userType, ulong userId)
        {
            UserType = userType;
            UserID = userId;

            this.BEWebPlateInfo = bEWebPlateInfo;

            List<byte> list = new List<byte>();
            list.Add((byte)Language);
            // A null bEWebPlateInfo leaves the payload as the language byte alone.
            if (bEWebPlateInfo != null)
            {
                string json = JsonHelper.ToJson(bEWebPlateInfo);
                list.AddRange(Encoding.UTF8.GetBytes(json));
                list.Add(0);
            }

            //加密
            Byte[] crypterBytes = DESUtil.Encrypt(list.ToArray(), _EncryptKey);

            // The encrypted body is wrapped under SendWebInfo with a new identifier and the
            // literal arguments 1 and 0.
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.SendWebInfo, 1, 0, crypterBytes.ToArray());
        }

    }
}
