/*
 * Carries a customs search for the SearchCustoms command. The payload is one language byte
 * followed by a DCCustomsParameter serialized as UTF-8 JSON and ended by a zero byte. It is
 * encrypted with DESUtil but not compressed. The sending constructor also sets UserType and UserID
 * on the base packet. The byte-array constructor decrypts, reads the language from byte 0, and
 * deserializes the JSON from byte 1 up to the first zero.
 */
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using Pellato.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Customs
{
    /// <summary>
    /// 查询获取海关牌种信息(DC-TCP-10 接口文档)
    /// </summary>
    public class DCPacketGetCustomsSearchRequest : DCPacketRequest
    {
        /// <summary>
        /// 签名key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        public DCCustomsParameter dcCustomsParameter { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="Data">源数据</param>
        public DCPacketGetCustomsSearchRequest(byte[] Data) : base(Data)
        {
            // The JSON segment starts right after the single language byte at offset 0.
            int index = 1;

            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            this.Language = (DCLanguage)DecodeData[0];

            // TakeWhile stops at the zero terminator the sending constructor appends, so any bytes
            // after it are ignored.
            byte[] temp2 = DecodeData.Skip(index).TakeWhile((value, i) => value != 0).ToArray();

            var json = Encoding.UTF8.GetString(temp2);

            this.dcCustomsParameter = JsonHelper.FromJsonTo<DCCustomsParameter>(json);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="dcCustomsParameter"></param>
        public DCPacketGetCustomsSearchRequest(DCLanguage Language, DCUserType userType, ulong userId, DCCustomsParameter dcCustomsParameter)
        {
            List<byte> dataList = new List<byte>();

            //用户类型
            this.UserType = userType;
            // UserType and UserID are stored on the base packet rather than in this payload;
            // dataList holds only the language and the JSON.
            this.UserID = userId;

            //语言
            dataList.Add((byte)Language);

            dataList.AddRange(Encoding.UTF8.GetBytes(dcCustomsParameter.ToJson()));
            // This terminator is where the parsing constructor's TakeWhile stops.
            dataList.Add(0);

            // The request is encrypted without compression, whereas
            // DCPacketGetCustomsSearchResponse compresses before encrypting.
            byte[] resultData = DESUtil.Encrypt(dataList.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.SearchCustoms, 1, 0, resultData);
        }
    }
}
