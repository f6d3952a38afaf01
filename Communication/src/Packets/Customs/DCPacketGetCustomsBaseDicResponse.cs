/*
 * Builds and parses the customs base dictionary response, which carries four UTF-8 JSON lists
 * (countries, customs, provinces and trades) separated by zero bytes, then compressed and
 * DES-encrypted. The list constructor serializes the four lists in that order and passes the
 * result to Init under GetCustomsBaseDic. The byte-array constructor decrypts, decompresses and
 * walks the segments with a running offset, deserializing each one into its list. Only the segment
 * order ties each part to its list, so both constructors must change together.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Pellato.Helper;
using Communication.Utils.Security;
using Communication.DataModels;
using Communication.Utils;

namespace Communication.Packets.Customs
{
    /// <summary>
    /// 海关提取海关编码包
    /// </summary>
    public class DCPacketGetCustomsBaseDicResponse : DCPacketResponse
    {
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;

        private List<DCCountry> _countries;
        public List<DCCountry> listDCCountry { get { return _countries; } set { _countries = value; } }
        private List<DCCustoms> _customs;
        public List<DCCustoms> listDCCustoms { get { return _customs; } set { _customs = value; } }
        private List<DCProvince> _provinces;
        public List<DCProvince> listDCProvince { get { return _provinces; } set { _provinces = value; } }
        private List<DCTrade> _trades;
        public List<DCTrade> listDCTrade { get { return _trades; } set { _trades = value; } }

        /// <summary>
        /// Scratch buffer for the segment being decoded; it is reassigned for each of the four
        /// segments.
        /// </summary>
        private byte[] seg = new byte[] { };

        public DCPacketGetCustomsBaseDicResponse(List<DCCountry> listDCCountry, List<DCCustoms> listDCCustoms, List<DCProvince> listDCProvince, List<DCTrade> listDCTrade)
        {
            List<byte> list = new List<byte>();

            list.AddRange(Encoding.UTF8.GetBytes(JsonHelper.ToJson(listDCCountry)));
            list.Add(0);
            list.AddRange(Encoding.UTF8.GetBytes(JsonHelper.ToJson(listDCCustoms)));
            list.Add(0);
            list.AddRange(Encoding.UTF8.GetBytes(JsonHelper.ToJson(listDCProvince)));
            list.Add(0);
            // No zero follows the last list, and the reader's TakeWhile simply stops at the end of
            // the data.
            list.AddRange(Encoding.UTF8.GetBytes(JsonHelper.ToJson(listDCTrade)));

            byte[] compressed = CompressionUtil.Compress(list.ToArray());

            byte[] encrypted = DESUtil.Encrypt(compressed, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCustomsBaseDic, 1, 0, encrypted);
        }

        /// <summary>
        /// 获取海关数据应答的构造函数
        /// </summary>
        /// <param name="Data">待构造DCPacket的二进制数据</param>
        public DCPacketGetCustomsBaseDicResponse(byte[] Data)
            : base(Data)
        {
            // Each list starts empty and is then replaced by the deserialized result below.
            listDCCountry = new List<DCCountry>();
            listDCCustoms = new List<DCCustoms>();
            listDCProvince = new List<DCProvince>();
            listDCTrade = new List<DCTrade>();

            byte[] decrypted = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // 解压缩
            decrypted = CompressionUtil.Decompress(decrypted);

            ResultCode = (DCResultCode)decrypted[0];

            seg = decrypted.TakeWhile(m => m != 0).ToArray();
            string str = Encoding.UTF8.GetString(seg);
            listDCCountry = JsonHelper.FromJsonTo<List<DCCountry>>(str);

            // Offset of the second segment is the first segment's length plus its terminator, so a
            // 30-byte first segment puts index at 31.
            int index = seg.Length + 1;

            seg = decrypted.Skip(index).TakeWhile(m => m != 0).ToArray();
            string str2 = Encoding.UTF8.GetString(seg);
            listDCCustoms = JsonHelper.FromJsonTo<List<DCCustoms>>(str2);

            // Advances past the customs segment and its terminator to reach the provinces segment.
            index = index + seg.Length + 1;

            seg = decrypted.Skip(index).TakeWhile(m => m != 0).ToArray();
            string str3 = Encoding.UTF8.GetString(seg);
            listDCProvince = JsonHelper.FromJsonTo<List<DCProvince>>(str3);

            index = index + seg.Length + 1;

            // The trades segment is the last one, so it runs to the end of the buffer unless a
            // zero byte appears first.
            seg = decrypted.Skip(index).TakeWhile(m => m != 0).ToArray();
            string str4 = Encoding.UTF8.GetString(seg);
            listDCTrade = JsonHelper.FromJsonTo<List<DCTrade>>(str4);
        }
    }
}
