/*
 * Carries one DCSteelIndexData in a SteelIndexData reply, using the same scheme as the other JSON
 * replies: a result-code byte, UTF-8 JSON and a zero terminator, compressed and then
 * DES-encrypted. The byte-array constructor parses such a payload by reversing these steps. The
 * other constructor builds one and hands it to Init under the SteelIndexData command.
 */
using Communication.DataModels;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using Pellato.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Steel
{
    public class DCPacketGetSteelIndexDataResponse : Base.DCPacketResponse
    {
        public DCSteelIndexData SteelIndexData { get; set; }

        /// <summary>
        /// 解密Key
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        public DCLanguage Language = DCLanguage.CHS;


        public DCPacketGetSteelIndexDataResponse(byte[] Data)
            : base(Data)
        {
            byte[] result = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            result = CompressionUtil.Decompress(result);

            // Byte 0 of the decompressed data is always the result code, even when no data object
            // was sent.
            ResultCode = (DCResultCode)result[0];

            int tempIndex = 1;

            byte[] industryIDBytes = result.Skip(tempIndex)
                                   .TakeWhile((value, index) => value != 0)
                                   .ToArray();

            string industryIDStr = System.Text.Encoding.UTF8.GetString(industryIDBytes);

            SteelIndexData = JsonHelper.FromJsonTo<DCSteelIndexData>(industryIDStr);
        }

        public DCPacketGetSteelIndexDataResponse(DCResultCode ResultCode, DCSteelIndexData steelIndexData)
        {
            this.ResultCode = ResultCode;

            this.SteelIndexData = steelIndexData;

            List<byte> result = new List<byte>();

            result.Add((byte)ResultCode);

            if (steelIndexData != null)
            {
                string steelIndexStr = JsonHelper.ToJson(steelIndexData);

                result.AddRange(Encoding.UTF8.GetBytes(steelIndexStr));

                result.Add(0);
            }

            //压缩
            byte[] zipResult = CompressionUtil.Compress(result.ToArray());

            // Encryption comes after compression, which is why parsing decrypts before it
            // decompresses.
            byte[] Data = DESUtil.Encrypt(zipResult, _EncryptKey);

            Init(Base.DCPacket.GetIdentifer(), DCProtocolCommand.SteelIndexData, 0x01, 0x00, Data);
        }
    }
}
