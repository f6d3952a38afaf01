/*
 * Builds and parses the payload of a search-indexes response packet. The encoding constructor
 * writes a result code byte and five 32-bit integers: page, size, pages, total rows and record
 * count. Each record then follows as three integers and eleven zero-terminated UTF-8 strings. The
 * bytes are compressed, encrypted with DESUtil under the class's fixed key, and passed to Init.
 * The decoding constructor takes this.Data after the base constructor runs, decrypts it,
 * decompresses it and reads the fields with a running offset in the same order, so the two
 * constructors must change together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;
using Communication.Utils;
using Communication.DataModels;

namespace Communication.Packets.Data
{
    public class DCPacketSearchIndexesResponse : DCPacketResponse
    {
        /// <summary>
        /// Page, Size, Pages and TotalRows travel as 4-byte integers in this order, straight after
        /// the result code.
        /// </summary>
        public int Page;
        public int Size;
        // 总页数
        public int Pages;
        // 总记录数
        public int TotalRows;

        /// <summary>
        /// Fixed 8-byte key used for both decrypting and encrypting. The request class in this
        /// document holds the same bytes, and the other end must use them as well for the payload
        /// to decode.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// Neither constructor writes or reads Language, so it keeps this default on both ends.
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        public List<DCIndexInfo> DCIndexInfoList;
        #region Decoder

        public DCPacketSearchIndexesResponse(byte[] Data)
            : base(Data)
        {
            DCIndexInfoList = new List<DCIndexInfo>();

            // The encoder compresses and then encrypts, so decoding must decrypt first and
            // decompress second.
            byte[] bResult = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);

            bResult = CompressionUtil.Decompress(bResult);

            // The result code is the single first byte, so the encoder's cast keeps only the low 8
            // bits of the value.
            this.ResultCode = (DCResultCode)bResult[0];

            // index is the read offset. The header takes 1 + 5×4 = 21 bytes, so the first record
            // starts at offset 21.
            int index = 1;
            // Skip/Take copies four bytes for each integer. If fewer remain, BitConverter.ToInt32
            // throws on the short array.
            byte[] bTemp = bResult.Skip(index).Take(4).ToArray();
            this.Page = BitConverter.ToInt32(bTemp, 0);

            index += 4;
            bTemp = bResult.Skip(index).Take(4).ToArray();
            this.Size = BitConverter.ToInt32(bTemp, 0);

            index += 4;
            bTemp = bResult.Skip(index).Take(4).ToArray();
            this.Pages = BitConverter.ToInt32(bTemp, 0);

            index += 4;
            bTemp = bResult.Skip(index).Take(4).ToArray();
            this.TotalRows = BitConverter.ToInt32(bTemp, 0);

            index += 4;
            bTemp = bResult.Skip(index).Take(4).ToArray();
            int recordCount = BitConverter.ToInt32(bTemp, 0);
            index += 4;
            // A recordCount of zero or less leaves DCIndexInfoList empty.
            for (int i = 0; i < recordCount; i++)
            {
                DCIndexInfo info = new DCIndexInfo();

                // Each record opens with DataType, UpdateStatus and ReleaseCycle as 4-byte
                // integers, 12 bytes in all.
                bTemp = bResult.Skip(index).Take(4).ToArray();
                info.DataType = BitConverter.ToInt32(bTemp, 0);
                index += 4;

                bTemp = bResult.Skip(index).Take(4).ToArray();
                info.UpdateStatus = BitConverter.ToInt32(bTemp, 0);
                index += 4;

                bTemp = bResult.Skip(index).Take(4).ToArray();
                info.ReleaseCycle = BitConverter.ToInt32(bTemp, 0);
                index += 4;

                // TakeWhile stops at the first zero byte, and index then skips the string plus its
                // terminator, so "GDP" takes 4 bytes. An empty string is just the terminator.
                // Fields the encoder had as null come back as empty strings. If the buffer runs
                // out, the field reads as empty instead of throwing.
                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.Description = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.IndexCode = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.Keywords = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.Name = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.ShowName = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.SourceName = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.UpdateDesc = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.DataStartDate = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.DataEndDate = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.Unit = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
                info.LastValue = Encoding.UTF8.GetString(bTemp);
                index += bTemp.Length + 1;

                // The record is added only after all fourteen fields have been read.
                this.DCIndexInfoList.Add(info);
            }
        }

        #endregion
        #region Encoder

        /// <summary>
        /// Encoding constructor: it stores the values on the instance and builds the encrypted
        /// payload that Init receives.
        /// </summary>
        public DCPacketSearchIndexesResponse(DCResultCode ResultCode, int Page, int Size, int Pages, int TotalRows, List<DCIndexInfo> DCIndexInfoList)
        {
            this.ResultCode = ResultCode;
            this.DCIndexInfoList = DCIndexInfoList;
            this.Page = Page;
            this.Size = Size;
            this.Pages = Pages;
            this.TotalRows = TotalRows;
            // A null list is sent as a record count of zero, which decodes to an empty list rather
            // than null.
            int count = DCIndexInfoList == null ? 0 : DCIndexInfoList.Count;

            List<byte> bResult = new List<byte>();
            bResult.Add((byte)ResultCode);
            bResult.AddRange(BitConverter.GetBytes(this.Page));
            bResult.AddRange(BitConverter.GetBytes(this.Size));
            bResult.AddRange(BitConverter.GetBytes(this.Pages));
            bResult.AddRange(BitConverter.GetBytes(this.TotalRows));
            // The count goes last in the header so the decoder knows how many records to loop
            // over.
            bResult.AddRange(BitConverter.GetBytes(count));
            if (count > 0)
            {
                foreach (DCIndexInfo info in DCIndexInfoList)
                {
                    bResult.AddRange(BitConverter.GetBytes(info.DataType));
                    bResult.AddRange(BitConverter.GetBytes(info.UpdateStatus));
                    bResult.AddRange(BitConverter.GetBytes(info.ReleaseCycle));
                    // Null strings are written as empty. Each string is followed by 0x00, and the
                    // strings must contain no zero character, because the reader stops there. The
                    // field order must match the decoder exactly.
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.Description == null ? string.Empty : info.Description));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.IndexCode == null ? string.Empty : info.IndexCode));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.Keywords == null ? string.Empty : info.Keywords));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.Name == null ? string.Empty : info.Name));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.ShowName == null ? string.Empty : info.ShowName));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.SourceName == null ? string.Empty : info.SourceName));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.UpdateDesc == null ? string.Empty : info.UpdateDesc));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.DataStartDate == null ? string.Empty : info.DataStartDate));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.DataEndDate == null ? string.Empty : info.DataEndDate));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.Unit == null ? string.Empty : info.Unit));
                    bResult.Add(0x00);
                    bResult.AddRange(Encoding.UTF8.GetBytes(info.LastValue == null ? string.Empty : info.LastValue));
                    bResult.Add(0x00);
                }
            }

            // Compress first and then encrypt, the reverse of the decoding order.
            byte[] bTemp = CompressionUtil.Compress(bResult.ToArray());

            byte[] bTemp1 = DESUtil.Encrypt(bTemp, this._EncryptKey);

            // Init is called only after the payload is complete, with the SearchIndexes command
            // and the encrypted bytes.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.SearchIndexes, 1, 0, bTemp1);
        }

        #endregion
    }
}
