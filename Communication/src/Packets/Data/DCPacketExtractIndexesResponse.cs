/*
 * Carries the answer to an ExtractIndexes request in one of two body formats, each compressed and
 * then DES-encrypted. The overloads taking a bool write or read the result byte followed by the
 * index list as JsonHelper JSON. The other pair writes the result byte and an int32 item count,
 * then per item a zero-terminated code, an int32 row count and zero-terminated date, value and
 * description strings. The two formats cannot read each other, so the receiver must call the
 * unpacking constructor that matches the sender's packing constructor. The Debug.Print calls time
 * each stage and are compiled only into DEBUG builds.
 */
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Pellato.Helper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;


namespace Communication.Packets.Data
{
    /// <summary>
    /// 按日期提取指标数据的响应包
    /// </summary>
    public class DCPacketExtractIndexesResponse : DCPacketResponse
    {
        /// <summary>
        /// Same key bytes as the request and the ExtractByNum packets.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
        public DCLanguage Language = DCLanguage.CHS;
        /// <summary>
        /// Empty by default, and the JSON parser leaves it that way when the body holds only the
        /// result byte.
        /// </summary>
        public List<DataModels.DCIndexContent> IndexList =new List<DataModels.DCIndexContent>();

        /// <summary>
        /// 构造函数（解包）
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public DCPacketExtractIndexesResponse(byte[] Data,bool isJson)
            : base(Data)
        {    
            ///1、解密
            byte[] decryptedData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Decrypting comes first, because the packer compressed and then encrypted.
            decryptedData = Utils.CompressionUtil.Decompress(decryptedData);
            this.ResultCode = (DCResultCode)decryptedData[0];
            ///2、是否有数据，进行数据封装
            if (decryptedData.Length > 1)
            {
                // Everything after byte 0 is JSON text. A one-byte body means the sender had a
                // null or empty list, and IndexList stays empty. Either value of isJson selects
                // this JSON reading.
                string data = System.Text.Encoding.UTF8.GetString(decryptedData, 1, decryptedData.Length - 1);
                if (!string.IsNullOrEmpty(data))
                    IndexList = Pellato.Helper.JsonHelper.FromJsonTo<List<DCIndexContent>>(data);
            }
        }

