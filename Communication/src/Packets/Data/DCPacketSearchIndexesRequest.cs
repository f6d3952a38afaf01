/*
 * Builds and parses the keyword search request for indexes. The body holds a language byte, a
 * frequency byte, a 4-byte page and a 4-byte size. An optional 4-byte keyword count then follows,
 * with each keyword as zero-terminated UTF-8. The body is DES-encrypted without compression, and
 * Init is called with the SearchIndexes command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Utils.Security;

namespace Communication.Packets.Data
{
    /// <summary>
    /// 根据关键字提取指标的请求数据包
    /// </summary>
    public class DCPacketSearchIndexesRequest : DCPacketRequest
    {
        #region 变量
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// 语言，默认简体中文
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;
        /// <summary>
        /// 指标频度
        /// </summary>
        public DCIndexType Frequency;
        /// <summary>
        /// 页码
        /// </summary>
        public int Page;
        /// <summary>
        /// 大小
        /// </summary>
        public int Size;
        /// <summary>
        /// 关键字
        /// </summary>
        public string[] Keywords;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">原始数据</param>
        public DCPacketSearchIndexesRequest(byte[] Data)
            : base(Data)
        {
            // The request body is only decrypted; it is not decompressed.
            byte[] decyptData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            this.Language = (DCLanguage)decyptData[0];
            this.Frequency = (DCIndexType)decyptData[1];
            // Page uses bytes 2 to 5 and Size uses bytes 6 to 9, in the machine's byte order.
            this.Page = BitConverter.ToInt32(decyptData, 2);
            this.Size = BitConverter.ToInt32(decyptData, 6);

            int i = 0;
            int index = 10;
            // The keyword block is read only when the decrypted body is at least 15 bytes long.
            // That is 10 header bytes plus a 4-byte count plus at least one terminator. When no
            // keywords were sent, the body is 10 bytes and Keywords stays null.
            if (index + 4 < decyptData.Length)
            {
                List<string> list = new List<string>();
                byte[] number = decyptData.Skip(index).Take(4).ToArray();
                i = BitConverter.ToInt32(number, 0);
                index += 4;
                // The loop also stops at the end of the data, so a count larger than the keywords
                // present yields fewer entries instead of reading past the end.
                for (int j = 0; j < i && index < decyptData.Length; j++)
                {
                    number = decyptData.Skip(index).TakeWhile(value => value != 0).ToArray();
                    list.Add(Encoding.UTF8.GetString(number));
                    // Skips the zero terminator. For example, "gdp" at index 14 moves index to 18.
                    index += number.Length + 1;
                }
                this.Keywords = list.ToArray();
            }

        }
        /// <summary>
        /// 根据给出的值生成完整的数据包
        /// </summary>
        public DCPacketSearchIndexesRequest(DCLanguage Language, int Page, int Size, string[] Keywords, DCIndexType Frequency, DCUserType userType, UInt64 userId)
        {
            this.UserType = userType;
            this.UserID = userId;
            List<byte> list = new List<byte>();
            list.Add((byte)Language);
            list.Add((byte)Frequency);
            list.AddRange(BitConverter.GetBytes(Page));
            list.AddRange(BitConverter.GetBytes(Size));
            // Null or empty Keywords writes no count at all, which the parser reads as a missing
            // keyword block and leaves Keywords null.
            if (Keywords != null && Keywords.Length > 0)
            {
                list.AddRange(BitConverter.GetBytes(Keywords.Length));
                foreach (string keyword in Keywords)
                {
                    // Each keyword must be non-null, because GetBytes throws on null. A keyword
                    // containing U+0000 would be split in two when parsed.
                    list.AddRange(Encoding.UTF8.GetBytes(keyword));
                    list.Add((byte)0);
                }
            }
            // This is encrypted only, with no compression step, unlike the response packets.
            byte[] encryptedData = DESUtil.Encrypt(list.ToArray(), _EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.SearchIndexes, 1, 0, encryptedData.ToArray());
        }
        #endregion
    }
}
