/*
 * Carries the GetExtractNum result: a number, a timestamp with its text form, and a list of
 * per-user limits. The typed constructor lays out the result code, ExtractNum (4 bytes),
 * DateTimeLong (8), the zero-terminated DateTimeString, a 4-byte limit count and then each limit.
 * It encrypts these bytes without compressing them. The byte-array constructor decrypts with the
 * same key and reads the fields back in the same order, using a running offset named menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Utils.Security;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Utils;

namespace Communication.Packets.Data
{
    public class DCPacketGetExtractNumResponse : DCPacketResponse
    {
        /// <summary>
        /// 加密密钥
        /// </summary>
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;
        public int ExtractNum { get; set; }
        /// <summary>
        /// UTC时间 时间戳
        /// </summary>
        public long DateTimeLong { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public string DateTimeString { get; set; }
        public List<DCUserLimit> UserLimitList { get; set; }

        public DCPacketGetExtractNumResponse(byte[] Data)
            : base(Data)
        {
            // The list is created first, so a count of zero gives an empty list rather than null.
            UserLimitList = new List<DCUserLimit>();
            // Decryption is the only step, because the writer never compresses this payload.
            var reallydata = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            this.ResultCode = (DCResultCode)reallydata[0];

            // The fixed header puts the result code at 0, ExtractNum at 1–4 and DateTimeLong at
            // 5–12, so the date text starts at offset 13.
            int menu = 1;
            byte[] lBytes = reallydata.Skip(menu).Take(4).ToArray();
            ExtractNum = BitConverter.ToInt32(lBytes, 0);
            menu = menu + 4;

            lBytes = reallydata.Skip(menu).Take(8).ToArray();
            DateTimeLong = BitConverter.ToInt64(lBytes, 0);
            menu = menu + 8;

            lBytes = reallydata.Skip(menu).TakeWhile((value, index) => value != 0).ToArray();
            DateTimeString = Encoding.UTF8.GetString(lBytes);
            // This skips the text and its zero terminator. For example, a 3-byte string moves menu
            // from 13 to 17.
            menu = menu + lBytes.Length + 1;

            lBytes = reallydata.Skip(menu).Take(4).ToArray();
            var lCounts = BitConverter.ToInt32(lBytes, 0);
            // The offset advances by the bytes actually taken, which is 4 unless the payload is
            // cut short. In that case ToInt32 has already thrown.
            menu = menu + lBytes.Length;

            for (int i = 0; i < lCounts; i++)
            {
                DCUserLimit model = new DCUserLimit();
                // Each limit is an 8-byte UserId followed by DeviceCode and TimeInterval, each
                // ending in a zero byte.
                lBytes = reallydata.Skip(menu).Take(8).ToArray();
                model.UserId = BitConverter.ToInt64(lBytes, 0);
                menu = menu + lBytes.Length;

                lBytes = reallydata.Skip(menu).TakeWhile((value, index) => value != 0).ToArray();
                model.DeviceCode = Encoding.UTF8.GetString(lBytes);
                menu = menu + lBytes.Length + 1;

                lBytes = reallydata.Skip(menu).TakeWhile((value, index) => value != 0).ToArray();
                model.TimeInterval = Encoding.UTF8.GetString(lBytes);
                menu = menu + lBytes.Length + 1;

                UserLimitList.Add(model);
            }
        }

        public DCPacketGetExtractNumResponse(DCResultCode ResultCode, int extractNum, string dateTimeString, long dateTimeLong, List<DCUserLimit> userLimitList)
        {
            this.ResultCode = ResultCode;
            this.UserType = UserType;
            this.ExtractNum = extractNum;
            this.DateTimeLong = dateTimeLong;
            this.DateTimeString = dateTimeString;
            this.UserLimitList = userLimitList;

            List<byte> data = new List<byte>();
            data.Add((byte)ResultCode);
            data.AddRange(BitConverter.GetBytes(extractNum));
            data.AddRange(BitConverter.GetBytes(DateTimeLong));
            // Unlike the limit strings below, dateTimeString is not replaced with an empty string
            // when null, so a null value makes Encoding.GetBytes throw.
            data.AddRange(Encoding.UTF8.GetBytes(dateTimeString));
            data.Add(0);
            // A null list is sent as count 0 and the loop is skipped, so the reader gets an empty
            // list.
            var lCounts = UserLimitList == null ? 0 : UserLimitList.Count;
            data.AddRange(BitConverter.GetBytes(lCounts));
            if (UserLimitList != null)
            {
                foreach (var model in UserLimitList)
                {
                    data.AddRange(BitConverter.GetBytes(model.UserId));
                    data.AddRange(Encoding.UTF8.GetBytes(model.DeviceCode ?? ""));
                    data.Add(0);
                    data.AddRange(Encoding.UTF8.GetBytes(model.TimeInterval ?? ""));
                    data.Add(0);
                }
            }

            // The bytes are encrypted directly with no compression, which matches the reader.
            var reallydata = DESUtil.Encrypt(data.ToArray(), _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetExtractNum, 1, 0, reallydata);
        }
    }
}
