/*
 * Transfers two JSON-encoded lists, index info and index content, in one response packet. The
 * building constructor writes a result code byte, then the info list as UTF-8 JSON followed by a
 * zero byte. It then writes the content list with its own zero byte only when that list is
 * non-empty, and compresses the buffer before DES-encrypting it. The byte[] constructor reverses
 * this by decrypting, then decompressing, then reading each zero-terminated JSON string. Empty or
 * missing sections leave the lists as the empty lists created at the start.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Utils.Security;
using Communication.Utils;
using Pellato.Helper;

namespace Communication.Packets.Futures
{
    public class DCPacketGetFuturesIndexResponse : DCPacketResponse
    {
        List<DCIndexInfo> _DCIndexInfoList;
        public List<DCIndexInfo> DCIndexInfoList
        {
            get { return _DCIndexInfoList; }
            set { _DCIndexInfoList = value; }
        }
        List<DCIndexContent> _DcIndexContentList;
        public List<DCIndexContent> DCIndexContentList
        {
            get { return _DcIndexContentList; }
            set { _DcIndexContentList = value; }
        }

        private byte[] _EncryptKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        public DCLanguage Language = DCLanguage.CHS;
        public DCPacketGetFuturesIndexResponse(byte[] Data)
            : base(Data)
        {
            
            DCIndexInfoList = new List<DCIndexInfo>();
            DCIndexContentList = new List<DCIndexContent>();
            byte[] bufferTemp = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Decryption must run before decompression because the sender compressed first and
            // then encrypted the compressed bytes.
            bufferTemp = CompressionUtil.Decompress(bufferTemp);
            ResultCode = (DCResultCode)bufferTemp[0];
            int currentIndex = 1;
            
            byte[] buffer;

            // A one-byte payload holds only the result code. Otherwise the first string is read
            // even if it is empty, since an empty info list was written as just a zero byte.
            if (bufferTemp.Length > 1)
            {
                buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
                string str = Encoding.UTF8.GetString(buffer);
                currentIndex += buffer.Length + 1;
                if (!string.IsNullOrEmpty(str))
                {
                    DCIndexInfoList = JsonHelper.FromJsonTo<List<DCIndexInfo>>(str);
                }
            }
            
            // The content section may be absent. For example, a result code plus an empty info
            // list gives length 2 and currentIndex 2, so this block is skipped and
            // DCIndexContentList stays empty.
            if (bufferTemp.Length > currentIndex)
            {
                buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
                string str = Encoding.UTF8.GetString(buffer);
                currentIndex += buffer.Length + 1;
                if (!string.IsNullOrEmpty(str))
                {
                    DCIndexContentList = JsonHelper.FromJsonTo<List<DCIndexContent>>(str);
                }
            }
        }

        public DCPacketGetFuturesIndexResponse(DCResultCode ResultCode, List<DCIndexInfo> indexInfoList, List<DCIndexContent> indexContentList)
        {
            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);

            if (indexInfoList != null && indexInfoList.Count > 0)
            {
                string str = JsonHelper.ToJson(indexInfoList);
                buffer.AddRange(Encoding.UTF8.GetBytes(str));
            }
            // This terminator is written even for a null or empty info list, so the content list,
            // if present, starts right after it.
            buffer.Add((byte)0);

            if (indexContentList != null && indexContentList.Count > 0)
            {
                string str = JsonHelper.ToJson(indexContentList);
                buffer.AddRange(Encoding.UTF8.GetBytes(str));
                buffer.Add((byte)0);
            }
            byte[] bufferCompress = CompressionUtil.Compress(buffer.ToArray());
            byte[] bufferEncryption = DESUtil.Encrypt(bufferCompress, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetFuturesIndex, 1, 0, bufferEncryption);
            
        }
    }
}
