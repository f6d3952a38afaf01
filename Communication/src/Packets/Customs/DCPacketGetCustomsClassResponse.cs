/*
 * Builds and parses the customs class response, whose payload is one UTF-8 JSON object mapping a
 * class key to a list of breeds, then compressed and DES-encrypted. The dictionary constructor
 * serializes and packs it under GetCustomsClass. The byte-array constructor decrypts, decompresses
 * and deserializes it back.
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
    /// 类别数据包
    /// </summary>
    public class DCPacketGetCustomsClassResponse : DCPacketResponse
    {
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;

        private Dictionary<string, List<DCBreed>> _breedClasses;
        public Dictionary<string, List<DCBreed>> dicDCBreedClass { get { return _breedClasses; } set { _breedClasses = value;} }
        
        private byte[] seg = new byte[] { };
        /// <summary>
        /// 海关查询
        /// </summary>
        /// <param name="dicDCBreedClass">品种类别字典</param>
        public DCPacketGetCustomsClassResponse(Dictionary<string, List<DCBreed>> dicDCBreedClass)
        {
            List<byte> list = new List<byte>();
            
            // There is only one segment, so no zero terminator is written after it.
            list.AddRange(Encoding.UTF8.GetBytes(JsonHelper.ToJson(dicDCBreedClass)));

            byte[] compressed = CompressionUtil.Compress(list.ToArray());

            byte[] encrypted = DESUtil.Encrypt(compressed, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCustomsClass, 1, 0, encrypted);
        }

        /// <summary>
        /// 获取海关数据应答的构造函数
        /// </summary>
        /// <param name="Data">待构造DCPacket的二进制数据</param>
        public DCPacketGetCustomsClassResponse(byte[] Data)
            : base(Data)
        {
            // Placeholder that keeps the property from being null until deserialization replaces
            // it.
            dicDCBreedClass = new Dictionary<string, List<DCBreed>>();

            byte[] decrypted = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // 解压缩
            decrypted = CompressionUtil.Decompress(decrypted);            

            // Stops at the first zero byte, if any; since the builder writes no terminator, this
            // normally takes the whole decompressed buffer.
            seg = decrypted.TakeWhile(m => m != 0).ToArray();
            string str = Encoding.UTF8.GetString(seg);
            dicDCBreedClass = JsonHelper.FromJsonTo<Dictionary<string, List<DCBreed>>>(str);
        }
    }
}
