/*
 * Carries the answer to an ExtractByNum request: a result code and, for each index code, rows of
 * date, value and description strings. The packing constructor writes the result byte and an int32
 * item count. For each item it then writes the zero-terminated code, an int32 row count and three
 * zero-terminated strings per row, and DES-encrypts the whole without compression. The unpacking
 * constructor decrypts this.Data and walks the same layout with a running offset, so the two
 * constructors must keep their field order in step.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Data
{
    /// <summary>
    /// 按数量提取数据的响应包
    /// </summary>
    public class DCPacketExtractByNumResponse : DCPacketResponse
    {
        /// <summary>
        /// Same key bytes as the matching request.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
        public DCLanguage Language = DCLanguage.CHS;
        public List<DataModels.DCIndexContent> IndexList = new List<DataModels.DCIndexContent>();

        /// <summary>
        /// 构造函数（解包）
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public DCPacketExtractByNumResponse(byte[] Data)
            : base(Data)
        {
            // Reset so the list holds only the items decoded from this body.
            IndexList = new List<DataModels.DCIndexContent>();
            byte[] decryptedData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            //=======================================================
            this.ResultCode = (DCResultCode)decryptedData[0];
            // Byte 0 is the result code, and bytes 1 to 4 hold the number of index items.
            int index = 1;
            var strByte = decryptedData.Skip(index).Take(4).ToArray();
            int indexNum = BitConverter.ToInt32(strByte, 0);

            index += strByte.Length;

            for (int i = 0; i < indexNum; i++)
            {
                DataModels.DCIndexContent item = new DataModels.DCIndexContent();

                // The parameter is named i2 so it does not clash with the loop variable i.
                strByte = decryptedData.Skip(index).TakeWhile((value,i2) => value != (byte)0).ToArray();
                item.IndexCode = Encoding.UTF8.GetString(strByte);
                index += strByte.Length + 1;


                // The row count follows the code's terminator. Example: code "X" gives 'X',0, then
                // four count bytes. One row of "d", "1" and an empty description adds
                // 'd',0,'1',0,0, so this item takes 11 bytes.
                strByte = decryptedData.Skip(index).Take(4).ToArray();
                int dataNum = BitConverter.ToInt32(strByte, 0);
                index += strByte.Length;

                // Always a fresh list, so an item packed with a null row list decodes with an
                // empty one.
                item.ListdcData = new List<DataModels.DCIndexData>();

                for (int j = 0; j < dataNum; j++)
                {
                    DataModels.DCIndexData data = new DataModels.DCIndexData();

                    strByte = decryptedData.Skip(index).TakeWhile((value,i2) => value != (byte)0).ToArray();
                    data.DataDate = Encoding.UTF8.GetString(strByte);
                    index += strByte.Length + 1;

                    strByte = decryptedData.Skip(index).TakeWhile((value,i2) => value != (byte)0).ToArray();
                    data.DataValue = Encoding.UTF8.GetString(strByte);
                    index += strByte.Length + 1;

                    strByte = decryptedData.Skip(index).TakeWhile((value,i2) => value != (byte)0).ToArray();
                    data.Desc = Encoding.UTF8.GetString(strByte);
                    index += strByte.Length + 1;

                    item.ListdcData.Add(data);
                }

                IndexList.Add(item);
            }
        }

        /// <summary>
        /// 构造函数（打包）
        /// </summary>
        /// <param name="ResultCode"></param>
        /// <param name="IndexList"></param>
        public DCPacketExtractByNumResponse(DCResultCode ResultCode,List<DataModels.DCIndexContent> IndexList)
        {
            this.ResultCode = ResultCode;
            this.IndexList = IndexList;

            List<byte> dataBytes = new List<byte>();
            dataBytes.Add((byte)ResultCode);
            dataBytes.AddRange(BitConverter.GetBytes(IndexList.Count));
            foreach (DataModels.DCIndexContent item in IndexList)
            {
                // A null row list is written as count 0 and its rows are skipped, which is the
                // same shape the parser reads for an empty list.
                int num = item.ListdcData == null ? 0 : item.ListdcData.Count;

                // Null strings are written as empty, so they decode as "" rather than null.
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

            byte[] encryptedData = Utils.Security.DESUtil.Encrypt(dataBytes.ToArray(), _EncryptKey);
            // Uses the same ExtractByNum command as the request.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.ExtractByNum, 1, 0, encryptedData);
        }
    }
}
