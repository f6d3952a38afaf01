/*
 * Turns a GetIndustry reply into wire bytes and back. The building constructor writes a
 * result-code byte, then the industry list as UTF-8 JSON ending in a zero byte, then compresses
 * that and DES-encrypts it before passing it to Init. The parsing constructor decrypts, then
 * decompresses, then reads the code and the JSON back out of that same layout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.DataModels;
using Pellato.Helper;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;

namespace Communication.Packets.ListedCompany
{
    public class DCPacketGetIndustryResponse : Base.DCPacketResponse
    {
        public List<DCIndustry> Industry { get; set; }

        /// <summary>
        /// 解密Key
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketGetIndustryResponse(byte[] Data)
            : base(Data)
        {
            byte[] result = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            result = CompressionUtil.Decompress(result);

            ResultCode = (DCResultCode)result[0];

            int tempIndex = 1;

            // Reads from byte 1 up to the zero terminator, or to the end of the data if there is
            // none.
            byte[] industryIDBytes = result.Skip(tempIndex)
                                   .TakeWhile((value, index) => value != 0)
                                   .ToArray();

            string industryIDStr = System.Text.Encoding.UTF8.GetString(industryIDBytes);

            Industry = JsonHelper.FromJsonTo<List<DCIndustry>>(industryIDStr);
        }

        public DCPacketGetIndustryResponse(DCResultCode ResultCode, List<DCIndustry> industry)
        {
            this.ResultCode = ResultCode;

            this.Industry = industry;

            List<byte> result = new List<byte>();

            result.Add((byte)ResultCode);

            // A null list sends only the result-code byte.
            if (industry != null)
            {
                string industryStr = JsonHelper.ToJson(industry);

                result.AddRange(Encoding.UTF8.GetBytes(industryStr));

                result.Add(0);
            }

            //压缩
            byte[] zipResult = CompressionUtil.Compress(result.ToArray());

            byte[] Data = DESUtil.Encrypt(zipResult, _EncryptKey);

            Init(Base.DCPacket.GetIdentifer(), DCProtocolCommand.GetIndustry, 0x01, 0x00, Data);
        }

    }
}
