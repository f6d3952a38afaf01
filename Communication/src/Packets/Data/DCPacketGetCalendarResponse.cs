/*
 * Encodes and decodes a calendar response, which is a result-code byte, a four-byte date count,
 * then that many zero-terminated UTF-8 date strings. Building compresses the bytes with
 * CompressionUtil and then encrypts them with DESUtil. Parsing undoes the steps in reverse,
 * decrypting before decompressing, so both sides must keep that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;

using Communication.Utils;

namespace Communication.Packets.Data
{
    public class DCPacketGetCalendarResponse : DCPacketResponse
    {
        private string[] _Date;
        public string[] Date { get { return _Date; } set { _Date = value; } }

        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        public DCPacketGetCalendarResponse(byte[] Data)
            : base(Data)
        {
            List<string> tempDate = new List<string>();
            int index = 0;
            byte[] temp;
            byte[] sourceBytes=DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
            sourceBytes = CompressionUtil.Decompress(sourceBytes);
            this.ResultCode = (DCResultCode)sourceBytes[0];
            // Bytes 1 to 4 hold the count in BitConverter's machine byte order, matching GetBytes
            // on the building side; strings start at offset 5.
            int dateCount =BitConverter.ToInt32(sourceBytes,1);
            index = 5;
            for (int i = 0; i < dateCount; i++)
            {
                temp = sourceBytes.Skip(index).TakeWhile((value, j) => (value != 0x00)).ToArray(); 
                tempDate.Add(Encoding.UTF8.GetString(temp));
                // Advance past each string and its terminator; for example, dates "a" and "bc"
                // start at 5 and 7, leaving index at 10.
                index = index + temp.Length + 1;
            }
            this.Date = tempDate.ToArray();
        }

        public DCPacketGetCalendarResponse(DCResultCode ResultCode,string[] date)
        {
            this.ResultCode = ResultCode;
            this.Date = date;
            List<byte> responseBytes = new List<byte>();
            responseBytes.Add((byte)ResultCode);
            // A null array writes a count of zero and no strings, so the parser produces an empty
            // Date array rather than null.
            responseBytes.AddRange(BitConverter.GetBytes(date == null ? 0 : date.Length));
            if (date!= null&&date.Length > 0)
            {
                for (int i = 0; i < date.Length; i++)
                {
                    responseBytes.AddRange(Encoding.UTF8.GetBytes(date[i]));
                    responseBytes.Add(0);
                }
            }
            // Compression must come before encryption here, because the parsing constructor
            // decrypts first and then decompresses.
            byte[] sourceData = CompressionUtil.Compress(responseBytes.ToArray());
            byte[] destData = DESUtil.Encrypt(sourceData, this._EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCalendar, 0x0001, 0x0000, destData.ToArray());
        }
    }
}
