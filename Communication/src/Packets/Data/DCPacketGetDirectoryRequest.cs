/*
 * Builds and parses an encrypted directory request whose body is a single language byte. The
 * building constructor also sets UserType and UserID on the packet, outside the encrypted body,
 * then encrypts the byte with DESUtil and passes it to Init. The parsing constructor decrypts Data
 * and reads only that byte.
 */
using System.Collections.Generic;
using System.Linq;

using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;

namespace Communication.Packets.Data
{
    public class DCPacketGetDirectoryRequest : DCPacketRequest
    {
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketGetDirectoryRequest(byte[] Data)
            : base(Data)
        {
            byte[] requestBytes = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
            // Only the first decrypted byte is read, so the body must hold at least one byte.
            this.Language = (DCLanguage)requestBytes[0];
        }

        public DCPacketGetDirectoryRequest(DCLanguage Language,DCUserType userType,ulong userId)
        {
			// The user fields live on the packet itself, not in the encrypted one-byte body.
			this.UserType = userType;
			this.UserID = userId;
            List<byte> requestBytes = new List<byte>();
            requestBytes.Add((byte)Language);
            byte[] requestEncryptBytes = DESUtil.Encrypt(requestBytes.ToArray(), this._EncryptKey);
            
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetDirectory, 0x0001, 0x0000, requestEncryptBytes.ToArray());
        }
    }
}
