/*
 * Builds and reads the GetSpecial request payload. The sending constructor writes one language
 * byte, then the id, start date and end date as UTF-8 strings, each closed by a zero byte. It runs
 * those bytes through DESUtil.Encrypt with _EncryptKey and passes the result to Init under
 * DCProtocolCommand.GetSpecial. The receiving constructor lets the base class take the raw packet,
 * decrypts its Data with the same key and splits the fields back out at the zero bytes, so both
 * sides must keep the same field order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;

namespace Communication.Packets.Special
{
    public class DCPacketGetSpecialRequest : DCPacketRequest
    {
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        public DCLanguage Language = DCLanguage.CHS;
        public string StartDate;
        public string EndDate;
        private string _Id;
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        public DCPacketGetSpecialRequest(byte[] Data)
            : base(Data)
        {
            byte[] src = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Language = (DCLanguage)src[0];
            int index = 1;
            // TakeWhile stops before the first zero byte. For example, bytes "AB" followed by 0
            // yield "AB", and index moves from 1 to 4, past the terminator. If no zero byte is
            // left, the rest of the buffer is taken.
            byte[] temp = src.Skip(index).TakeWhile((value, a) => value != 0).ToArray();
            this.Id = Encoding.UTF8.GetString(temp);
            index += temp.Length + 1;
            temp = src.Skip(index).TakeWhile((value, a) => value != 0).ToArray();
            StartDate = Encoding.UTF8.GetString(temp);
            index += temp.Length + 1;
            temp = src.Skip(index).TakeWhile((value, a) => value != 0).ToArray();
            EndDate = Encoding.UTF8.GetString(temp);
            index += temp.Length + 1;
        }

        public DCPacketGetSpecialRequest(DCLanguage Language,
            DCUserType usertype, UInt64 userId,
            string id, string startDate, string endDate)
        {
            UserID = userId;
            UserType = usertype;
            List<byte> bufferList = new List<byte>();
            bufferList.Add((byte)Language);
            bufferList.AddRange(Encoding.UTF8.GetBytes(id));
            bufferList.Add(0);
            bufferList.AddRange(Encoding.UTF8.GetBytes(startDate));
            bufferList.Add(0);
            bufferList.AddRange(Encoding.UTF8.GetBytes(endDate));
            bufferList.Add(0);
            byte[] data = DESUtil.Encrypt(bufferList.ToArray(), _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetSpecial, 1, 0, data.ToArray());
        }
     
    }
}
