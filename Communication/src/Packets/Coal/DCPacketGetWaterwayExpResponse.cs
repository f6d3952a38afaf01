/*
 * Returns waterway freight records together with a result code, using the same layout as the
 * railway response. That layout is one code byte, then, when the list is not null, its UTF-8 JSON
 * and a zero byte. The sending constructor compresses that buffer and encrypts it with DESUtil for
 * Init under GetWaterway. The receiving constructor decrypts, decompresses, takes the first byte
 * as the code and deserializes the bytes up to the next zero.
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
    /// 海运运费数据响应
    /// </summary>
    public class DCPacketGetWaterwayExpResponse : DCPacketResponse
    {
        //加密密钥
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public DCLanguage Language = DCLanguage.CHS;

        private List<DCWaterwayExp> _WaterwayExp;

        public List<DCWaterwayExp> WaterwayExp
        {
            get { return _WaterwayExp; }
            set { _WaterwayExp = value; }
        }

        public DCPacketGetWaterwayExpResponse(byte[] Data)
            : base(Data)
        {
            byte[] jData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            jData = CompressionUtil.Decompress(jData);

            this.ResultCode = (DCResultCode)jData[0];
            int displacement = 1;
            byte[] seg = jData.Skip(displacement).TakeWhile((value, index) => value != 0).ToArray();
            var str_json = Encoding.UTF8.GetString(seg);
            this.WaterwayExp = Pellato.Helper.JsonHelper.FromJsonTo<List<DCWaterwayExp>>(str_json);
            displacement += seg.Length + 1;
        }

        public DCPacketGetWaterwayExpResponse(DCResultCode ResultCode, List<DCWaterwayExp> waterwayExp)
        {
            var data = new List<byte>();
            // The result code is cast to a single byte, so only values from 0 to 255 survive the
            // round trip.
            data.Add((byte)ResultCode);

            // A null list writes neither JSON nor a terminator, and the parser then gets an empty
            // string.
            if (waterwayExp != null)
            {
                var str_json = Pellato.Helper.JsonHelper.ToJson(waterwayExp);
                data.AddRange(Encoding.UTF8.GetBytes(str_json));
                data.Add(0);
            }

            var zData = CompressionUtil.Compress(data.ToArray());
            var eData = DESUtil.Encrypt(zData, _EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetWaterway, 1, 0, eData);
        }
    }
}
