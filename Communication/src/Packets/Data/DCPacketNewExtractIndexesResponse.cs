/*
 * Converts an index-extraction response to and from an encrypted payload, in one of two layouts.
 * The JSON pair of constructors writes a result code byte followed by the index list as UTF-8
 * JSON. The binary pair writes the result code, a 4-byte index count, eight zero-terminated UTF-8
 * strings per index, a 4-byte data-point count, and three zero-terminated strings per point. Both
 * building constructors compress and then DES-encrypt the bytes before calling Init with the
 * ExtractIndexes command. Both parsing constructors decrypt and then decompress. The overload
 * chosen, not the value of isJson, selects the layout, so a payload must be parsed with the same
 * layout that built it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Utils;
using Pellato.Helper;
using Communication.Utils.Security;
using System.Diagnostics;

namespace Communication.Packets.Data
{
    /// <summary>
    /// 提取指标响应数据包
    /// </summary>
    public class DCPacketNewExtractIndexesResponse : DCPacketResponse
    {
        #region 变量
        /// <summary>
        /// 用于加密的一个字节数组
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// 数据列表
        /// </summary>
        public List<DCIndexContent> IndexList = new List<DCIndexContent>();
        /// <summary>
        /// 语言，默认简体中文
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">原始数据</param>
        /// <param name="isJson">是否json</param>
        public DCPacketNewExtractIndexesResponse(byte[] Data, bool isJson)
            : base(Data)
        {
            // 先解密
            byte[] decyptData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // 后解压
            decyptData = CompressionUtil.Decompress(decyptData);
            
            // Byte 0 of the decrypted, decompressed payload is always the result code, because the
            // JSON builder writes it first.
            this.ResultCode = (DCResultCode)decyptData[0];
            // A one-byte payload means the builder was given a null or empty list, so IndexList
            // keeps its initial empty list.
            if (decyptData.Length>1)
            {
                // Everything after byte 0 is JSON text; there is no length prefix.
                string result = Encoding.UTF8.GetString(decyptData, 1, decyptData.Length - 1);
                if (!string.IsNullOrEmpty(result))
                {
                    // Replaces the default empty list with whatever the deserializer returns for
                    // the JSON array.
                    this.IndexList = Pellato.Helper.JsonHelper.FromJsonTo<List<DCIndexContent>>(result);
                }
            }

        }
        /// <summary>
        /// 根据给出的值生成完整的数据包
        /// </summary>
        /// <param name="ResultCode">返回码</param>
        /// <param name="IndexList">数据列表</param>
        /// <param name="isJson">是否json</param>
        public DCPacketNewExtractIndexesResponse(DCResultCode ResultCode, List<DCIndexContent> IndexList, bool isJson)
        {
            // Layout: [result code][UTF-8 JSON of IndexList], with the JSON omitted when the list
            // is null or empty.
            List<byte> list = new List<byte>();
            // 返回结果
            list.Add((byte)ResultCode);
            // 集合
            if (IndexList != null && IndexList.Count > 0)
            {
                //Data
                string result = Pellato.Helper.JsonHelper.ToJson(IndexList);
                list.AddRange(Encoding.UTF8.GetBytes(result));
            }

            //先压缩
            byte[] compressData = CompressionUtil.Compress(list.ToArray());
            //再加密
            byte[] encryptedData = DESUtil.Encrypt(compressData, _EncryptKey);

            //初始化数据包
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.ExtractIndexes, 1, 0, encryptedData);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">原始数据</param>
        public DCPacketNewExtractIndexesResponse(byte[] Data)
            : base(Data)
        {
            // Debug.Print calls are compiled only in DEBUG builds; they time each stage of
            // parsing.
            Debug.Print("开始：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            this.IndexList = new List<DCIndexContent>();
            //先解密
            byte[] decyptData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Debug.Print("解密完成：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            // 后解压
            decyptData = CompressionUtil.Decompress(decyptData);
            Debug.Print("解压完成：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));

            //返回码进行解析
            this.ResultCode = (DCResultCode)decyptData[0];

            //从哪个字符开始
            int index = 1;
            //获取数据有多少组
            byte[] number = decyptData.Skip(index).Take(4).ToArray();
            // The count is read with BitConverter, so it uses the machine's byte order, just as
            // the builder does. For example, payload bytes 00 02 00 00 00 on a little-endian
            // machine give ResultCode 0 and nNumber 2.
            int nNumber = BitConverter.ToInt32(number, 0);
            // If fewer than 4 bytes were available, ToInt32 on the shorter array has already
            // thrown, so index normally advances to 5 here.
            index += number.Length;

            for (int i = 0; i < nNumber; i++)
            {
                DCIndexContent indexContent = new DCIndexContent();

                // A text field runs up to the next zero byte, and TakeWhile excludes that
                // terminator. UTF-8 produces a zero byte only for U+0000, so any other text
                // round-trips intact.
                number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                indexContent.IndexCode = Encoding.UTF8.GetString(number);
                // Adding 1 skips the terminator. For example, "A1" at index 5 occupies bytes 5 and
                // 6, the zero is at byte 7, and the next field starts at 8.
                index += number.Length + 1;

                number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                indexContent.IndexName = Encoding.UTF8.GetString(number);
                index += number.Length + 1;

                number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                indexContent.IndexUnit = Encoding.UTF8.GetString(number);
                index += number.Length + 1;

                number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                indexContent.IndexFrequence = Encoding.UTF8.GetString(number);
                index += number.Length + 1;

                number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                indexContent.IndexSource = Encoding.UTF8.GetString(number);
                index += number.Length + 1;

                number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                indexContent.IndexDesc = Encoding.UTF8.GetString(number);
                index += number.Length + 1;

                number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                // DataStart and DataEnd are carried as plain strings; no date parsing happens
                // here.
                indexContent.DataStart = Encoding.UTF8.GetString(number);
                index += number.Length + 1;

                number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                indexContent.DataEnd = Encoding.UTF8.GetString(number);
                index += number.Length + 1;

                // After the eight strings comes a 4-byte count of data points, read with the same
                // byte order as the index count.
                number = decyptData.Skip(index).Take(4).ToArray();
                int nCount = BitConverter.ToInt32(number, 0);
                index += number.Length;

                // Always a non-null list, even when nCount is 0.
                indexContent.ListdcData = new List<DCIndexData>();

                // Each data point is three zero-terminated strings: date, value, description.
                for (int j = 0; j < nCount; j++)
                {
                    DCIndexData dIndexData = new DCIndexData();
                    number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                    dIndexData.DataDate = Encoding.UTF8.GetString(number);
                    index += number.Length + 1;

                    number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                    dIndexData.DataValue = Encoding.UTF8.GetString(number);
                    index += number.Length + 1;

                    number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                    dIndexData.Desc = Encoding.UTF8.GetString(number);
                    index += number.Length + 1;
                    indexContent.ListdcData.Add(dIndexData);
                }

                // Indexes are appended in wire order, which is the order of the builder's input
                // list.
                IndexList.Add(indexContent);
            }
            Debug.Print("结束：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));

        }
        /// <summary>
        /// 根据给出的值生成完整的数据包
        /// </summary>
        /// <param name="ResultCode">返回码</param>
        /// <param name="IndexList">数据列表</param>
        public DCPacketNewExtractIndexesResponse(DCResultCode ResultCode, List<DCIndexContent> IndexList)
        {
            Debug.Print("开始组包：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            // IndexList must be non-null, because its Count is read below.
            this.ResultCode = ResultCode;
            this.IndexList = IndexList;
            List<byte> list = new List<byte>();
            list.Add((byte)ResultCode);

            // The 4-byte index count comes right after the result-code byte, which matches the
            // offset 1 that the parser reads.
            list.AddRange(BitConverter.GetBytes(IndexList.Count));
            foreach (DCIndexContent indexContent in IndexList)
            {
                // A null ListdcData is written as a count of 0 with no entries, so the parser
                // returns an empty list for it instead of null.
                int nCount = indexContent.ListdcData == null ? 0 : indexContent.ListdcData.Count;
                // Null strings are written as empty, so the parser produces "" instead of null.
                // Each field is followed by a zero terminator.
                list.AddRange(Encoding.UTF8.GetBytes(indexContent.IndexCode ?? ""));
                list.Add((byte)0);
                list.AddRange(Encoding.UTF8.GetBytes(indexContent.IndexName ?? ""));
                list.Add((byte)0);
                list.AddRange(Encoding.UTF8.GetBytes(indexContent.IndexUnit ?? ""));
                list.Add((byte)0);
                list.AddRange(Encoding.UTF8.GetBytes(indexContent.IndexFrequence ?? ""));
                list.Add((byte)0);
                list.AddRange(Encoding.UTF8.GetBytes(indexContent.IndexSource ?? ""));
                list.Add((byte)0);
                list.AddRange(Encoding.UTF8.GetBytes(indexContent.IndexDesc ?? ""));
                list.Add((byte)0);
                list.AddRange(Encoding.UTF8.GetBytes(indexContent.DataStart ?? ""));
                list.Add((byte)0);
                list.AddRange(Encoding.UTF8.GetBytes(indexContent.DataEnd ?? ""));
                list.Add((byte)0);
                list.AddRange(BitConverter.GetBytes(nCount));
                // The same null check as nCount keeps the written entries consistent with the
                // count just written.
                foreach (DCIndexData indexData in indexContent.ListdcData ?? new List<DCIndexData>())
                {
                    list.AddRange(Encoding.UTF8.GetBytes(indexData.DataDate ?? ""));
                    list.Add((byte)0);
                    list.AddRange(Encoding.UTF8.GetBytes(indexData.DataValue ?? ""));
                    list.Add((byte)0);
                    list.AddRange(Encoding.UTF8.GetBytes(indexData.Desc ?? ""));
                    list.Add((byte)0);
                }

            }
            Debug.Print("结束组包：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            //先压缩
            byte[] compressData = CompressionUtil.Compress(list.ToArray());
            // Compression runs before encryption, and the parser undoes the two steps in the
            // reverse order.
            Debug.Print("结束压缩：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            //再加密
            byte[] encryptedData = DESUtil.Encrypt(compressData, _EncryptKey);
            Debug.Print("结束加密组包：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));

            //初始化数据包
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.ExtractIndexes, 1, 0, encryptedData);
        }
        #endregion
    }
}
