/*
 * Carries a list of futures columns under a parent id. The payload is a result-code byte, a 32-bit
 * column count, the parent id as a NUL-terminated UTF-8 string, and then each column's
 * Description, Id and Name as NUL-terminated strings. The payload is compressed and DES-encrypted.
 * The byte constructor undoes both steps and walks the fields with a running offset, so writer and
 * reader must keep this order.
 */
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Futures
{
	public class DCPacketGetFuturesColumnResponse : DCPacketResponse
	{
		private byte[] _EncryptKey = new byte[8] { (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0 };

		public DCLanguage Language = DCLanguage.CHS;

		public List<DCFuturesColumns> DCFutureColumnsList;

		private string _ParentId;

		public string ParentId
		{
			get
			{
				return this._ParentId;
			}
			set
			{
				this._ParentId = value;
			}
		}

		public DCPacketGetFuturesColumnResponse(byte[] Data) : base(Data)
		{
			this.DCFutureColumnsList = new List<DCFuturesColumns>();
			byte[] sourceArray = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
			sourceArray = CompressionUtil.Decompress(sourceArray);
			base.ResultCode = (DCResultCode)sourceArray[0];
			int index = 1;
			// The count occupies offsets 1–4 in machine byte order, and the parent id starts at
			// offset 5.
			int val = BitConverter.ToInt32(sourceArray.Skip(index).Take(4).ToArray<byte>(), 0);
			index += 4;
			byte[] buffer = sourceArray.Skip(index).TakeWhile((byte value, int position) => value != 0).ToArray<byte>();
			string @string = Encoding.UTF8.GetString(buffer);
			// If ParentId is "ab", it fills offsets 5–6 and its zero sits at 7, so index becomes
			// 8, where the first column begins.
			index += buffer.Length + 1;
            this.ParentId = @string;
            // With a count of zero or less, ParentId is still read but the list stays empty.
            for (int i = 0; i < val; i++)
            {
                DCFuturesColumns dcFutureColmns = new DCFuturesColumns();
                buffer = sourceArray.Skip(index).TakeWhile((byte value, int position) => value != 0).ToArray<byte>();
                string string2 = Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;
                dcFutureColmns.Description = string2;
                buffer = sourceArray.Skip(index).TakeWhile((byte value, int position) => value != 0).ToArray<byte>();
                string string3 = Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;
                dcFutureColmns.Id = string3;
                buffer = sourceArray.Skip(index).TakeWhile((byte value, int position) => value != 0).ToArray<byte>();
                string string4 = Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;
                dcFutureColmns.Name = string4;
                DCFutureColumnsList.Add(dcFutureColmns);
            }
		}

        public DCPacketGetFuturesColumnResponse(DCResultCode ResultCode, List<DCFuturesColumns> dcFutureColumnsList, string ParentId)
        {
            base.ResultCode = ResultCode;
            this.DCFutureColumnsList = dcFutureColumnsList;
            this.ParentId = ParentId;
            // A null list is sent as count 0 and read back as an empty list.
            int num = (dcFutureColumnsList != null) ? dcFutureColumnsList.Count : 0;
            List<byte> list = new List<byte>();
            list.Add((byte)ResultCode);
            list.AddRange(BitConverter.GetBytes(num));
            // ParentId must not be null, because Encoding.UTF8.GetBytes throws on null; the column
            // strings below fall back to empty instead.
            list.AddRange(Encoding.UTF8.GetBytes(ParentId));
            list.Add(0);
            if (num > 0)
            {
                foreach (DCFuturesColumns dcFuturesColumns in dcFutureColumnsList)
                {
                    // A null or empty field is written as just its terminator and read back as an
                    // empty string. No field may contain U+0000, or every later field would shift
                    // when read.
                    list.AddRange(Encoding.UTF8.GetBytes((!string.IsNullOrEmpty(dcFuturesColumns.Description)) ? dcFuturesColumns.Description : ""));
                    list.Add(0);
                    list.AddRange(Encoding.UTF8.GetBytes((!string.IsNullOrEmpty(dcFuturesColumns.Id)) ? dcFuturesColumns.Id : ""));
                    list.Add(0);
                    list.AddRange(Encoding.UTF8.GetBytes((!string.IsNullOrEmpty(dcFuturesColumns.Name)) ? dcFuturesColumns.Name : ""));
                    list.Add(0);
                }
            }
            byte[] source = CompressionUtil.Compress(list.ToArray());
            byte[] Source = DESUtil.Encrypt(source, _EncryptKey);
            // Sent under GetFuturesColumn with a new identifier from DCPacket.GetIdentifer.
            base.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetFuturesColumn,(ushort)1, (ushort)0, Source);
        }
    }
}
