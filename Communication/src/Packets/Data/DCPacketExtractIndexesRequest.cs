/*
 * Builds and parses the request for index data between a start date string and an end date string.
 * The body is language, user type and an 8-byte user ID, followed by the two dates and each index
 * code as zero-terminated UTF-8 strings. Packing compresses this body and then DES-encrypts it.
 * Unpacking decrypts this.Data first and only then decompresses, because the cipher wraps the
 * compressed bytes. Parsing walks the body with a running offset and stops when the offset reaches
 * the end of the data.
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
    /// 按日期提取指标数据的请求包
    /// </summary>
    public class DCPacketExtractIndexesRequest : DCPacketRequest
    {
        public List<string> IndexCodeList;
        public string StartDate;
        public string EndDate;

        /// <summary>
        /// Same key bytes as the ExtractByNum packets and this request's response.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 构造函数（解包）
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public DCPacketExtractIndexesRequest(byte[] Data)
            : base(Data)
        {
            byte[] decryptedData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Must come after decryption, because packing compressed first and then encrypted.
            decryptedData = Utils.CompressionUtil.Decompress(decryptedData);
            IndexCodeList = new List<string>();

            this.Language = (DCLanguage)decryptedData[0];
            this.UserType = (DCUserType)decryptedData[1];
            this.UserID = BitConverter.ToUInt64(decryptedData, 2);

            // The strings start after the fixed 10-byte header of language, user type and user ID.
            // Unlike ExtractByNum, no count field comes first.
            int index = 10;
            var strByte = decryptedData.Skip(index).TakeWhile(value => value != (byte)0).ToArray();
            this.StartDate = Encoding.UTF8.GetString(strByte);
            // Skips EndDate's predecessor terminator so the next read starts at EndDate.
            index += strByte.Length + 1;

            strByte = decryptedData.Skip(index).TakeWhile(value => value != (byte)0).ToArray();
            this.EndDate = Encoding.UTF8.GetString(strByte);
            index += strByte.Length + 1;

            // 指标列表（用0分割）
            for (; index < decryptedData.Length; )
            {
                strByte = decryptedData.Skip(index).TakeWhile(value => value != (byte)0).ToArray();
                this.IndexCodeList.Add(Encoding.UTF8.GetString(strByte));
                index += strByte.Length + 1;
            }
        }

        /// <summary>
        /// 构造函数（打包）
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="UserType"></param>
        /// <param name="UserID"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="IndexCodeList"></param>
        public DCPacketExtractIndexesRequest(DCLanguage Language,  DCUserType UserType, UInt64 UserID,string StartDate, string EndDate, List<string> IndexCodeList)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.StartDate = StartDate;
            this.EndDate = EndDate;
            this.IndexCodeList = IndexCodeList;

            List<byte> dataBytes = new List<byte>();
            dataBytes.Add((byte)Language);
            dataBytes.Add((byte)UserType);
            dataBytes.AddRange(BitConverter.GetBytes(UserID));

            // The dates are encoded with no null fallback, and Encoding.GetBytes throws
            // ArgumentNullException on null, so both dates must be set.
            dataBytes.AddRange(Encoding.UTF8.GetBytes(StartDate));
            dataBytes.Add(0);

            dataBytes.AddRange(Encoding.UTF8.GetBytes(EndDate));
            dataBytes.Add(0);

            foreach (string item in IndexCodeList)
            {
                dataBytes.AddRange(Encoding.UTF8.GetBytes(item));
                dataBytes.Add(0);
            }

            // Compression comes before encryption; the parser undoes them in reverse order.
            var ss = Utils.CompressionUtil.Compress(dataBytes.ToArray());
            byte[] encryptedData = Utils.Security.DESUtil.Encrypt(ss, _EncryptKey);

            // Uses the ExtractIndexes command, which the response shares.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.ExtractIndexes, 1, 0, encryptedData.ToArray());
        }
    }
}
