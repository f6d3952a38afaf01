/*
 * Answers an index-location request. The payload is a result-code byte, optionally followed by a
 * DCCategoryAndIndex serialised to JSON as a NUL-terminated UTF-8 string. The payload is
 * compressed and then DES-encrypted. The byte constructor reverses both steps before deserialising
 * the JSON with JsonHelper.
 */
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using Pellato.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Data
{
	public class DCPacketSearchPositionResponse : DCPacketResponse
	{
		private byte[] _EncryptKey = new byte[8] { (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0 };

		public DCLanguage Language = DCLanguage.CHS;

		private DCCategoryAndIndex _CategoryAndIndex;

		public DCCategoryAndIndex CategoryAndIndex
		{
			get
			{
				return this._CategoryAndIndex;
			}
			set
			{
				this._CategoryAndIndex = value;
			}
		}

		public DCPacketSearchPositionResponse(byte[] Data) : base(Data)
		{
			byte[] sourceArray = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
			sourceArray = CompressionUtil.Decompress(sourceArray);
			base.ResultCode = (DCResultCode)sourceArray[0];
			int index = 1;
			// Reads from offset 1 up to the first zero byte, which is the terminator added by the
			// building constructor.
			DCCategoryAndIndex val = JsonHelper.FromJsonTo<DCCategoryAndIndex>(Encoding.UTF8.GetString(sourceArray.Skip<byte>(index).TakeWhile((byte value, int position) => value != 0).ToArray<byte>()));
			this.CategoryAndIndex = val;
		}

		public DCPacketSearchPositionResponse(DCResultCode ResultCode, DCCategoryAndIndex dccategoryandindex)
		{
			base.ResultCode = ResultCode;
			this.CategoryAndIndex = dccategoryandindex;
			List<byte> list = new List<byte>();
            list.Add((byte)ResultCode);
            // With a null object only the result code is written, so the text later handed to the
            // JSON reader on the receiving side is empty.
            if (dccategoryandindex != null)
            {
                list.AddRange(Encoding.UTF8.GetBytes(JsonHelper.ToJson(dccategoryandindex)));
                list.Add(0);
            }
			byte[] source = CompressionUtil.Compress(list.ToArray());
			byte[] Data = DESUtil.Encrypt(source, _EncryptKey);
			// Uses the same command as the request, GetIndexLocation, with a new identifier.
			this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetIndexLocation,(ushort)1, (ushort)0, Data);
		}
	}
}
