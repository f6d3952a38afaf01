/*
 * Carries a list of channels together with their parent id in one response packet. The building
 * constructor writes a result code, a 4-byte channel count and the zero-terminated ParentId. For
 * each channel it then writes a 4-byte Priority followed by zero-terminated Description, Id and
 * Name, and it compresses the buffer before DES-encrypting it under the GetChannel command. The
 * byte[] constructor decrypts, decompresses and reads the fields back in exactly that order, so
 * any change to one side must be mirrored in the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Utils.Security;
using Communication.Utils;

namespace Communication.Packets.Info
{
    public class DCPacketGetChannelResponse : DCPacketResponse
    {
        public List<DCChannel> DCChannelList;
        public string ParentId { get; set; }

        private byte[] _EncryptKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        public DCLanguage Language = DCLanguage.CHS;
        public DCPacketGetChannelResponse(byte[] Data)
            : base(Data)
        {
            DCChannelList = new List<DCChannel>();
            byte[] bufferTemp = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // The sender encrypted the compressed bytes, so decompression can only run on the
            // decrypted output.
            bufferTemp = CompressionUtil.Decompress(bufferTemp);
            ResultCode = (DCResultCode)bufferTemp[0];
            int currentIndex = 1;

            byte[] buffer = bufferTemp.Skip(currentIndex).Take(4).ToArray();
            int count = BitConverter.ToInt32(buffer, 0);
            currentIndex += 4;
            // ParentId sits between the count and the first channel. With ParentId "p" it occupies
            // index 5, its terminator index 6, and the first Priority starts at 7.
            buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
            ParentId = Encoding.UTF8.GetString(buffer);
            currentIndex += buffer.Length + 1;
            for (int i = 0; i < count; i++)
            {
                DCChannel itemModel = new DCChannel();
                
                buffer = bufferTemp.Skip(currentIndex).Take(4).ToArray();
                itemModel.Priority = BitConverter.ToInt32(buffer, 0);
                currentIndex += 4;
                // Description, Id and Name are read in the same order they are written. Swapping
                // the order on either side would assign text to the wrong property without raising
                // any error.
                buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
                itemModel.Description = Encoding.UTF8.GetString(buffer);
                currentIndex += buffer.Length + 1;
                buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
                itemModel.Id = Encoding.UTF8.GetString(buffer);
                currentIndex += buffer.Length + 1;
                buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
                itemModel.Name = Encoding.UTF8.GetString(buffer);
                currentIndex += buffer.Length + 1;
                DCChannelList.Add(itemModel);
            }
        }

        public DCPacketGetChannelResponse(DCResultCode ResultCode, List<DCChannel> DCChannelList, string ParentId)
        {
            this.ResultCode = ResultCode;
            this.DCChannelList = DCChannelList;
            this.ParentId = ParentId;
            // A null channel list is sent as count zero while ParentId is still written, so the
            // decoder reads the parent id and an empty list.
            int totalParentCount = DCChannelList == null ? 0 : DCChannelList.Count;

            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);

            buffer.AddRange(BitConverter.GetBytes(totalParentCount));
            buffer.AddRange(Encoding.UTF8.GetBytes(ParentId ?? ""));
            buffer.Add((byte)0);
            if (totalParentCount > 0)
            {
                foreach (DCChannel c in DCChannelList)
                {
                    buffer.AddRange(BitConverter.GetBytes(c.Priority));
                    buffer.AddRange(Encoding.UTF8.GetBytes(c.Description ?? ""));
                    buffer.Add((byte)0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(c.Id ?? ""));
                    buffer.Add((byte)0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(c.Name ?? ""));
                    buffer.Add((byte)0);
                }
            }
            byte[] bufferCompress = CompressionUtil.Compress(buffer.ToArray());
            byte[] bufferEncryption = DESUtil.Encrypt(bufferCompress, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetChannel, 1, 0, bufferEncryption);
            
        }
    }
}
