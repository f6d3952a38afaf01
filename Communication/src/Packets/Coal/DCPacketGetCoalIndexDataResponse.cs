/*
 * Carries a result code and an optional coal index record. The sending constructor writes the code
 * as one byte and, when a record is given, appends the record's UTF-8 JSON and a zero byte. It
 * then compresses the buffer and encrypts it with DESUtil for Init under CoalIndexData. The
 * receiving constructor decrypts, decompresses, takes the first byte as the code and reads the
 * bytes up to the next zero as JSON.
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
    /// 动力煤指数响应
    /// </summary>
    public class DCPacketGetCoalIndexDataResponse : DCPacketResponse
    {
        //加密密钥
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public DCLanguage Language = DCLanguage.CHS;

        private DCCoalIndexData _CoalIndexData;

        public DCCoalIndexData CoalIndexData
        {
            get { return _CoalIndexData; }
            set { _CoalIndexData = value; }
        }

        public DCPacketGetCoalIndexDataResponse(byte[] Data)
            : base(Data)
        {
            var jData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            jData = CompressionUtil.Decompress(jData);

            // The code occupies exactly one byte, so it survives the round trip intact only for
            // values from 0 to 255.
            this.ResultCode = (DCResultCode)jData[0];
            int displacement = 1;
            byte[] seg = jData.Skip(displacement).TakeWhile((value, index) => value != 0).ToArray();
            var str_json = Encoding.UTF8.GetString(seg);
            this.CoalIndexData = Pellato.Helper.JsonHelper.FromJsonTo<DCCoalIndexData>(str_json);
        }

        public DCPacketGetCoalIndexDataResponse(DCResultCode ResultCode, DCCoalIndexData coalIndexData)
        {
            this.ResultCode = ResultCode;
            this.CoalIndexData = coalIndexData;

            var data = new List<byte>();
            data.Add((byte)ResultCode);

            // With a null record the payload is just the code byte, and the parser then reads an
            // empty segment and passes an empty string to the deserializer.
            if (coalIndexData != null)
            {
                var str_json = Pellato.Helper.JsonHelper.ToJson(coalIndexData);
                data.AddRange(Encoding.UTF8.GetBytes(str_json));
                data.Add(0);
            }

            var zData = CompressionUtil.Compress(data.ToArray());
            var eData = DESUtil.Encrypt(zData, _EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.CoalIndexData, 1, 0, eData);
        }
    }
}
