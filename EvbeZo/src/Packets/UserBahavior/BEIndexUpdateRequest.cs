/*
 * Carries a language byte and a client tag between client and server, encrypted with DESUtil under
 * _EncryptKey. The sending constructor writes the language and, only when the tag is not blank,
 * the tag in UTF-8 with a zero terminator. It then encrypts the bytes and calls Init with command
 * SendBEIndexUpdate. The receiving constructor decrypts the base packet's Data and reads the two
 * fields back in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using EvbeZo.Protocol;
using Communication.Protocol;
using Communication.Utils.Security;

namespace EvbeZo.Packets.UserBahavior
{
    /// <summary>
    /// 获取指标信息请求
    /// </summary>
    public class BEIndexUpdateRequest : DCPacketRequest
    {
        private string client_tag;
        private long operate_endtime;
        /// <summary>
        /// 客户端标签
        /// </summary>
        public string Client_tag { get => client_tag; set => client_tag = value; }
        /// <summary>
        /// 指标更新结束时间
        /// </summary>
        public long Operate_endtime { get => operate_endtime; set => operate_endtime = value; }

        /// <summary>
        /// The same 8-byte key must be used when encrypting here and when decrypting on the
        /// receiving side.
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };

        /// <summary>
        /// 客户端语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;
        /// <summary>
        /// 接收时构建BEIndexUpdateRequest
        /// </summary>
        /// <param name="Data"></param>
        public BEIndexUpdateRequest(Byte[] Data)
            : base(Data)
        {
            //解密
            Byte[] decryptByte = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            
            // The language is the first plaintext byte.
            Language= (DCLanguage)decryptByte[0];
            int index = 1;
            //Client_tag
            Byte[] tagBytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
            // When the sender left the tag out because it was blank, nothing follows the language
            // byte and this yields an empty string, so a tag of only spaces arrives as empty.
            Client_tag = Encoding.UTF8.GetString(tagBytes);

            index += tagBytes.Length + 1;
        }

        /// <summary>
        /// 发送时构建BEIndexUpdateRequest
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="client_tag"></param>
        /// <param name="userType"></param>
        /// <param name="userId"></param>
        public BEIndexUpdateRequest(DCLanguage Language, string   client_tag, DCUserType userType, ulong userId)
        {
            UserType = userType;
            UserID = userId;
            this.Client_tag = client_tag;

            List<byte> list = new List<byte>();
            list.Add((byte)Language);

            //Client_tag
            if(!string.IsNullOrWhiteSpace(client_tag))
            {
                list.AddRange(Encoding.UTF8.GetBytes((client_tag) ?? ""));
                list.Add(0);
            }

            //加密
            Byte[] crypterBytes = DESUtil.Encrypt(list.ToArray(), _EncryptKey);

            // The encrypted bytes become the packet body under SendBEIndexUpdate, with the literal
            // arguments 1 and 0.
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.SendBEIndexUpdate, 1, 0, crypterBytes.ToArray());
        }

    }
}
