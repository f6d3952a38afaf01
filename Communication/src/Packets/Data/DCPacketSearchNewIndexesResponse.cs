/*
 * Carries one page of new-index search results. The payload is a result-code byte, four 32-bit
 * paging integers (Page, Size, Pages, TotalRows) and a 32-bit record count. Each record follows as
 * three 32-bit integers and twelve NUL-terminated UTF-8 strings. The list constructor writes that
 * layout, compresses it and DES-encrypts it. The byte constructor decrypts, decompresses and reads
 * the layout back with a running offset, so the field order in both constructors must match
 * exactly.
 */
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Data
{
    public class DCPacketSearchNewIndexesResponse : DCPacketResponse
    {
        /// <summary>
        /// Both constructors must use the same key, or the peer cannot decrypt what is sent.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0 };

        public DCLanguage Language = DCLanguage.CHS;
        public int Page;
        public int Size;
        public int Pages;
        public int TotalRows;
        public List<DCNewIndexInfo> DCNewIndexInfoList;

        public DCPacketSearchNewIndexesResponse(byte[] Data)
          : base(Data)
        {
            DCNewIndexInfoList = new List<DCNewIndexInfo>();
            // Decryption comes before decompression because the sender compressed first and
            // encrypted second.
            byte[] Source = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Source = CompressionUtil.Decompress(Source);
            // Only one byte carries the result code, so just the low byte of a DCResultCode value
            // survives the trip.
            ResultCode = (DCResultCode)Source[0];
            // index is the read cursor: each integer field moves it by 4, and each string moves it
            // by its byte length plus the terminating zero.
            int index = 1;

            // The 4 bytes are copied into their own buffer so ToInt32 can read at position 0;
            // BitConverter uses the machine byte order, so sender and receiver must share
            // endianness.
            byte[] buffer = Source.Skip(index).Take(4).ToArray();
            Page = BitConverter.ToInt32(buffer, 0);
            index += 4;

            buffer = Source.Skip(index).Take(4).ToArray();
            Size = BitConverter.ToInt32(buffer, 0);
            index += 4;

            buffer = Source.Skip(index).Take(4).ToArray();
            Pages = BitConverter.ToInt32(buffer, 0);
            index += 4;

            buffer = Source.Skip(index).Take(4).ToArray();
            TotalRows = BitConverter.ToInt32(buffer, 0);
            index += 4;

            buffer = Source.Skip(index).Take(4).ToArray();
            // This is the record count, and records begin at offset 21 (1 + 5 × 4).
            int dCNewIndexInfoList = BitConverter.ToInt32(buffer, 0);
            index += 4;

            // A count of zero or less skips the loop and leaves the list empty rather than null.
            for (int i = 0; i < dCNewIndexInfoList; i++)
            {
                DCNewIndexInfo dcNewIndex = new DCNewIndexInfo();

                buffer = Source.Skip(index).Take(4).ToArray();
                dcNewIndex.DataType = BitConverter.ToInt32(buffer, 0);
                index += 4;

                buffer = Source.Skip(index).Take(4).ToArray();
                dcNewIndex.UpdateStatus = BitConverter.ToInt32(buffer, 0);
                index += 4;

                buffer = Source.Skip(index).Take(4).ToArray();
                dcNewIndex.ReleaseCycle = BitConverter.ToInt32(buffer, 0);
                index += 4;

                // TakeWhile stops at the first zero byte, so the terminator is not part of the
                // string; if no zero remains, the field takes the rest of the data.
                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.Description = UTF8Encoding.UTF8.GetString(buffer);
                // Adding 1 skips the terminator: for the first record, the three integers end at
                // offset 33, so a 5-byte Description moves index to 39.
                index += buffer.Length + 1;
                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.IndexCode = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;

                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.Keywords = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;
                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.Name = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;

                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.ShowName = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;
                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.SourceName = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;

                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.UpdateDesc = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;
                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.DataStartDate = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;

                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.DataEndDate = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;
                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.Unit = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;

                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.LastValue = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;
                buffer = Source.Skip(index).TakeWhile(delegate (byte value, int position)
                {
                    return value != 0;
                }).ToArray();
                dcNewIndex.Plate = UTF8Encoding.UTF8.GetString(buffer);
                index += buffer.Length + 1;
                // Records are appended in wire order, so list order matches the sender's order.
                DCNewIndexInfoList.Add(dcNewIndex);
            }
        }

        /// <summary>
        /// Builds the outgoing packet; the values are kept on the instance as given, including the
        /// same list reference.
        /// </summary>
        public DCPacketSearchNewIndexesResponse(
      DCResultCode ResultCode, int Page, int Size, int Pages, int TotalRows, List<DCNewIndexInfo> DCNewIndexInfoList)
        {
            this.ResultCode = ResultCode;
            this.DCNewIndexInfoList = DCNewIndexInfoList;
            this.Page = Page;
            this.Size = Size;
            this.Pages = Pages;
            this.TotalRows = TotalRows;
            // A null list is encoded as count 0 with no records, and the reader then produces an
            // empty list.
            int length = DCNewIndexInfoList == null ? 0 : DCNewIndexInfoList.Count;
            List<byte> byteList = new List<byte>();
            // Field order from here on must mirror the reading constructor exactly.
            byteList.Add((byte)ResultCode);
            byteList.AddRange((IEnumerable<byte>)BitConverter.GetBytes(Page));
            byteList.AddRange((IEnumerable<byte>)BitConverter.GetBytes(Size));
            byteList.AddRange((IEnumerable<byte>)BitConverter.GetBytes(Pages));
            byteList.AddRange((IEnumerable<byte>)BitConverter.GetBytes(TotalRows));
            // The count written is the list's Count, and the loop below writes exactly that many
            // records, so the reader's loop stays aligned.
            byteList.AddRange((IEnumerable<byte>)BitConverter.GetBytes(length));
            if (length > 0)
            {
                foreach (DCNewIndexInfo newIndexInfo in DCNewIndexInfoList)
                {
                    byteList.AddRange((IEnumerable<byte>)BitConverter.GetBytes(newIndexInfo.DataType));
                    byteList.AddRange((IEnumerable<byte>)BitConverter.GetBytes(newIndexInfo.UpdateStatus));
                    byteList.AddRange((IEnumerable<byte>)BitConverter.GetBytes(newIndexInfo.ReleaseCycle));
                    // A null string is written as just its terminator and is read back as an empty
                    // string, not null. A string containing U+0000 would end the field early when
                    // read and shift every later field.
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.Description ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.IndexCode ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.Keywords ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.Name ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.ShowName ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.SourceName ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.UpdateDesc ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.DataStartDate ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.DataEndDate ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.Unit ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.LastValue ?? ""));
                    byteList.Add((byte)0);
                    byteList.AddRange((IEnumerable<byte>)Encoding.UTF8.GetBytes(newIndexInfo.Plate ?? ""));
                    byteList.Add((byte)0);
                }
            }
            // The data is compressed before encryption; the reading constructor undoes the two
            // steps in reverse.
            byte[] c = CompressionUtil.Compress(byteList.ToArray());
            byte[] Source = DESUtil.Encrypt(c, _EncryptKey);
            // Sent under SearchNewIndexes with a new identifier from DCPacket.GetIdentifer.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.SearchNewIndexes,(ushort)1, (ushort)0, Source);
        }
    }
}
