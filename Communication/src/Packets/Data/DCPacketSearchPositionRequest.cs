/*
 * Carries a request for the location of an index code: a language byte followed by the UTF-8 index
 * code, DES-encrypted without compression and sent under GetIndexLocation. The byte constructor
 * decrypts the payload and splits it at that first byte.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Data
{
	public class DCPacketSearchPositionRequest : DCPacketRequest
	{
		private byte[] _EncryptKey = new byte[8] { (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0 };

		public DCLanguage Language = DCLanguage.CHS;

		public string IndexCode;

		public DCPacketSearchPositionRequest(byte[] Data) : base(Data)
		{
			byte[] sourceArray = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
			this.Language = (DCLanguage)sourceArray[0];
			// The code has no terminator, so every byte after the language byte belongs to it; one
			// byte of data yields an empty string.
			this.IndexCode = Encoding.UTF8.GetString(sourceArray, 1, (int)sourceArray.Length - 1);
		}

        /// <summary>
        /// IndexCode must not be null because Encoding.UTF8.GetBytes throws on null; user type and
        /// ID are set on the base packet and are not written into this payload.
        /// </summary>
        public DCPacketSearchPositionRequest(DCLanguage Language, string IndexCode, DCUserType userType, ulong userId)
        {
            UserType = userType;
            UserID = userId;
            List<byte> byteList = new List<byte>();
            byteList.Add((byte)Language);
            byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(IndexCode));
            byte[] Source = DESUtil.Encrypt(byteList.ToArray(), _EncryptKey);
            Init(DCPacket.GetIdentifer(),
                 DCProtocolCommand.GetIndexLocation,
                 (ushort)1,
                 (ushort)0, Source.ToArray());
        }
    }
}
