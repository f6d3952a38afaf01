/*
 * Carries one BEClientOperateInfo object as a request under the SendBEClientOperInfo command. The
 * payload is a language byte followed by the object as zero-terminated UTF-8 JSON, encrypted with
 * the key field but not compressed. The byte-array constructor decrypts it and reads it back in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Pellato.Helper;
using Communication.Utils.Security;
using EvbeZo.DataModels;
using EvbeZo.Protocol;
using Communication.Protocol;

namespace EvbeZo.Packets.UserBahavior
{
    public class BEClientOperateInfoRequest : DCPacketRequest
    {
        private BEClientOperateInfo m_BEClientOperateInfo;

        public BEClientOperateInfo BEClientOperateInfo
        {
            get
            {
                return m_BEClientOperateInfo;
            }
            set
            {
                m_BEClientOperateInfo = value;
            }
        }

        /// <summary>
        /// This must hold the same bytes as the peer's key for the payload to decrypt.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;

        public BEClientOperateInfoRequest(byte[] Data) : base(Data)
        {
            byte[] tempData1 = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // The language byte from the payload replaces the CHS default set on the field.
            this.Language = (DCLanguage)tempData1[0];
            int ItemStartSize = 1;

            // The JSON text runs from offset 1 up to the first zero byte, which is the terminator
            // added by the sending constructor.
            byte[] tempData2 = tempData1.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
            string jsonStr = Encoding.UTF8.GetString(tempData2);
            this.BEClientOperateInfo = JsonHelper.FromJsonTo<BEClientOperateInfo>(jsonStr);
        }

        public BEClientOperateInfoRequest(DCLanguage Language, BEClientOperateInfo bEClientOperateInfo, DCUserType userType, UInt64 userId)
        {
            // UserType and UserID are set on the base packet; they are not part of the encrypted
            // payload built below.
            this.UserType = userType;
            this.UserID = userId;
            this.BEClientOperateInfo = bEClientOperateInfo;
            List<byte> lst = new List<byte>();
            lst.Add((byte)Language);
            // With no info object, only the language byte is encrypted and sent.
            if (m_BEClientOperateInfo != null)
            {
                string jsonStr = JsonHelper.ToJson(m_BEClientOperateInfo);
                lst.AddRange(Encoding.UTF8.GetBytes(jsonStr));
                lst.Add(0x00);
            }
            byte[] EncryData = DESUtil.Encrypt(lst.ToArray(), _EncryptKey);
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.SendBEClientOperInfo, 0x01, 0x00, EncryData.ToArray());
        }
    }
}
