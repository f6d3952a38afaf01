/*
 * Turns a GetSpecial reply carrying one DCSpecial object into wire bytes and back. After
 * decompression the layout is one result-code byte, then the object as UTF-8 JSON, then a zero
 * byte. Outgoing data is compressed and then DES-encrypted, so incoming data has to be decrypted
 * first and decompressed second.
 */
using Communication.DataModels;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using Pellato.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Special
{
    public class DCPacketGetSpecialResponse : Base.DCPacketResponse
    {
        public DCSpecial Special { get; set; }

        /// <summary>
        /// 解密Key
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketGetSpecialResponse(byte[] Data)
            : base(Data)
        {
            // this.Data refers to the inherited member, not to the constructor parameter of the
            // same name.
            byte[] result = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            result = CompressionUtil.Decompress(result);

            ResultCode = (DCResultCode)result[0];

            int tempIndex = 1;

            // The zero that the building constructor appends marks where the JSON ends.
            byte[] industryIDBytes = result.Skip(tempIndex)
                                   .TakeWhile((value, index) => value != 0)
                                   .ToArray();

            string industryIDStr = System.Text.Encoding.UTF8.GetString(industryIDBytes);

            this.Special = JsonHelper.FromJsonTo<DCSpecial>(industryIDStr);
        }

        public DCPacketGetSpecialResponse(DCResultCode ResultCode, DCSpecial special)
        {
            this.ResultCode = ResultCode;

            this.Special = special;

            List<byte> result = new List<byte>();

            result.Add((byte)ResultCode);

            // When special is null, only the result code is written, so the reader finds no JSON
            // bytes after it.
            if (special != null)
            {
                string specialStr = JsonHelper.ToJson(special);

                result.AddRange(Encoding.UTF8.GetBytes(specialStr));

                result.Add(0);
            }


            //压缩
            byte[] zipResult = CompressionUtil.Compress(result.ToArray());

            byte[] Data = DESUtil.Encrypt(zipResult, _EncryptKey);

            Init(Base.DCPacket.GetIdentifer(), DCProtocolCommand.GetSpecial, 0x01, 0x00, Data);
        }

    }

}
