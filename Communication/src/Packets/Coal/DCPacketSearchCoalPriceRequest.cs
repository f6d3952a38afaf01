/*
 * Builds and parses the coal price search request payload: a language byte, an economy data type
 * byte, an 8-byte Id, then a zero-terminated UTF-8 city. One constructor serializes these fields,
 * encrypts them with DES and passes them to Init with the SearchCoalPrice command. The other
 * constructor decrypts the received Data with the same key and reads the fields back in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;

namespace Communication.Packets.Coal {
	public class DCPacketSearchCoalPriceRequest : DCPacketRequest {
		/// <summary>
		/// Both constructors use this same fixed 8-byte key, so encryption and decryption must
		/// agree on it.
		/// </summary>
		private byte[] _EncryptKey = new byte[] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };

		public DCLanguage Language = DCLanguage.CHS;
		public DCEconomyDataType EconomyDataType { get; set; }
		public long Id { get; set; }
		public string City { get; set; }

		public DCPacketSearchCoalPriceRequest(byte[] Data) : base(Data) {
			//解密
			byte[] decryptData = this.Data.ToArray();
			decryptData = DESUtil.Decrypt(decryptData, _EncryptKey);

			Language = (DCLanguage)decryptData[0];
			EconomyDataType = (DCEconomyDataType)decryptData[1];
			int Position = 2;

			byte[] data = decryptData.Skip(Position).Take(8).ToArray();
			// BitConverter reads in machine byte order, which matches the writing side when both
			// sides have the same endianness.
			Id = BitConverter.ToInt64(data, 0);
			Position += 8;

			//City
			data = decryptData.Skip(Position).TakeWhile((value, index) => value != 0x00).ToArray();
			// The city bytes stop at the first zero byte. If there is no terminator, all remaining
			// bytes are taken.
			City = Encoding.UTF8.GetString(data);
			Position += data.Length + 1;
		} 

		public DCPacketSearchCoalPriceRequest(DCLanguage Language, DCUserType userType, UInt64 userId, DCEconomyDataType economyDataType, long id, string city) {
			UserID = userId;
			UserType = userType;
			List<byte> dataList = new List<byte>();
			dataList.Add((byte)Language);
			dataList.Add((byte)economyDataType);

			//Id
			dataList.AddRange(BitConverter.GetBytes(id));

			//City
			dataList.AddRange(Encoding.UTF8.GetBytes(city));
			// This terminator marks where the reader stops City, so a city containing U+0000 would
			// be cut short there.
			dataList.Add((byte)0x00);
			byte[] encryptData = dataList.ToArray();

			//加密
			encryptData = DESUtil.Encrypt(encryptData, _EncryptKey);

			// A fresh packet identifier is generated here, and the encrypted bytes become the
			// packet body.
			Init(DCPacket.GetIdentifer(), DCProtocolCommand.SearchCoalPrice, 1, 0, encryptData.ToArray());
		}
	}
}
