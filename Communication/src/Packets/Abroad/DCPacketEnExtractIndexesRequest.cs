/*
 * Request packet for extracting index data, carrying a language, user type, user ID, a start and
 * end date and a list of index codes. The writing constructor lays these out as bytes, compresses,
 * then encrypts; the reading constructor decrypts, then decompresses, and walks the same layout
 * with a running offset. Both directions must agree on the field order.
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
    public class DCPacketEnExtractIndexesRequest : DCPacketRequest
    {
        byte[] _EncryptKey = new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public List<string> IndexCodeList;
        public DCLanguage Language = DCLanguage.ENU;
        public string StartDate;
        public string EndDate;

        /// <summary>
        /// 调用方创建时将TytpetopackAge的Data数据传入
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketEnExtractIndexesRequest(Byte[] Data)
            : base(Data)
        {
            Byte[] DecryptRawData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            DecryptRawData = CompressionUtil.Decompress(DecryptRawData);
            IndexCodeList = new List<string>();
            Language = (DCLanguage)DecryptRawData[0];
            UserType = (DCUserType)DecryptRawData[1];
            UserID = BitConverter.ToUInt64(DecryptRawData, 2);
            // Offset 10 follows the language byte, the user-type byte and the 8-byte user ID; the
            // user fields read here replace the ones the base constructor took from the frame
            // header.
            int index = 2 + 8;

            byte[] bytes = DecryptRawData.Skip(index).TakeWhile((value, offset) => value != 0).ToArray();
            this.StartDate = Encoding.UTF8.GetString(bytes);
            // Each string is UTF-8 ended by a 0 byte, so the offset moves past the text plus its
            // terminator; e.g. a 3-byte StartDate spans offsets 10 to 13 and EndDate starts at 14.
            index += bytes.Length + 1;

            bytes = DecryptRawData.Skip(index).TakeWhile((value, offset) => value != 0).ToArray();
            this.EndDate = Encoding.UTF8.GetString(bytes);
            index += bytes.Length + 1;

            // Every remaining byte is read as index codes up to the end of the buffer, so an empty
            // list yields no codes; a code containing U+0000 would be split in two.
            while (index < DecryptRawData.Length)
            {
                bytes = DecryptRawData.Skip(index).TakeWhile((value, offset) => value != 0).ToArray();
                IndexCodeList.Add(Encoding.UTF8.GetString(bytes));
                index += bytes.Length + 1;
            }
        }

        public DCPacketEnExtractIndexesRequest(DCLanguage Language, DCUserType UserType, UInt64 UserID, string StartDate, string EndDate, List<string> IndexCodeList)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.StartDate = StartDate;
            this.EndDate = EndDate;
            this.IndexCodeList = IndexCodeList;

            List<byte> lstData = new List<Byte>() { };
            lstData.Add((byte)Language);
            lstData.Add((byte)UserType);
            lstData.AddRange(BitConverter.GetBytes(UserID));
            lstData.AddRange(Encoding.UTF8.GetBytes(StartDate));
            lstData.Add(0x00);
            lstData.AddRange(Encoding.UTF8.GetBytes(EndDate));
            lstData.Add(0x00);

            // Each code gets its own 0 terminator to match the reader's loop; an empty code
            // becomes a lone 0 byte and reads back as an empty string.
            foreach (string str in IndexCodeList)
            {
                lstData.AddRange(Encoding.UTF8.GetBytes(str));
                lstData.Add(0x00);
            }

            Byte[] CompressedRawData = CompressionUtil.Compress(lstData.ToArray());
            Byte[] EncryptedRawData = DESUtil.Encrypt(CompressedRawData, _EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnExtractIndexes, 1, 0, EncryptedRawData.ToArray());
        }

    }
}
