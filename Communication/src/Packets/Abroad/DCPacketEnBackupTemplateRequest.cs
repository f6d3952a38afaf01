/*
 * Carries a backup upload. The payload is a language byte, a user-type byte, an 8-byte user ID and
 * then the file bytes; it is compressed and then DES-encrypted under the class key. The byte
 * constructor undoes these steps in reverse order, so both sides must keep the same layout and
 * key.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using System.Collections.Generic;
using System.Linq;

namespace Communication.Packets.Abroad
{
	public class DCPacketEnBackupTemplateRequest : DCPacketRequest
	{
		/// <summary>
		/// Both constructors use this key, and DES takes exactly 8 key bytes; changing it stops
		/// packets from the other side from decoding.
		/// </summary>
		private byte[] _EncryptKey = new byte[8] { (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0 };

		public DCLanguage Language = DCLanguage.ENU;

		public byte[] FileContent;

		public DCPacketEnBackupTemplateRequest(byte[] Data) : base(Data)
		{
			byte[] sourceArray = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
			sourceArray = CompressionUtil.Decompress(sourceArray);
			this.Language = (DCLanguage)sourceArray[0];
			base.UserType = (DCUserType)sourceArray[1];
			base.UserID = System.BitConverter.ToUInt64(sourceArray, 2);
			// FileContent is everything from offset 10 (1 + 1 + 8 header bytes) onward; Take's
			// count is larger than what remains after Skip, so LINQ simply returns all the rest.
			this.FileContent = sourceArray.Skip<byte>(10).Take<byte>((int)sourceArray.Length - 2).ToArray<byte>();
		}

		public DCPacketEnBackupTemplateRequest(DCLanguage Language, DCUserType UserType, ulong UserID, byte[] FileContent)
		{
			this.Language = Language;
            this.FileContent = FileContent;
            this.UserType = UserType;
            this.UserID = UserID;
			List<byte> list = new List<byte>();
			list.Add((byte)Language);
            list.Add((byte)UserType);
            list.AddRange(System.BitConverter.GetBytes(UserID));
            list.AddRange(FileContent);
            byte[] source = CompressionUtil.Compress(list.ToArray());
			byte[] Data = DESUtil.Encrypt(source, _EncryptKey);
			this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnBackupTemplate,(ushort)1, (ushort)0, Data.ToArray<byte>());
		}
	}
}
