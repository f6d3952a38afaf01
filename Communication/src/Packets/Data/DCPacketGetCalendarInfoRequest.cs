/*
 * Builds and parses the request for one page of calendar entries. The building constructor lays
 * out a language byte, page and size as 32-bit integers, then the start and end strings, each
 * ending in a zero byte, and passes the result through DESUtil.Encrypt. The parsing constructor
 * runs the inherited Data through DESUtil.Decrypt with the same key and reads the same layout back
 * into the properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Utils.Security;
using Communication.Protocol;

namespace Communication.Packets.Data
{
    public class DCPacketGetCalendarInfoRequest : DCPacketRequest
    {
        /// <summary>
        /// 加密Key
        /// </summary>
        private byte[] _EncryptKey = new byte[]{ 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public DCLanguage Language = DCLanguage.CHS;
        #region 构造方法
        public DCPacketGetCalendarInfoRequest(byte[] Data)
            : base(Data)
        {
            // The fixed header is byte 0 for the language, bytes 1 to 4 for the page and bytes 5
            // to 8 for the size, in BitConverter's machine byte order, so the strings start at
            // index 9.
            byte[] bytes = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Language = (DCLanguage)bytes[0];
            Page = BitConverter.ToInt32(bytes, 1);
            Size = BitConverter.ToInt32(bytes, 5);
            int Index = 9;    //起始指针位置
            byte[] StartDateBytes = bytes.Skip(Index).TakeWhile(((value, index) => value != 0)).ToArray();
            StartDate = System.Text.Encoding.UTF8.GetString(StartDateBytes);
            // This steps past the string and its zero terminator. For a start string "ab" (2
            // bytes), Index becomes 9 + 2 + 1 = 12.
            Index = Index + StartDateBytes.Length + 1;

            byte[] EndDateBytes = bytes.Skip(Index).TakeWhile(((value, index) => value != 0)).ToArray();
            EndDate = System.Text.Encoding.UTF8.GetString(EndDateBytes);
        }

        public DCPacketGetCalendarInfoRequest(DCLanguage Language, string startDate, string endDate, int page, int size)
        {
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.Page = page;
            this.Size = size;
            List<byte> buffer = new List<byte>();
            buffer.Add((byte)Language);
            buffer.AddRange(BitConverter.GetBytes(page));
            buffer.AddRange(BitConverter.GetBytes(size));
            buffer.AddRange(System.Text.Encoding.UTF8.GetBytes(startDate));
            // The zero byte ends the string for the parser's TakeWhile, so neither string may
            // contain U+0000, the only character UTF-8 encodes as a zero byte.
            buffer.Add(0);
            buffer.AddRange(System.Text.Encoding.UTF8.GetBytes(endDate));
            buffer.Add(0);

            byte[] encryBytes = Utils.Security.DESUtil.Encrypt(buffer.ToArray(), _EncryptKey);

            Init(GetIdentifer(), DCProtocolCommand.GetCalendarContent, 1, 0, encryBytes.ToArray());
        }
        #endregion

        #region Property
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public int Page { get; set; }
        public int Size { get; set; }
        #endregion
    }
}
