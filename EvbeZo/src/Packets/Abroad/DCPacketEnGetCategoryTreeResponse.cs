/*
 * Builds and parses the response to the EnGetCategoryTree command: a result code, a parent id, a
 * list of category records and a list of index records, all packed into one byte payload. The
 * sending constructor writes these fields into a byte list, compresses the list, encrypts it with
 * the key field and hands it to Init. The receiving constructor reverses this: it decrypts, then
 * decompresses, then reads the fields in exactly the same order. Both sides walk the payload with
 * a running offset, so any field added, removed or reordered on one side must be mirrored on the
 * other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvbeZo.Protocol;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Utils.Security;
using Communication.Utils;
using Communication.Packets.Base;
using Pellato.Helper;
using EvbeZo.DataModels;

namespace EvbeZo.Packets.Abroad
{
    /// <summary>
    /// Payload layout is 1 byte of result code, 8 bytes of ParentId, a 4-byte category count, the
    /// category records, a 4-byte index count, then the index records. Numbers go through
    /// BitConverter, so both ends rely on the same platform byte order.
    /// </summary>
    public class DCPacketEnGetCategoryTreeResponse : DCPacketResponse
    {
        public List<DCCategoryInfo> DCCategoryInfoList;
        public ulong ParentId { get; set; }
        public List<DCNewIndexInfo> DCIndexInfoList;
        /// <summary>
        /// Both the encrypt and the decrypt calls use this key, so sender and receiver must hold
        /// the same bytes for the payload to decode.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.ENU;
        /// <summary>
        /// Parses a received packet: the base constructor takes the raw bytes, and this.Data holds
        /// the encrypted payload that is read here.
        /// </summary>
        public DCPacketEnGetCategoryTreeResponse(byte[] Data) : base(Data)
        {
            DCCategoryInfoList = new List<DCCategoryInfo>();
            DCIndexInfoList = new List<DCNewIndexInfo>();
            // Decryption must come before decompression because the sender compresses first and
            // encrypts second; swapping the order would feed ciphertext to the decompressor.
            byte[] DecryptedData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            DecryptedData = CompressionUtil.Decompress(DecryptedData);
            this.ResultCode = (DCResultCode)DecryptedData[0];
            // ItemStartSize is the read offset into the decrypted payload; each field moves it
            // forward by the number of bytes it used, so the next read starts right after it.
            int ItemStartSize = 1;

            byte[] parentIdData = DecryptedData.Skip(ItemStartSize).Take(8).ToArray();
            this.ParentId = BitConverter.ToUInt64(parentIdData, 0);
            ItemStartSize = ItemStartSize + 8;

            // Once the 1-byte result code and the 8-byte ParentId are read, the category count
            // sits at offset 9, and the first category starts at offset 13.
            byte[] sizeData = DecryptedData.Skip(ItemStartSize).Take(4).ToArray();
            int listCount = BitConverter.ToInt32(sizeData, 0);
            ItemStartSize = ItemStartSize + 4;
            // Each category is 13 fixed bytes (1 flag, 8 id, 4 priority) followed by three
            // zero-terminated UTF-8 strings. For example, a record starting at 13 with
            // EnDescription "ab", EnName "" and EnShowName "x" spends 3 + 1 + 2 = 6 bytes on
            // strings, so it ends at 32, where the next record begins.
            for (int i = 0; i < listCount; i++)
            {
                DCCategoryInfo categoryInfo = new DCCategoryInfo();

                byte[] tempData2 = DecryptedData.Skip(ItemStartSize).Take(1).ToArray();
                categoryInfo.IsLastNode = BitConverter.ToBoolean(tempData2, 0);
                ItemStartSize = ItemStartSize + 1;

                byte[] tempData3 = DecryptedData.Skip(ItemStartSize).Take(8).ToArray();
                categoryInfo.Id = BitConverter.ToInt64(tempData3, 0);
                ItemStartSize = ItemStartSize + 8;

                byte[] tempData4 = DecryptedData.Skip(ItemStartSize).Take(4).ToArray();
                categoryInfo.Priority = BitConverter.ToInt32(tempData4, 0);
                ItemStartSize = ItemStartSize + 4;

                // TakeWhile stops at the first zero byte, so the string is everything before its
                // terminator, and adding Length + 1 skips both the string and the terminator. A
                // string that held a zero byte would end early and shift every later field, so
                // strings sent in this packet must not contain one.
                byte[] tempData5 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                categoryInfo.EnDescription = Encoding.UTF8.GetString(tempData5);
                ItemStartSize = ItemStartSize + tempData5.Length + 1;

                byte[] tempData6 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                categoryInfo.EnName = Encoding.UTF8.GetString(tempData6);
                ItemStartSize = ItemStartSize + tempData6.Length + 1;

                byte[] tempData7 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                categoryInfo.EnShowName = Encoding.UTF8.GetString(tempData7);
                ItemStartSize = ItemStartSize + tempData7.Length + 1;
                DCCategoryInfoList.Add(categoryInfo);
            }

            // The index count follows straight after the last category record; with zero
            // categories it sits at offset 13.
            byte[] sizeData2 = DecryptedData.Skip(ItemStartSize).Take(4).ToArray();
            int listCount2 = BitConverter.ToInt32(sizeData2, 0);
            ItemStartSize = ItemStartSize + 4;
            // Each index record is 14 fixed bytes (two 1-byte flags and three 4-byte integers)
            // followed by eleven zero-terminated UTF-8 strings, read in the order the sending
            // constructor writes them.
            for (int j = 0; j < listCount2; j++)
            {
                DCNewIndexInfo indexInfo = new DCNewIndexInfo();

                byte[] tempData2 = DecryptedData.Skip(ItemStartSize).Take(1).ToArray();
                indexInfo.RelatedInfo = BitConverter.ToBoolean(tempData2, 0);
                ItemStartSize = ItemStartSize + 1;

                byte[] tempData3 = DecryptedData.Skip(ItemStartSize).Take(1).ToArray();
                indexInfo.RelatedReport = BitConverter.ToBoolean(tempData3, 0);
                ItemStartSize = ItemStartSize + 1;

                byte[] tempData4 = DecryptedData.Skip(ItemStartSize).Take(4).ToArray();
                indexInfo.DataType = BitConverter.ToInt32(tempData4, 0);
                ItemStartSize = ItemStartSize + 4;

                byte[] tempData5 = DecryptedData.Skip(ItemStartSize).Take(4).ToArray();
                indexInfo.UpdateStatus = BitConverter.ToInt32(tempData5, 0);
                ItemStartSize = ItemStartSize + 4;

                byte[] tempData6 = DecryptedData.Skip(ItemStartSize).Take(4).ToArray();
                indexInfo.ReleaseCycle = BitConverter.ToInt32(tempData6, 0);
                ItemStartSize = ItemStartSize + 4;

                byte[] tempData7 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.EnDescription = Encoding.UTF8.GetString(tempData7);
                ItemStartSize = ItemStartSize + tempData7.Length + 1;

                byte[] tempData8 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.IndexCode = Encoding.UTF8.GetString(tempData8);
                ItemStartSize = ItemStartSize + tempData8.Length + 1;

                byte[] tempData9 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.EnKeywords = Encoding.UTF8.GetString(tempData9);
                ItemStartSize = ItemStartSize + tempData9.Length + 1;

                byte[] tempData10 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.EnName = Encoding.UTF8.GetString(tempData10);
                ItemStartSize = ItemStartSize + tempData10.Length + 1;

                byte[] tempData11 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.EnShowName = Encoding.UTF8.GetString(tempData11);
                ItemStartSize = ItemStartSize + tempData11.Length + 1;

                byte[] tempData12 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.EnSourceName = Encoding.UTF8.GetString(tempData12);
                ItemStartSize = ItemStartSize + tempData12.Length + 1;

                byte[] tempData13 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.EnUpdateDesc = Encoding.UTF8.GetString(tempData13);
                ItemStartSize = ItemStartSize + tempData13.Length + 1;

                byte[] tempData14 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                // DataStartDate and DataEndDate travel as plain strings and are not parsed here,
                // so their text keeps whatever form the sender gave it.
                indexInfo.DataStartDate = Encoding.UTF8.GetString(tempData14);
                ItemStartSize = ItemStartSize + tempData14.Length + 1;

                byte[] tempData15 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.DataEndDate = Encoding.UTF8.GetString(tempData15);
                ItemStartSize = ItemStartSize + tempData15.Length + 1;

                byte[] tempData16 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.EnUnit = Encoding.UTF8.GetString(tempData16);
                ItemStartSize = ItemStartSize + tempData16.Length + 1;

                byte[] tempData17 = DecryptedData.Skip(ItemStartSize).TakeWhile((value, index) => value != 0).ToArray();
                indexInfo.LastValue = Encoding.UTF8.GetString(tempData17);
                ItemStartSize = ItemStartSize + tempData17.Length + 1;

                DCIndexInfoList.Add(indexInfo);
            }
        }

        /// <summary>
        /// Builds an outgoing packet from values. It keeps the given list objects and serialises
        /// them into the payload in the order the parsing constructor reads.
        /// </summary>
        public DCPacketEnGetCategoryTreeResponse(DCResultCode ResultCode, List<DCCategoryInfo> DCCategoryInfoList, List<DCNewIndexInfo> DCIndexInfoList, ulong ParentId)
        {
            this.ResultCode = ResultCode;
            this.DCCategoryInfoList = DCCategoryInfoList;
            this.DCIndexInfoList = DCIndexInfoList;
            this.ParentId = ParentId;
            // A null list is written as a count of 0 with no records, so the receiving side ends
            // up with an empty list rather than null.
            int categoryInfoCount = DCCategoryInfoList == null ? 0 : DCCategoryInfoList.Count;
            int indexInfoCount = DCIndexInfoList == null ? 0 : DCIndexInfoList.Count;

            List<byte> lst = new List<byte>();
            // The result code is cast to a single byte, which matches the one byte the parser
            // reads at offset 0.
            lst.Add((byte)ResultCode);

            lst.AddRange(BitConverter.GetBytes(ParentId));

            lst.AddRange(BitConverter.GetBytes(categoryInfoCount));
            if (categoryInfoCount > 0)
            {
                foreach (DCCategoryInfo categoryInfo in DCCategoryInfoList)
                {
                    // These three fields must serialise to 1, 8 and 4 bytes, the widths the parser
                    // reads for the flag, the id and the priority.
                    lst.AddRange(BitConverter.GetBytes(categoryInfo.IsLastNode));

                    lst.AddRange(BitConverter.GetBytes(categoryInfo.Id));

                    lst.AddRange(BitConverter.GetBytes(categoryInfo.Priority));

                    // A null string is written as empty text, so it still emits its zero
                    // terminator and keeps the later fields aligned.
                    lst.AddRange(Encoding.UTF8.GetBytes(categoryInfo.EnDescription ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(categoryInfo.EnName ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(categoryInfo.EnShowName ?? ""));
                    lst.Add(0x00);
                }
            }

            // This count is written even when it is zero, so the reader always finds a 4-byte
            // count at this point.
            lst.AddRange(BitConverter.GetBytes(indexInfoCount));
            if (indexInfoCount > 0)
            {
                foreach (DCNewIndexInfo indexInfo in DCIndexInfoList)
                {
                    // Widths must match the reader: 1 byte for each flag and 4 bytes each for
                    // DataType, UpdateStatus and ReleaseCycle.
                    lst.AddRange(BitConverter.GetBytes(indexInfo.RelatedInfo));

                    lst.AddRange(BitConverter.GetBytes(indexInfo.RelatedReport));

                    lst.AddRange(BitConverter.GetBytes(indexInfo.DataType));

                    lst.AddRange(BitConverter.GetBytes(indexInfo.UpdateStatus));

                    lst.AddRange(BitConverter.GetBytes(indexInfo.ReleaseCycle));

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.EnDescription ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.IndexCode ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.EnKeywords ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.EnName ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.EnShowName ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.EnSourceName ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.EnUpdateDesc ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.DataStartDate ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.DataEndDate ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.EnUnit ?? ""));
                    lst.Add(0x00);

                    lst.AddRange(Encoding.UTF8.GetBytes(indexInfo.LastValue ?? ""));
                    lst.Add(0x00);
                }
            }

            // The payload is compressed and then encrypted, the reverse of the parsing
            // constructor. Init then receives the result together with the EnGetCategoryTree
            // command and the value from DCPacket.GetIdentifer.
            byte[] tempData1 = CompressionUtil.Compress(lst.ToArray());
            byte[] EncryData = DESUtil.Encrypt(tempData1, _EncryptKey);
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnGetCategoryTree, 0x01, 0x00, EncryData);


        }
    }
}
