/*
 * Builds and reads the hot-search reply: a result code followed by a counted list of DCHotSearch
 * entries, compressed with CompressionUtil and then DES-encrypted. Both building constructors go
 * through CreateBinaryData, which also stores the list in HotSearch, before handing the bytes to
 * Init. The byte-array constructor reverses the steps, decrypting before decompressing, and walks
 * the entries with a running offset.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils;
using Communication.Utils.Security;
using System.Linq;
using Communication.DataModels;

namespace Communication.Packets.User
{
    public class DCPacketGetHotSearchResponse : DCPacketResponse
    {
        #region 回复热门搜索成功的结果数据

        public List<DCHotSearch> HotSearch;
        private byte[] _EncryptKey = new byte[] { 0x73, 0x20, 0x62, 0x0A, 0xA0, 0xEF, 0xF8, 0xF9 };

        /// <summary>
        /// 构建括中的信息
        /// </summary>
        public DCPacketGetHotSearchResponse() { }

        /// <summary>
        /// 构建括中的信息
        /// </summary>
        public DCPacketGetHotSearchResponse(DCResultCode ResultCode, DCUserType UserType)
        {
            // Sends the result code with an empty list, so the count field is 0 and the reader
            // builds an empty HotSearch.
            byte[] data = CreateBinaryData(ResultCode, new List<DCHotSearch>());

            // 初始化
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetHotSearchList, 1, 0, data);
        }

        /// <summary>
        /// 构建括中的信息
        /// </summary>
        public DCPacketGetHotSearchResponse(DCResultCode ResultCode, List<DCHotSearch> HotSearch)
        {
            byte[] data = CreateBinaryData(ResultCode, HotSearch);

            // 初始化
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetHotSearchList, 1, 0, data);
        }

        /// <summary>
        /// 获取数据括中的信息
        /// </summary>
        public DCPacketGetHotSearchResponse(byte[] Data)
            : base(Data)
        {
            // Created before parsing so that HotSearch is an empty list rather than null when
            // Count is 0.
            this.HotSearch = new List<DCHotSearch>();

            // DES 解密
            byte[] buffer = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // GZip 解压
            buffer = CompressionUtil.Decompress(buffer);

            // 序列化结果代码,初始默认值为 Success
            this.ResultCode = (DCResultCode)buffer[0];

            int i = 1;
            int Count = BitConverter.ToInt32(buffer, i);
            i += 4;
            for (int j = 0; j < Count; j++)
            {
                DCHotSearch HotSearch = new DCHotSearch();
                byte[] v;

                // Reads content up to the zero terminator. Content containing a U+0000 character
                // would end early and shift every later field.
                v = buffer.Skip(i).TakeWhile((value, index) => value != 0).ToArray();
                HotSearch.Content = Encoding.UTF8.GetString(v);
                // Skips the text and its terminator. With i at 5 and content "abc", i becomes 9,
                // where the 8-byte ID starts, and after the ID it becomes 17.
                i = i + v.Length + 1;

                HotSearch.ID = BitConverter.ToUInt64(buffer, i);
                i += 8;

                this.HotSearch.Add(HotSearch);
            }
        }

        public byte[] CreateBinaryData(DCResultCode ResultCode, List<DCHotSearch> HotSearch)
        {
            this.HotSearch = HotSearch;

            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);
            // After this 4-byte count, each entry is its UTF-8 content, a zero byte, then the
            // 8-byte ID, so an entry with three bytes of content takes 12 bytes.
            buffer.AddRange(BitConverter.GetBytes(HotSearch.Count));
            for (int j = 0; j < HotSearch.Count; j++)
            {
                buffer.AddRange(Encoding.UTF8.GetBytes(HotSearch[j].Content));
                buffer.Add((byte)0);
                buffer.AddRange(BitConverter.GetBytes(HotSearch[j].ID));
            }

            // GZip 压缩
            byte[] buffer2 = CompressionUtil.Compress(buffer.ToArray());
            // DES加密
            byte[] data = DESUtil.Encrypt(buffer2, _EncryptKey);

            return data;
        }

        #endregion
    }
}
