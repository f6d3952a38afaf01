/*
 * Carries the reply to a customs search under the SearchCustoms command. The payload is a
 * result-code byte followed by a List<DCCustomsData> serialized as UTF-8 JSON, compressed and then
 * encrypted with DESUtil. The sending constructor stores both values on the instance before
 * building the payload. The byte-array constructor decrypts, decompresses and reads the result
 * code from byte 0. It deserializes the list only when more bytes follow.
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
    /// 返回获取海关牌种信息(DC-TCP-10 接口文档)
    /// </summary>
    public class DCPacketGetCustomsSearchResponse : DCPacketRequest
    {
        /// <summary>
        /// 签名key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        public List<DCCustomsData> dcCustomsDataList;

        /// <summary>
        /// 查询返回初始化
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketGetCustomsSearchResponse(byte[] Data) : base(Data)
        {
            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            DecodeData = CompressionUtil.Decompress(DecodeData);

            // The result code sits inside the compressed, encrypted payload, so it can be read
            // only after both steps are undone.
            this.ResultCode = (DCResultCode)DecodeData[0];

            // A one-byte payload carries only the result code, and dcCustomsDataList then keeps
            // its default of null.
            if (DecodeData.Length > 1)
            {
                // Everything after byte 0 is treated as JSON; no terminator is searched for,
                // matching the sender, which appends none.
                var temp2 = Encoding.UTF8.GetString(DecodeData.Skip(1).ToArray());
                this.dcCustomsDataList = JsonHelper.FromJsonTo<List<DCCustomsData>>(temp2);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ResultCode"></param>
        /// <param name="dcCustomsDataList"></param>
        public DCPacketGetCustomsSearchResponse(DCResultCode ResultCode, List<DCCustomsData> dcCustomsDataList)
        {
            this.ResultCode = ResultCode;
            this.dcCustomsDataList = dcCustomsDataList;

            List<byte> dataList = new List<byte>();
            dataList.Add((byte)ResultCode);

            var result = dcCustomsDataList.ToJson();

            dataList.AddRange(Encoding.UTF8.GetBytes(result));

            // The result code and the JSON are compressed and encrypted together as one buffer.
            byte[] zipedData = CompressionUtil.Compress(dataList.ToArray());
            byte[] resultData = DESUtil.Encrypt(zipedData, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.SearchCustoms, 1, 0, resultData);
        }
    }
}
