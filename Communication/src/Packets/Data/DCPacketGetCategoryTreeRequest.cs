/*
 * Carries a category id in an encrypted request whose body is one language byte followed by the
 * eight-byte CategoryId. The building constructor also sets UserType and UserID on the packet,
 * outside the encrypted body. The parsing constructor decrypts Data and reads the language from
 * byte 0 and the id from bytes 1 to 8.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;

namespace Communication.Packets.Data
{
    public class DCPacketGetCategoryTreeRequest : DCPacketRequest
    {
        public ulong CategoryId;
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        
        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketGetCategoryTreeRequest(byte[] Data)
            : base(Data)
        {
            byte[] requestBytes = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
            this.Language = (DCLanguage)requestBytes[0];
            // The id is read in BitConverter's machine byte order, matching GetBytes(CategoryId)
            // on the building side.
            this.CategoryId = BitConverter.ToUInt64(requestBytes, 1);
        }

        public DCPacketGetCategoryTreeRequest(DCLanguage Language,ulong CategoryId, DCUserType userType, ulong userId)
        {
			this.UserType = userType;
			this.UserID = userId;
            List<byte> requestBytes = new List<byte>();
            requestBytes.Add((byte)Language);
            requestBytes.AddRange(BitConverter.GetBytes(CategoryId));

            byte[] requestEncryptBytes = DESUtil.Encrypt(requestBytes.ToArray(), this._EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCategoryTree, 0x0001, 0x0000, requestEncryptBytes.ToArray());
        }
    }
}
