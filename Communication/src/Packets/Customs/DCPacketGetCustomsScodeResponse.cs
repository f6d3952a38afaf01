/*
 * Carries the DCBreed dictionary that answers GetCustomsScode as one UTF-8 JSON segment,
 * compressed and then encrypted with DESUtil. The dictionary constructor serializes, compresses,
 * encrypts and calls Init. The byte-array constructor decrypts, decompresses and deserializes the
 * bytes up to the first zero byte. The layout matches the first segment of
 * DCPacketGetCustomsDicResponse, except that the sender adds no trailing zero.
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
    /// 海关牌种类型返回(DC-TCP-09 接口文档)
    /// </summary>
    public class DCPacketGetCustomsScodeResponse : DCPacketResponse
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
        /// 查询返回初始化
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketGetCustomsScodeResponse(byte[] Data) : base(Data)
        {
            // This empty dictionary is a placeholder; it is replaced by the JsonHelper result
            // below.
            this.dicDCBreed = new Dictionary<string, List<DCBreed>>();

            // Decryption comes first because the sending constructor encrypted after compressing.
            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            DecodeData = CompressionUtil.Decompress(DecodeData);

            // The sender writes no terminator, so TakeWhile normally takes the whole buffer; it
            // stops early only at a zero byte, which UTF-8 produces only for the U+0000 character.
            this.seg = DecodeData.TakeWhile(m => m != 0).ToArray();
            var temp1 = Encoding.UTF8.GetString(this.seg);
            this.dicDCBreed = JsonHelper.FromJsonTo<Dictionary<string, List<DCBreed>>>(temp1);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dicDCBreed"></param>
        public DCPacketGetCustomsScodeResponse(Dictionary<string, List<DCBreed>> dicDCBreed)
        {
            List<byte> dataList = new List<byte>();
            // No zero byte is appended here; the parsing side reads to the end of the buffer.
            dataList.AddRange(Encoding.UTF8.GetBytes(dicDCBreed.ToJson()));

            byte[] zipedData = CompressionUtil.Compress(dataList.ToArray());
            byte[] resultData = DESUtil.Encrypt(zipedData, _EncryptKey);

            // The command value GetCustomsScode is shared with DCPacketGetCustomsScodeRequest,
            // whose payload is a single uncompressed language byte.
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCustomsScode, 1, 0, resultData);
        }
    }
}
