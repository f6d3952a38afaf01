/*
 * Carries one BEErrorInfo object as a request under the SendBEErrorInfo command. The payload is a
 * language byte followed by the object as zero-terminated UTF-8 JSON, encrypted with the key field
 * and not compressed. The byte-array constructor decrypts it and reads the parts back in the same
 * order.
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
    public class BEErrorInfoRequest : DCPacketRequest
    {
        private BEErrorInfo m_BEErrorInfo;

        public BEErrorInfo BEErrorInfo
        {
            get
            {
                return m_BEErrorInfo;
            }
            set
            {
                m_BEErrorInfo = value;
            }
        }

        /// <summary>
        /// Both constructors use this key, and the peer must hold the same bytes for decryption to
        /// recover the payload.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;
        public BEErrorInfoRequest(byte[] Data) : base(Data)
        {
            byte[] tempData1 = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // The first decrypted byte overrides the CHS default on the Language field.
            this.Language = (DCLanguage)tempData1[0];
            int ItemStartSize = 1;

            // The JSON ends at the first zero byte, the terminator the sending constructor
            // appends.
            byte[] tempData2 = tempData1.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
            string jsonStr = Encoding.UTF8.GetString(tempData2);
            this.BEErrorInfo = JsonHelper.FromJsonTo<BEErrorInfo>(jsonStr);
        }

        public BEErrorInfoRequest(DCLanguage Language, BEErrorInfo bEErrorInfo, DCUserType userType, UInt64 userId)
        {
            // These values go onto the base packet, outside the encrypted payload.
            this.UserType = userType;
            this.UserID = userId;
            this.BEErrorInfo = bEErrorInfo;
            List<byte> lst = new List<byte>();
            lst.Add((byte)Language);
            // A null error object leaves a payload of just the language byte.
            if (m_BEErrorInfo != null)
            {
                string jsonStr = JsonHelper.ToJson(m_BEErrorInfo);
                lst.AddRange(Encoding.UTF8.GetBytes(jsonStr));
                lst.Add(0x00);
            }
            byte[] EncryData = DESUtil.Encrypt(lst.ToArray(), _EncryptKey);
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.SendBEErrorInfo, 0x01, 0x00, EncryData.ToArray());
        }
    }
}
