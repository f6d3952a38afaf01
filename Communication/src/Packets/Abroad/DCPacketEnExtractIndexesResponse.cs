/*
 * Response packet for extracting index data, with two payload formats that both begin with a
 * result-code byte and are compressed and then encrypted. The overloads taking a bool carry the
 * index list as UTF-8 JSON after that byte; the others use a binary layout of counts and
 * 0-terminated strings. A frame must be read with the constructor matching the format it was built
 * with, because the two layouts are not interchangeable. The Debug.Print calls time each stage and
 * are compiled only into debug builds.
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
using Pellato.Helper;
using System.Diagnostics;

namespace Communication.Packets.Abroad
{
    public class DCPacketEnExtractIndexesResponse : DCPacketResponse
    {
        byte[] _EncryptKey = new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.ENU;
        /// <summary>
        /// Starts empty so a JSON response holding only the result byte leaves an empty list rather
        /// than null.
        /// </summary>
        public List<DCIndexContent> IndexList = new List<DCIndexContent>();

        public DCPacketEnExtractIndexesResponse(Byte[] Data, bool isJson)
            : base(Data)
        {
            Byte[] DecryptRawData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            DecryptRawData = CompressionUtil.Decompress(DecryptRawData);

            this.ResultCode = (DCResultCode)DecryptRawData[0];
            // A lone result byte means no JSON follows; the JSON writer leaves it out when the
            // list is null or empty.
            if (DecryptRawData.Length > 1)
            {
                string json = Encoding.UTF8.GetString(DecryptRawData, 1, DecryptRawData.Length - 1);
                if (!string.IsNullOrEmpty(json))
                {
                    this.IndexList = JsonHelper.FromJsonTo<List<DCIndexContent>>(json);
                }
            }

        }

        public DCPacketEnExtractIndexesResponse(DCResultCode ResultCode, List<DCIndexContent> IndexList, bool isJson)
        {
            List<byte> lstData = new List<byte>();

            lstData.Add((byte)ResultCode);
            if (IndexList != null && IndexList.Count > 0)
            {
                string str = JsonHelper.ToJson(IndexList);
                lstData.AddRange(Encoding.UTF8.GetBytes(str));
            }

            Byte[] CompressedRawData = CompressionUtil.Compress(lstData.ToArray());
            Byte[] EncryptedRawData = DESUtil.Encrypt(CompressedRawData, _EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnExtractIndexes, 1, 0, EncryptedRawData);
        }

        /// <summary>
        /// Reads the binary layout: result byte, 4-byte index count, then for each index its
        /// 0-terminated code, a 4-byte entry count and that many triples of 0-terminated date,
        /// value and description.
        /// </summary>
        public DCPacketEnExtractIndexesResponse(Byte[] Data)
            : base(Data)
        {
            Debug.Print("开始：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            IndexList = new List<DCIndexContent>();

            Byte[] DecryptRawData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Debug.Print("解密完成：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            DecryptRawData = CompressionUtil.Decompress(DecryptRawData);

            Debug.Print("解压完成：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));


            this.ResultCode = (DCResultCode)DecryptRawData[0];
            int index = 1;

            // Counts are Int32 values in the machine's byte order, matching BitConverter.GetBytes
            // on the writing side, and take exactly four bytes at the running offset.
            byte[] bytes = DecryptRawData.Skip(index).Take(4).ToArray();
            int countIndex = BitConverter.ToInt32(bytes, 0);
            index += bytes.Length;

            DCIndexContent indexContent;
            DCIndexData indexData;
            for (int i = 0; i < countIndex; i++)
            {
                indexContent = new DCIndexContent();
                bytes = DecryptRawData.Skip(index).TakeWhile((value, offset) => value != 0).ToArray();
                indexContent.IndexCode = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                bytes = DecryptRawData.Skip(index).Take(4).ToArray();
                int indexDataCount = BitConverter.ToInt32(bytes, 0);
                index += bytes.Length;
                indexContent.ListdcData = new List<DCIndexData>();
                // For example, one index "A1" with one entry whose date, value and description are
                // 2, 3 and 0 bytes long occupies 1 + 4 + 3 + 4 + 3 + 4 + 1 = 20 bytes after
                // decompression.
                for (int indexData_i = 0; indexData_i < indexDataCount; indexData_i++)
                {
                    indexData = new DCIndexData();
                    bytes = DecryptRawData.Skip(index).TakeWhile((value, offset) => value != 0).ToArray();
                    indexData.DataDate = Encoding.UTF8.GetString(bytes);
                    index += bytes.Length + 1;

                    bytes = DecryptRawData.Skip(index).TakeWhile((value, offset) => value != 0).ToArray();
                    indexData.DataValue = Encoding.UTF8.GetString(bytes);
                    index += bytes.Length + 1;

                    bytes = DecryptRawData.Skip(index).TakeWhile((value, offset) => value != 0).ToArray();
                    indexData.Desc = Encoding.UTF8.GetString(bytes);
                    index += bytes.Length + 1;

                    indexContent.ListdcData.Add(indexData);
                }

                IndexList.Add(indexContent);
            }
            Debug.Print("结束：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
        }

        /// <summary>
        /// Builds the binary layout read by the one-argument constructor; IndexList itself must not
        /// be null because its Count is written first.
        /// </summary>
        public DCPacketEnExtractIndexesResponse(DCResultCode ResultCode, List<DCIndexContent> IndexList)
        {
            Debug.Print("开始组包：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            this.ResultCode = ResultCode;
            this.IndexList = IndexList;

            List<byte> lstData = new List<byte>();

            lstData.Add((byte)ResultCode);
            lstData.AddRange(BitConverter.GetBytes(IndexList.Count));

            foreach (DCIndexContent indexContent in IndexList)
            {
                // A null entry list is written as count 0 and null strings as empty text, so after
                // a round trip these come back as empty lists and empty strings rather than null.
                int count = indexContent.ListdcData == null ? 0 : indexContent.ListdcData.Count;
                lstData.AddRange(Encoding.UTF8.GetBytes(indexContent.IndexCode ?? ""));
                lstData.Add(0x00);
                lstData.AddRange(BitConverter.GetBytes(count));

                foreach (DCIndexData indexData in indexContent.ListdcData ?? new List<DCIndexData>())
                {
                    lstData.AddRange(Encoding.UTF8.GetBytes(indexData.DataDate ?? ""));
                    lstData.Add(0x00);
                    lstData.AddRange(Encoding.UTF8.GetBytes(indexData.DataValue ?? ""));
                    lstData.Add(0x00);
                    lstData.AddRange(Encoding.UTF8.GetBytes(indexData.Desc ?? ""));
                    lstData.Add(0x00);
                }
            }
            Debug.Print("结束组包：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            // Compression comes before encryption, the reverse of the reader's
            // decrypt-then-decompress order.
            Byte[] CompressedRawData = CompressionUtil.Compress(lstData.ToArray());
            Debug.Print("结束压缩：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            Byte[] EncryptedRawData = DESUtil.Encrypt(CompressedRawData, _EncryptKey);
            Debug.Print("结束加密组包：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnExtractIndexes, 1, 0, EncryptedRawData);
        }

    }
}
