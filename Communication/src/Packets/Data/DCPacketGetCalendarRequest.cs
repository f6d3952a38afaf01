/*
 * Builds and parses the encrypted body of a calendar request, which is a one-byte language code
 * followed by the start and end dates, each as UTF-8 text ended by a zero byte. The three-argument
 * constructor lays out those bytes, encrypts them with DESUtil under the fixed key and passes them
 * to Init. The byte-array constructor hands the raw packet to the base constructor, then decrypts
 * this.Data and reads the same fields back in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;

using Communication.Utils;

namespace Communication.Packets.Data
{
    public class DCPacketGetCalendarRequest : DCPacketRequest
    {
        private string _StartDate;
        public string StartDate { get { return _StartDate; } set { _StartDate = value; } }
        private string _EndDate;
        public string EndDate { get { return _EndDate; } set { _EndDate = value; } }
        /// <summary>
        /// Both constructors use this key, so the sending side and the parsing side must hold
        /// identical bytes.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketGetCalendarRequest(byte[] Data)
            : base(Data)
        {
            byte[] requestBytes = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);
            this.Language = (DCLanguage)requestBytes[0];
            int index = 1;
            // TakeWhile stops at the first zero byte, so the date text is everything up to its
            // terminator; an empty date yields an empty array and an empty string.
            byte[] temp = requestBytes.Skip(index).TakeWhile((value, i) => (value != 0x00)).ToArray();
            StartDate = Encoding.UTF8.GetString(temp);
            // Step past the text and its terminator; for example, "2020-01-01" is 10 bytes, so
            // index moves from 1 to 12, where EndDate begins.
            index = index + temp.Length + 1;
            temp = requestBytes.Skip(index).TakeWhile((value, i) => (value != 0x00)).ToArray();
            EndDate = Encoding.UTF8.GetString(temp);
        }

        public DCPacketGetCalendarRequest(DCLanguage Language, string startDate, string endDate)
        {
            this.StartDate = startDate;
            this.EndDate = endDate;
            List<byte> requestBytes = new List<byte>();
            requestBytes.Add((byte)Language);
            requestBytes.AddRange(System.Text.Encoding.UTF8.GetBytes(startDate));
            requestBytes.Add(0x00);
            requestBytes.AddRange(Encoding.UTF8.GetBytes(endDate));
            // This terminator mirrors the one after StartDate, so both dates are delimited the
            // same way when parsed.
            requestBytes.Add(0);

            byte[] requestEncryptBytes = DESUtil.Encrypt(requestBytes.ToArray(), this._EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCalendar, 0x0001, 0x0000, requestEncryptBytes.ToArray());
        }
    }
}
