/*
 * Carries one futures comment in a response packet. The constructor taking a result code and
 * comment serializes the comment into a flat byte layout, DES-encrypts it and hands it to Init
 * under the GetFuturesComment command. The byte[] constructor decrypts the base class's Data and
 * reads the same fields back in the same order. Both sides depend on the shared key and on the
 * fixed field order: result code byte, 8-byte Id, 4-byte State, then ColumnId and Content as
 * zero-terminated UTF-8.
 */
using System;
using System.Linq;
using System.Text;

using Communication.Protocol;
using Communication.Utils.Security;
using Communication.DataModels;
using Communication.Packets.Base;
using System.Collections.Generic;

namespace Communication.Packets.Futures
{
    public class DCPacketGetFuturesCommentResponse : DCPacketResponse
    {
        public Communication.DataModels.DCFuturesComment FutureComment;
        /// <summary>
        /// DES key used by both constructors; the peer must use the same bytes, or decryption
        /// yields unusable fields.
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketGetFuturesCommentResponse(byte[] Data) : base(Data)
        {
            FutureComment = new Communication.DataModels.DCFuturesComment();
            byte[] bufferTemp = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            ResultCode = (DCResultCode)bufferTemp[0];
            int currentIndex = 1;

            byte[] buffer = bufferTemp.Skip(currentIndex).Take(8).ToArray();
            FutureComment.Id = BitConverter.ToInt64(buffer, 0);
            currentIndex += 8;

            buffer = bufferTemp.Skip(currentIndex).Take(4).ToArray();
            FutureComment.State = BitConverter.ToInt32(buffer, 0);
            currentIndex += 4;

            // Reads up to the first zero byte. After the 8-byte Id and 4-byte State, this string
            // starts at index 13, so a ColumnId of "ab" fills 13-14, its terminator sits at 15,
            // and Content starts at 16.
            buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
            FutureComment.ColumnId = Encoding.UTF8.GetString(buffer);
            currentIndex += buffer.Length + 1;
	
		    buffer = bufferTemp.Skip(currentIndex).TakeWhile((value, index) => value != 0).ToArray();
            FutureComment.Content = Encoding.UTF8.GetString(buffer);
            currentIndex += buffer.Length + 1;
        }

        public DCPacketGetFuturesCommentResponse(DCResultCode ResultCode,Communication.DataModels.DCFuturesComment futureComment)
        {
            this.ResultCode = ResultCode;
            FutureComment = futureComment;
            
            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);

            buffer.AddRange(BitConverter.GetBytes(futureComment.Id));
            buffer.AddRange(BitConverter.GetBytes(futureComment.State));
            // Null strings are written as empty, so every field still ends with a zero byte and
            // the decoder's offsets stay aligned.
            buffer.AddRange(Encoding.UTF8.GetBytes(futureComment.ColumnId ?? ""));
            buffer.Add((byte)0);
            buffer.AddRange(Encoding.UTF8.GetBytes(futureComment.Content ?? ""));
            buffer.Add((byte)0);

            byte[] bufferEncryption = DESUtil.Encrypt(buffer.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetFuturesComment, 1, 0, bufferEncryption);
        }
    }
}
