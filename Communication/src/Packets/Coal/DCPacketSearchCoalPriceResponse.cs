/*
 * Builds and parses the coal price search response, whose payload is one result-code byte followed
 * by up to three UTF-8 JSON segments (price analysis, index info, index content), each ended by a
 * zero byte, then compressed and DES-encrypted. The list-based constructor writes that layout and
 * passes the encrypted bytes to Init under the SearchCoalPrice command. The byte-array constructor
 * lets the base class load the packet, then undoes the steps in reverse order, decrypting before
 * decompressing. It reads the segments in the order they were written, so both constructors must
 * keep the same segment order.
 */
using Communication.DataModels;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;
using Communication.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pellato.Helper;

namespace Communication.Packets.Coal
{
    /// <summary>
    /// 煤炭指数搜索模块
    /// </summary>
    public class DCPacketSearchCoalPriceResponse : DCPacketResponse
    {
        /// <summary>
        /// Both constructors use this key, so a packet built by one is decrypted with the same
        /// bytes by the other.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;

        private List<DCPriceAnalysis> _priceAnalysis;
        public List<DCPriceAnalysis> PriceAnalysis { get { return _priceAnalysis; } set { _priceAnalysis = value; } }
        private List<DCIndexContent> _indexContent;
        public List<DCIndexContent> IndexContent { get { return _indexContent; } set { _indexContent = value; } }
        private List<DCIndexInfo> _indexInfoList;
        public List<DCIndexInfo> IndexInfoList { get { return _indexInfoList; } set { _indexInfoList = value; } }
        

        /// <summary>
        /// 获取煤炭指数搜索应答的构造函数
        /// </summary>
        /// <param name="Data">待构造DCPacket的二进制数据</param>
        public DCPacketSearchCoalPriceResponse(byte[] Data)
            : base(Data)
        {
            // Decryption comes before decompression because the building constructor compresses
            // first and encrypts second.
            byte[] bData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            bData = CompressionUtil.Decompress(bData);
            ResultCode = (DCResultCode)bData[0];
            int index = 1;
            // Reads from offset 1 up to the next zero byte, not including it; a list that was null
            // when built gives an empty segment here.
            byte[] data = bData.Skip(index).TakeWhile(value => value != 0).ToArray();
            string s = Encoding.UTF8.GetString(data);
            PriceAnalysis = JsonHelper.FromJsonTo<List<DCPriceAnalysis>>(s);
            // Skips the segment and its zero terminator, so a 20-byte JSON segment moves index
            // from 1 to 22.
            index += (data.Length + 1);

            data = bData.Skip(index).TakeWhile(value => value != 0).ToArray();
            s = Encoding.UTF8.GetString(data);
            IndexInfoList = JsonHelper.FromJsonTo<List<DCIndexInfo>>(s);
            index += (data.Length + 1);

            data = bData.Skip(index).TakeWhile(value => value != 0).ToArray();
            s = Encoding.UTF8.GetString(data);
            // If no terminator follows this segment, TakeWhile stops at the end of the array.
            IndexContent = JsonHelper.FromJsonTo<List<DCIndexContent>>(s);

        }

        /// <summary>
        /// 煤炭指数搜索返回的构造函数
        /// </summary>
        public DCPacketSearchCoalPriceResponse(DCResultCode ResultCode,  List<DCPriceAnalysis> priceAnalysis, List<DCIndexContent> indexContent, List<DCIndexInfo> indexInfoList)
        {
            List<byte> response = new List<byte>();
            response.Add((byte)ResultCode);
            string s = null;
            if (priceAnalysis != null)
            {
                s = JsonHelper.ToJson(priceAnalysis);
                response.AddRange(Encoding.UTF8.GetBytes(s));
            }
            // The zero is written even when the list is null, which keeps the reader's offsets for
            // later segments aligned.
            response.Add(0);

            if (indexInfoList != null)
            {
                s = JsonHelper.ToJson(indexInfoList);
                response.AddRange(Encoding.UTF8.GetBytes(s));
            }
            response.Add(0);

            if (indexContent != null)
            {
                s = JsonHelper.ToJson(indexContent);
                response.AddRange(Encoding.UTF8.GetBytes(s));
                response.Add(0);
            }

            byte[] bCData = CompressionUtil.Compress(response.ToArray());
            byte[] bEncData = DESUtil.Encrypt(bCData, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.SearchCoalPrice, 1, 0, bEncData);
        }
    }
}
