/*
 * Encodes and decodes a category-tree response, which holds the parent id, a list of category
 * records and a list of index records. Building writes a flat byte layout, compresses it with
 * CompressionUtil and then encrypts it with DESUtil. Parsing decrypts, decompresses, then walks
 * the bytes with a single running offset. Each fixed-width field advances that offset by its size,
 * and each zero-terminated UTF-8 string advances it by its length plus one. The field order in the
 * building constructor and in the parsing constructor must match exactly, because nothing in the
 * data marks where one field ends except these sizes and terminators.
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
    public class DCPacketGetCategoryTreeResponse : DCPacketResponse
    {
        public List<DCCategoryInfo> DCCategoryInfoList;
        public List<DCIndexInfo> DCIndexInfoList;

        ulong _ParentId;
        public ulong ParentId { get { return _ParentId; } set { _ParentId = value; } }
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        
        public DCLanguage Language = DCLanguage.CHS;
        public DCPacketGetCategoryTreeResponse(byte[] Data)
            : base(Data)
        {
            // The lists are created before parsing, so a response with zero counts still exposes
            // empty lists rather than null.
            this.DCCategoryInfoList = new List<DCCategoryInfo>();
            this.DCIndexInfoList = new List<DCIndexInfo>();
            byte[] sourceBytes = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
            sourceBytes = CompressionUtil.Decompress(sourceBytes);
            this.ResultCode = (DCResultCode)sourceBytes[0];
            int index = 1;
            
            // The header is 13 bytes: the result code at 0, ParentId at 1 to 8, and the category
            // count at 9 to 12.
            byte[] temp = sourceBytes.Skip(index).Take(8).ToArray();
            ParentId = BitConverter.ToUInt64(temp, 0);
            index = index + 8;
            temp = sourceBytes.Skip(index).Take(4).ToArray();
            int categoryCount = BitConverter.ToInt32(temp, 0);
            index = index + 4;

            // Each category record has 13 fixed bytes (flag 1, Id 8, Priority 4) then Description,
            // Name and ShowName; with all three strings empty, one record takes 16 bytes, so the
            // index count would start at offset 29.
            for (int i = 0; i < categoryCount; i++)
            {
                DCCategoryInfo category = new DCCategoryInfo();
                temp = sourceBytes.Skip(index).Take(1).ToArray();
                // BitConverter writes a bool as one byte, which is why exactly one byte is taken
                // here.
                category.IsLastNode = BitConverter.ToBoolean(temp, 0);
                index = index + 1;

                temp = sourceBytes.Skip(index).Take(8).ToArray();
                category.Id = BitConverter.ToInt64(temp, 0);
                index = index + 8;

                temp = sourceBytes.Skip(index).Take(4).ToArray();
                category.Priority = BitConverter.ToInt32(temp, 0);
                index = index + 4;


                // Strings stop at the first zero byte, so a string that contains a zero byte would
                // shift every field after it.
                temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
                category.Description = Encoding.UTF8.GetString(temp);
                index = index + temp.Length + 1;

                temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
                category.Name = Encoding.UTF8.GetString(temp);
                index = index + temp.Length + 1;

                temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
                category.ShowName = Encoding.UTF8.GetString(temp);
                index = index + temp.Length + 1;

                this.DCCategoryInfoList.Add(category);
            }

            // The index count follows directly after the last category record, so the offset must
            // already be past every category string.
            temp = sourceBytes.Skip(index).Take(4).ToArray();
            int indexCount = BitConverter.ToInt32(temp, 0);
            index = index + 4;
            for (int i = 0; i < indexCount; i++)
            {
                DCIndexInfo category = new DCIndexInfo();

				// Each index record starts with 14 fixed bytes (two one-byte flags and three
				// four-byte ints), followed by eleven zero-terminated strings in the order below.
				temp = sourceBytes.Skip(index).Take(1).ToArray();
				category.RelatedInfo = BitConverter.ToBoolean(temp, 0);
				index = index + 1;

				temp = sourceBytes.Skip(index).Take(1).ToArray();
				category.RelatedReport = BitConverter.ToBoolean(temp, 0);
				index = index + 1;

				temp = sourceBytes.Skip(index).Take(4).ToArray();
				category.DataType = BitConverter.ToInt32(temp, 0);
				index = index + 4;

				temp = sourceBytes.Skip(index).Take(4).ToArray();
				category.UpdateStatus = BitConverter.ToInt32(temp, 0);
				index = index + 4;

				temp = sourceBytes.Skip(index).Take(4).ToArray();
				category.ReleaseCycle = BitConverter.ToInt32(temp, 0);
				index = index + 4;

				// A null string written by the building constructor comes back here as an empty
				// string, not null.
				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.Description = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.IndexCode = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.Keywords = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.Name = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.ShowName = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.SourceName = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.UpdateDesc = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.DataStartDate = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.DataEndDate = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.Unit = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

				temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray();
				category.LastValue = Encoding.UTF8.GetString(temp);
				index = index + temp.Length + 1;

                this.DCIndexInfoList.Add(category);
            }
            
        }

        /// <summary>
        /// The lists are stored as given; a null list is written with a count of zero and read back
        /// as an empty list.
        /// </summary>
        public DCPacketGetCategoryTreeResponse(DCResultCode ResultCode, List<DCCategoryInfo> DCCategoryInfoList, List<DCIndexInfo> DCIndexInfoList,ulong ParentId)
        {
            this.ResultCode = ResultCode;
            this.DCCategoryInfoList = DCCategoryInfoList;
            this.DCIndexInfoList = DCIndexInfoList;
            this.ParentId = ParentId;
            
            int cateCount=DCCategoryInfoList==null?0:DCCategoryInfoList.Count;
            int indexCount = DCIndexInfoList == null ? 0 : DCIndexInfoList.Count;
            List<byte> responseBytes = new List<byte>();
            responseBytes.Add((byte)ResultCode);

            // ParentId goes right after the result code, at the offsets the parsing constructor
            // reads.
            responseBytes.AddRange(BitConverter.GetBytes(ParentId));
            responseBytes.AddRange(BitConverter.GetBytes(cateCount));

            if (cateCount > 0)
            {
                foreach (DCCategoryInfo cateItem in DCCategoryInfoList)
                {
                    // Write order must match the parser: IsLastNode, Id and Priority, then the
                    // three strings.
                    responseBytes.AddRange(BitConverter.GetBytes(cateItem.IsLastNode));

                    responseBytes.AddRange(BitConverter.GetBytes(cateItem.Id));

                    responseBytes.AddRange(BitConverter.GetBytes(cateItem.Priority));

                    // Null strings are written as empty text, so the terminator is always present
                    // and the parser's offsets stay aligned.
                    responseBytes.AddRange(Encoding.UTF8.GetBytes(cateItem.Description ?? ""));
                    responseBytes.Add(0);

                    responseBytes.AddRange(Encoding.UTF8.GetBytes(cateItem.Name ?? ""));
                    responseBytes.Add(0);
                    responseBytes.AddRange(Encoding.UTF8.GetBytes(cateItem.ShowName ?? ""));
                    responseBytes.Add(0);

                }
            }

            // The index count is written even when there are no categories, because the parser
            // always reads it after the category block.
            responseBytes.AddRange(BitConverter.GetBytes(indexCount));
            if (indexCount > 0)
            {
                foreach (DCIndexInfo item in DCIndexInfoList)
                {
					// Flags and ints come first, in the same order the parser reads them, followed
					// by the eleven strings each ended by a zero byte.
					responseBytes.AddRange(BitConverter.GetBytes(item.RelatedInfo));
					responseBytes.AddRange(BitConverter.GetBytes(item.RelatedReport));
					responseBytes.AddRange(BitConverter.GetBytes(item.DataType));
					responseBytes.AddRange(BitConverter.GetBytes(item.UpdateStatus));
					responseBytes.AddRange(BitConverter.GetBytes(item.ReleaseCycle));
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.Description ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.IndexCode ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.Keywords ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.Name ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.ShowName ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.SourceName ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.UpdateDesc ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.DataStartDate ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.DataEndDate ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.Unit ?? ""));
					responseBytes.Add(0);
					responseBytes.AddRange(Encoding.UTF8.GetBytes(item.LastValue ?? ""));
					responseBytes.Add(0);
				}
            }
            // Compress before encrypting, matching the parser, which decrypts and then
            // decompresses.
            byte[] sourceData = CompressionUtil.Compress(responseBytes.ToArray());
            byte[] destData = DESUtil.Encrypt(sourceData, this._EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCategoryTree, 0x0001, 0x0000, destData);
        }
    }
}