        /// <summary>
        /// 构造函数（打包）
        /// </summary>
        /// <param name="ResultCode"></param>
        /// <param name="IndexList"></param>
        public DCPacketExtractIndexesResponse(DCResultCode ResultCode, List<DataModels.DCIndexContent> IndexList,bool isJson)
        {
            // Either value of isJson selects this JSON layout, so the receiver must unpack with
            // the bool overload too.
            List<byte> dataBytes = new List<byte>();
            ///1、验证码
            dataBytes.Add((byte)ResultCode);
            ///2、数据转换
            if (IndexList!=null&&IndexList.Count!=0)
            {
                // Serialized only when there are items; otherwise the body is the result byte
                // alone.
                string datajson = JsonHelper.ToJson(IndexList);
                dataBytes.AddRange(Encoding.UTF8.GetBytes(datajson));
            }
            ///3、压缩
            byte[] compressedData = Utils.CompressionUtil.Compress(dataBytes.ToArray());
            ///3、加密
            byte[] encryptedData = Utils.Security.DESUtil.Encrypt(compressedData, _EncryptKey);
            ///4、组包
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.ExtractIndexes, 1, 0, encryptedData);
        }
        /// <summary>
        /// 构造函数（解包）
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public DCPacketExtractIndexesResponse(byte[] Data)
            : base(Data)
        {
            // Debug.Print is conditional on DEBUG, so these timestamps around decrypting,
            // decompressing and parsing vanish from release builds.
            Debug.Print("开始：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            // Reset so the list holds only the items decoded here.
            IndexList = new List<DataModels.DCIndexContent>();
            byte[] decryptedData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Debug.Print("解密完成：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            decryptedData = Utils.CompressionUtil.Decompress(decryptedData);
            Debug.Print("解压完成：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            //=======================================================
            this.ResultCode = (DCResultCode)decryptedData[0];
            // After decompression the layout matches ExtractByNumResponse: byte 0 is the result,
            // and bytes 1 to 4 hold the item count.
            int index = 1;
            var strByte = decryptedData.Skip(index).Take(4).ToArray();
            int indexNum = BitConverter.ToInt32(strByte, 0);

            index += strByte.Length;
            for (int i = 0; i < indexNum; i++)
            {
                DataModels.DCIndexContent item = new DataModels.DCIndexContent();

                // Each read stops at a zero terminator, and the offset moves by the string length
                // plus one.
                strByte = decryptedData.Skip(index).TakeWhile(value => value != (byte)0).ToArray();
                item.IndexCode = Encoding.UTF8.GetString(strByte);
                index += strByte.Length + 1;


                // The 4-byte row count follows the code's terminator and drives the inner loop.
                strByte = decryptedData.Skip(index).Take(4).ToArray();
                int dataNum = BitConverter.ToInt32(strByte, 0);
                index += strByte.Length;

                // Always a fresh list, so an item packed with null rows decodes with an empty
                // list.
                item.ListdcData = new List<DataModels.DCIndexData>();

                for (int j = 0; j < dataNum; j++)
                {
                    DataModels.DCIndexData data = new DataModels.DCIndexData();

                    strByte = decryptedData.Skip(index).TakeWhile(value => value != (byte)0).ToArray();
                    data.DataDate = Encoding.UTF8.GetString(strByte);
                    index += strByte.Length + 1;

                    strByte = decryptedData.Skip(index).TakeWhile(value => value != (byte)0).ToArray();
                    data.DataValue = Encoding.UTF8.GetString(strByte);
                    index += strByte.Length + 1;

                    strByte = decryptedData.Skip(index).TakeWhile(value => value != (byte)0).ToArray();
                    data.Desc = Encoding.UTF8.GetString(strByte);
                    index += strByte.Length + 1;

                    item.ListdcData.Add(data);
                }

                IndexList.Add(item);
            }
            Debug.Print("结束：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
        }

        /// <summary>
        /// 构造函数（打包）
        /// </summary>
        /// <param name="ResultCode"></param>
        /// <param name="IndexList"></param>
        public DCPacketExtractIndexesResponse(DCResultCode ResultCode,List<DataModels.DCIndexContent> IndexList)
        {
            Debug.Print("开始组包：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            this.ResultCode = ResultCode;
            this.IndexList = IndexList;

            List<byte> dataBytes = new List<byte>();
            dataBytes.Add((byte)ResultCode);
            // Every listed item is written, including those with null row lists, so this count
            // matches the items that follow.
            dataBytes.AddRange(BitConverter.GetBytes(IndexList.Count));
            foreach (DataModels.DCIndexContent item in IndexList)
            {
                // Null rows are written as count 0 and then skipped.
                int num = item.ListdcData == null ? 0 : item.ListdcData.Count;

                // Null strings become empty, so they decode as "" rather than null.
                dataBytes.AddRange(Encoding.UTF8.GetBytes(item.IndexCode ?? ""));
                dataBytes.Add(0);
                dataBytes.AddRange(BitConverter.GetBytes(num));
                if (item.ListdcData == null)
                    continue;
                foreach (DataModels.DCIndexData data in item.ListdcData)
                {
                    dataBytes.AddRange(Encoding.UTF8.GetBytes(data.DataDate ?? ""));
                    dataBytes.Add(0);

                    dataBytes.AddRange(Encoding.UTF8.GetBytes(data.DataValue ?? ""));
                    dataBytes.Add(0);

                    dataBytes.AddRange(Encoding.UTF8.GetBytes(data.Desc ?? ""));
                    dataBytes.Add(0);
                }
            }
            Debug.Print("结束组包：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            // Compression comes before encryption; the binary parser decrypts first and then
            // decompresses.
            byte[] compressedData = Utils.CompressionUtil.Compress(dataBytes.ToArray());
            Debug.Print("结束压缩：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            byte[] encryptedData = Utils.Security.DESUtil.Encrypt(compressedData, _EncryptKey);
            Debug.Print("结束加密组包：" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            // Uses the same ExtractIndexes command for both the binary and JSON forms.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.ExtractIndexes, 1, 0, encryptedData);
        }
    }
}
