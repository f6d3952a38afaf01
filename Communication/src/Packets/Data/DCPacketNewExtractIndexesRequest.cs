/*
 * Builds and reads a NewExtractIndexes request that carries a date range and a list of index
 * codes. The typed constructor writes the language, the user type, the 8-byte user id,
 * zero-terminated start and end dates, and then each index code with its own terminator. It
 * compresses and encrypts those bytes. The byte-array constructor decrypts, decompresses and reads
 * the fields back. No count comes before the codes, so every remaining zero-terminated string is
 * taken as a code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using Communication.Utils;

namespace Communication.Packets.Data
{
    public class DCPacketNewExtractIndexesRequest : DCPacketRequest
    {
        /// <summary>
        /// 加密密钥
        /// </summary>
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;
        public List<string> IndexCodeList;
        public string StartDate;
        public string EndDate;

        public DCPacketNewExtractIndexesRequest(byte[] Data)
            : base(Data)
        {
            var tdata = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            var reallydata = CompressionUtil.Decompress(tdata);
            IndexCodeList = new List<string>();
            Language = (DCLanguage)reallydata[0];
            // The user type and id travel inside this payload. They are restored from byte 1 and
            // from bytes 2–9.
            UserType = (DCUserType)reallydata[1];
            UserID = BitConverter.ToUInt64(reallydata, 2);
            // The header is 1 + 1 + 8 = 10 bytes, so the dates start at offset 10.
            int menu = 10;
            byte[] lBytes = reallydata.Skip(menu).TakeWhile((value, index) => value != 0).ToArray();
            StartDate = Encoding.UTF8.GetString(lBytes);
            menu = menu + lBytes.Length + 1;
            lBytes = reallydata.Skip(menu).TakeWhile((value, index) => value != 0).ToArray();
            EndDate = Encoding.UTF8.GetString(lBytes);
            menu = menu + lBytes.Length + 1;
            // Codes are read until the buffer ends. An empty code was written as a lone zero and
            // comes back as an empty string.
            while (menu < reallydata.Length)
            {
                lBytes = reallydata.Skip(menu).TakeWhile((value, index) => value != 0).ToArray();
                IndexCodeList.Add(Encoding.UTF8.GetString(lBytes));
                menu = menu + lBytes.Length + 1;
            }
        }

        public DCPacketNewExtractIndexesRequest(DCLanguage Language, DCUserType UserType, ulong UserID, string StartDate, string EndDate, List<string> IndexCodeList)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.StartDate = StartDate;
            this.EndDate = EndDate;
            this.IndexCodeList = IndexCodeList;

            List<byte> data = new List<byte>();
            data.Add((byte)Language);
            data.Add((byte)UserType);
            data.AddRange(BitConverter.GetBytes(UserID));
            // StartDate, EndDate and each code have no null check, so a null value, or a null
            // IndexCodeList, throws here.
            data.AddRange(Encoding.UTF8.GetBytes(StartDate));
            data.Add(0);
            data.AddRange(Encoding.UTF8.GetBytes(EndDate));
            data.Add(0);
            foreach (string code in IndexCodeList)
            {
                data.AddRange(Encoding.UTF8.GetBytes(code));
                data.Add(0);
            }
            // The bytes are compressed and then encrypted. The reader decrypts and then
            // decompresses.
            byte[] binflate = CompressionUtil.Compress(data.ToArray());

            var udata = DESUtil.Encrypt(binflate, _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.NewExtractIndexes, 1, 0, udata.ToArray());
        }
    }
}
