/*
 * Sends a single DCFutures object as zero-terminated UTF-8 JSON after a result code byte,
 * compressed and then DES-encrypted under the GetFuturesModel command. The byte[] constructor
 * decrypts, decompresses and deserializes that JSON into Futures.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Utils.Security;
using Pellato.Helper;
using Communication.Utils;

namespace Communication.Packets.Futures
{
    public class DCPacketGetFuturesModelResponse : DCPacketResponse
    {
        DCFutures futures;

        public DCFutures Futures
        {
            get { return futures; }
            set { futures = value; }
        }

        /// <summary>
        /// Same DES key as the decoding side; both constructors must agree on it.
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        public DCLanguage Language = DCLanguage.CHS;
        public DCPacketGetFuturesModelResponse(byte[] Data)
            : base(Data)
        {
            byte[] bufferTemp = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            bufferTemp = CompressionUtil.Decompress(bufferTemp);
            ResultCode = (DCResultCode)bufferTemp[0];
            int currentIndex = 1;
           
            // Reads the JSON from index 1 up to the first zero byte or the end of the buffer, so a
            // missing terminator still yields the whole string.
            byte[] buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
            string str = Encoding.UTF8.GetString(buffer);
            this.Futures = JsonHelper.FromJsonTo<DCFutures>(str);
        }

        public DCPacketGetFuturesModelResponse(DCResultCode ResultCode, DCFutures futures)
        {
            this.ResultCode = ResultCode;
            this.Futures = futures;
            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);

            // With null futures the payload is only the result code byte; no JSON or terminator
            // follows.
            if (futures != null)
            {
                string str = JsonHelper.ToJson(futures);
                buffer.AddRange(Encoding.UTF8.GetBytes(str));
                buffer.Add((byte)0);
            }
            byte[] bufferCompress = CompressionUtil.Compress(buffer.ToArray());
            byte[] bufferEncryption = DESUtil.Encrypt(bufferCompress, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetFuturesModel, 1, 0, bufferEncryption);
        }
    }
}
