/*
 * Builds and parses the reply to GetCustomsDic, which carries six UTF-8 JSON segments. In order
 * they are the DCBreed dictionary, the DCCountry, DCCustoms, DCProvince and DCTrade lists, and the
 * breed-class dictionary. A single zero byte follows each of the first five segments, and the
 * whole buffer is compressed and then encrypted with DESUtil before Init receives it. The
 * byte-array constructor reverses the steps: it decrypts, decompresses, and then walks the buffer
 * with a running offset, cutting each segment at the next zero byte. A segment is known only by
 * its position, so both constructors must keep the same order and separators.
 */
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using Pellato.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Customs
{
    /// <summary>
    /// 海关数据返回(DC-TCP-12 接口文档)
    /// </summary>
    public class DCPacketGetCustomsDicResponse : DCPacketResponse
    {
        /// <summary>
        /// 签名key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 解析用的数据段
        /// </summary>
        private byte[] seg = new byte[0];

        /// <summary>
        /// 获取或设置 dicDCBreed
        /// </summary>
        public Dictionary<string, List<DCBreed>> dicDCBreed { get; set; }

        /// <summary>
        ///  品种大类 
        /// </summary>
        public Dictionary<string, List<DCBreed>> dicDCBreedClass { get; set; }

        /// <summary>
        ///  获取或设置 DCCountry
        /// </summary>
        public List<DCCountry> listDCCountry { get; set; }

        /// <summary>
        ///  获取或设置 DCCustoms
        /// </summary>
        public List<DCCustoms> listDCCustoms { get; set; }

        /// <summary>
        ///  获取或设置 DCProvince
        /// </summary>
        public List<DCProvince> listDCProvince { get; set; }

        /// <summary>
        ///  获取或设置 DCTrade
        /// </summary>
        public List<DCTrade> listDCTrade { get; set; }

        /// <summary>
        /// 查询返回初始化
        /// </summary>
        public DCPacketGetCustomsDicResponse(Dictionary<string, List<DCBreed>> dicDCBreed, List<DCCountry> listDCCountry, List<DCCustoms> listDCCustoms, List<DCProvince> listDCProvince, List<DCTrade> listDCTrade, Dictionary<string, List<DCBreed>> dicDCBreedClass)
        {
            // Segments are appended in a fixed order that the parsing constructor reads back in
            // the same order; the sixth segment gets no trailing zero and runs to the end of the
            // buffer.
            List<byte> dataList = new List<byte>();

            //牌种
            dataList.AddRange(Encoding.UTF8.GetBytes(dicDCBreed.ToJson()));
            // The zero byte is the only segment boundary the parser looks for. UTF-8 produces a
            // zero byte only for the U+0000 character, so such a character inside the JSON would
            // cut the segment short.
            dataList.Add(0);

            //国家
            dataList.AddRange(Encoding.UTF8.GetBytes(listDCCountry.ToJson()));
            dataList.Add(0);

            //清关区
            dataList.AddRange(Encoding.UTF8.GetBytes(listDCCustoms.ToJson()));
            dataList.Add(0);

            //省份
            dataList.AddRange(Encoding.UTF8.GetBytes(listDCProvince.ToJson()));
            dataList.Add(0);

            //贸易
            dataList.AddRange(Encoding.UTF8.GetBytes(listDCTrade.ToJson()));
            dataList.Add(0);

            //添加品种大类
            dataList.AddRange(Encoding.UTF8.GetBytes(dicDCBreedClass.ToJson()));

            // Compression comes before encryption; the byte-array constructor undoes them in
            // reverse order.
            byte[] zipedData = CompressionUtil.Compress(dataList.ToArray());
            byte[] resultData = DESUtil.Encrypt(zipedData, _EncryptKey);

            // Hands the finished payload to the base class with a new identifier from
            // DCPacket.GetIdentifer and the GetCustomsDic command.
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCustomsDic, 1, 0, resultData);
        }

        /// <summary>
        /// 查询返回初始化
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketGetCustomsDicResponse(byte[] Data) : base(Data)
        {
            // These empty collections are placeholders; each one is replaced by whatever
            // JsonHelper returns for its segment below.
            this.dicDCBreed = new Dictionary<string, List<DCBreed>>();
            this.dicDCBreedClass = new Dictionary<string, List<DCBreed>>();
            this.listDCCountry = new List<DCCountry>();
            this.listDCCustoms = new List<DCCustoms>();
            this.listDCProvince = new List<DCProvince>();
            this.listDCTrade = new List<DCTrade>();
            // base(Data) has already filled this.Data; decrypting and then decompressing mirrors
            // the sender's compress-then-encrypt order.
            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            DecodeData = CompressionUtil.Decompress(DecodeData);

            //牌种
            this.seg = DecodeData.TakeWhile(m => m != 0).ToArray();
            var temp1 = Encoding.UTF8.GetString(this.seg);
            this.dicDCBreed = JsonHelper.FromJsonTo<Dictionary<string, List<DCBreed>>>(temp1);
            // len is the offset where the next segment starts: this segment's length plus one for
            // its zero separator. For example, a 40-byte first segment puts the second segment at
            // offset 41.
            int len = this.seg.Length + 1;

            //国家
            this.seg = DecodeData.Skip(len).TakeWhile(m => m != 0).ToArray();
            var temp2 = Encoding.UTF8.GetString(this.seg);
            this.listDCCountry = JsonHelper.FromJsonTo<List<DCCountry>>(temp2);
            // The offset grows by each segment plus its separator. With segments of 40 and 120
            // bytes, the third segment starts at 40 + 1 + 120 + 1 = 162.
            len = len + this.seg.Length + 1;


            //清关区
            this.seg = DecodeData.Skip(len).TakeWhile(m => m != 0).ToArray();
            var temp3 = Encoding.UTF8.GetString(this.seg);
            this.listDCCustoms = JsonHelper.FromJsonTo<List<DCCustoms>>(temp3);
            // If the buffer ends early, Skip runs past the end and the next segment comes out as
            // an empty array.
            len = len + this.seg.Length + 1;


            //省份
            this.seg = DecodeData.Skip(len).TakeWhile(m => m != 0).ToArray();
            var temp4 = Encoding.UTF8.GetString(this.seg);
            this.listDCProvince = JsonHelper.FromJsonTo<List<DCProvince>>(temp4);
            len = len + this.seg.Length + 1;

            //贸易
            this.seg = DecodeData.Skip(len).TakeWhile(m => m != 0).ToArray();
            var temp5 = Encoding.UTF8.GetString(this.seg);
            this.listDCTrade = JsonHelper.FromJsonTo<List<DCTrade>>(temp5);
            len = len + this.seg.Length + 1;


            //加入品种大类
            this.seg = DecodeData.Skip(len).TakeWhile(m => m != 0).ToArray();
            var temp6 = Encoding.UTF8.GetString(this.seg);
            // The sender writes no zero after this last segment, so TakeWhile reads to the end of
            // the buffer.
            this.dicDCBreedClass = JsonHelper.FromJsonTo<Dictionary<string, List<DCBreed>>>(temp6);
        }
    }
}
