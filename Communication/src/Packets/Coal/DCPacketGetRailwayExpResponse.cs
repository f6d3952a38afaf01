/*
 * Returns railway freight records together with a result code. The sending constructor writes the
 * code as one byte and, when the list is not null, appends the list as UTF-8 JSON followed by a
 * zero byte. It then compresses the result and encrypts it with DESUtil for Init under the
 * GetRailway command, the same command the request uses. The receiving constructor decrypts,
 * decompresses, reads the code from the first byte and deserializes the bytes up to the next zero.
 */
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Coal
{
    /// <summary>
    /// 铁路运费数据响应
    /// </summary>
    public class DCPacketGetRailwayExpResponse : DCPacketResponse
    {
        //加密密钥
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public DCLanguage Language = DCLanguage.CHS;

        private List<DCRailwayExp> _RailwayExp;

        public List<DCRailwayExp> RailwayExp
        {
            get { return _RailwayExp; }
            set { _RailwayExp = value; }
        }

        public DCPacketGetRailwayExpResponse(byte[] Data)
            : base(Data)
        {
            byte[] jData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            jData = CompressionUtil.Decompress(jData);

            this.ResultCode = (DCResultCode)jData[0];
            int displacement = 1;
            // Reading stops at the first zero byte or at the end of the buffer, so a payload
            // holding only the code gives an empty JSON string.
            byte[] seg = jData.Skip(displacement).TakeWhile((value, index) => value != 0).ToArray();
            var str_json = Encoding.UTF8.GetString(seg);
            this.RailwayExp = Pellato.Helper.JsonHelper.FromJsonTo<List<DCRailwayExp>>(str_json);
            displacement += seg.Length + 1;
        }

        public DCPacketGetRailwayExpResponse(DCResultCode ResultCode, List<DCRailwayExp> railwayExp)
        {
            var data = new List<byte>();
            data.Add((byte)ResultCode);

            if (railwayExp != null)
            {
                var str_json = Pellato.Helper.JsonHelper.ToJson(railwayExp);
                data.AddRange(Encoding.UTF8.GetBytes(str_json));
                data.Add(0);
            }

            var zData = CompressionUtil.Compress(data.ToArray());
            var eData = DESUtil.Encrypt(zData, _EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetRailway, 1, 0, eData);
        }
    }
}
