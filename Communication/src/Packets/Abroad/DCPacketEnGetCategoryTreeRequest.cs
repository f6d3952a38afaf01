/*
 * Request packet asking for the category tree under a category ID in a given language. Its payload
 * is the language byte followed by the 8-byte ID, encrypted but not compressed, while the user
 * type and ID travel in the frame header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Utils;
using Communication.Utils.Security;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Packets.Base;

namespace Communication.Packets.Abroad
{
    public class DCPacketEnGetCategoryTreeRequest : DCPacketRequest
    {
        byte[] _EncryptKey = new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.ENU;
        public UInt64 CategoryId;

        /// <summary>
        /// 调用方创建时将TytpetopackAge的Data数据传入
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketEnGetCategoryTreeRequest(Byte[] Data)
            : base(Data)
        {
            Byte[] DecryptRawData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Language = (DCLanguage)DecryptRawData[0];
            // The ID starts at offset 1, right after the language byte, and spans eight bytes.
            CategoryId = BitConverter.ToUInt64(DecryptRawData, 1);
        }

        public DCPacketEnGetCategoryTreeRequest(DCLanguage Language, UInt64 CategoryId, DCUserType userType, ulong userId)
        {
            // These have to be set before Init, which copies UserID and UserType into the header.
            this.UserType = userType;
            this.UserID = userId;

            List<byte> lstData = new List<Byte>() { };
            lstData.Add((byte)Language);
            lstData.AddRange(BitConverter.GetBytes(CategoryId));
            Byte[] EncryptedRawData = DESUtil.Encrypt(lstData.ToArray(), _EncryptKey);


            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnGetCategoryTree, 1, 0, EncryptedRawData.ToArray());
        }
    }
}
