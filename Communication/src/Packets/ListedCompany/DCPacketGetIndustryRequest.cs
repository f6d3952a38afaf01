/*
 * Builds and reads a GetIndustry request whose encrypted payload is a single language byte. The
 * building constructor sets UserID and UserType on the packet but puts only the language into the
 * DES-encrypted body, and the byte[] constructor recovers Language from the first decrypted byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Communication.Protocol;
using Communication.DataModels;
using Communication.Utils.Security;
using Pellato.Helper;
using Communication.Packets.Base;

namespace Communication.Packets.ListedCompany
{
    public class DCPacketGetIndustryRequest : DCPacketRequest
    {
        private byte[] _EncryptKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        public DCLanguage Language = DCLanguage.CHS;
        public DCPacketGetIndustryRequest(byte[] Data) : base(Data)
        {
            byte[] bufferTemp = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            
            // Only the first byte is read; any further decrypted bytes are ignored.
            Language = (DCLanguage)bufferTemp[0];
        }

        public DCPacketGetIndustryRequest(DCLanguage Language, DCUserType userType, UInt64 userId)
        {
            this.UserID = userId;
            this.UserType = userType;
            List<byte> buffer = new List<byte>();
            buffer.Add((byte)Language);

            byte[] bufferEncryption = DESUtil.Encrypt(buffer.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetIndustry, 1, 0, bufferEncryption.ToArray());
            
        }
    }
}
