/*
 * Sends a BEUserSearchInfo as JSON after a language byte, encrypted with DESUtil and wrapped under
 * command SendBESearchInfo. The receiving constructor decrypts the base packet's Data with the
 * same key and turns the JSON back into the object. The layout both sides share is the language at
 * offset 0, then UTF-8 JSON ending at the first zero byte or at the end of the data.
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
    /// 上传BEUserSearchInfo包
    /// </summary>
    public class BEUserSearchInfoRequest : DCPacketRequest
    {
        /// <summary>
        /// 传入对象BEUserSearchInfo
        /// </summary>
        public BEUserSearchInfo BEUserSearchInfo { get; set; }
        /// <summary>
        /// The 8-byte key used for both encryption and decryption; the two constructors only agree
        /// while this array is unchanged on both ends.
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };

        /// <summary>
        /// 客户端语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 接收时构建BEUserSearchInfoRequest
        /// </summary>
        /// <param name="Data"></param>
        public BEUserSearchInfoRequest(Byte[] Data)
            : base(Data)
        {
            //解密
            Byte[] decryptByte = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // The first decrypted byte is the language written by the sending constructor.
            Language = (DCLanguage)decryptByte[0];
            int index = 1;

            // Collects the bytes after the language up to the zero terminator; a null search info
            // on the sending side leaves this empty.
            var str= Encoding.UTF8.GetString(decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray());
            //BEUserSearchInfo
            BEUserSearchInfo = JsonHelper.FromJsonTo<BEUserSearchInfo>(str); 
        }
        /// <summary>
        /// 发送时构建BEUserSearchInfoRequest
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="bEUserSearchInfo"></param>
        /// <param name="userType"></param>
        /// <param name="userId"></param>
        public BEUserSearchInfoRequest(DCLanguage Language, BEUserSearchInfo bEUserSearchInfo, DCUserType userType, ulong userId)
        {
            UserType = userType;
            UserID = userId;

            this.BEUserSearchInfo = bEUserSearchInfo;

            List<byte> list = new List<byte>();
            list.Add((byte)Language);
            // A null bEUserSearchInfo sends just the language byte, with no JSON and no
            // terminator.
            if (bEUserSearchInfo != null)
            {
                string json = JsonHelper.ToJson(bEUserSearchInfo);
                list.AddRange(Encoding.UTF8.GetBytes(json));
                list.Add(0);
            }

            //加密
            Byte[] crypterBytes = DESUtil.Encrypt(list.ToArray(), _EncryptKey);

            // The encrypted body is wrapped under SendBESearchInfo with a new identifier and the
            // literal arguments 1 and 0.
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.SendBESearchInfo, 1, 0, crypterBytes.ToArray());
        }

    }
}
