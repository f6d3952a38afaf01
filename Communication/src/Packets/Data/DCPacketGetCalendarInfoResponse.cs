/*
 * Carries one page of calendar entries back to the requester, under the same GetCalendarContent
 * command as the request. The building constructor writes a 21-byte header (result code, page,
 * size, page count, total rows, entry count). Each DCCalendar follows as an 8-byte id, ten
 * zero-terminated UTF-8 strings and a flag byte, plus a DCIndexInfo block when the flag says one
 * is present. The bytes are compressed and then passed through DESUtil.Encrypt. The parsing
 * constructor undoes those two steps in reverse and walks the layout with a running offset, so
 * both constructors must keep every field in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.DataModels;
using Communication.Protocol;

namespace Communication.Packets.Data
{
    public class DCPacketGetCalendarInfoResponse : DCPacketResponse
    {
        /// <summary>
        /// 加密Key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// This is the predicate for TakeWhile: it yields bytes until the first zero, which ends
        /// each string field, and it ignores the index argument. If no zero follows, TakeWhile runs
        /// to the end of the buffer.
        /// </summary>
        private static System.Func<byte, int, bool> TakeUntil0 = (value, index) => value != 0;

        #region 构造方法
        /// <summary>
        /// Init DCPacketGetCalendarInfoResponse
        /// </summary>
        public DCPacketGetCalendarInfoResponse(byte[] Data)
            : base(Data)
        {
            // The list is created before parsing so that a Count of zero leaves an empty list
            // rather than null.
            CalendarList = new List<DCCalendar>();
           
                int offset = 0;
                byte[] tmpBuffer;
                // The buffer is decrypted first and then decompressed, the exact reverse of the
                // builder's compress-then-encrypt. Swapping these two calls would hand encrypted
                // bytes to the decompressor.
                byte[] infoBuffer = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
                infoBuffer = Utils.CompressionUtil.Decompress(infoBuffer);
                // Byte 0 is the result code, followed by five 32-bit integers at offsets 1, 5, 9,
                // 13 and 17, which is why the records begin at offset 21 (1 + 5 × 4).
                this.ResultCode = (DCResultCode)infoBuffer[0];
                Page = BitConverter.ToInt32(infoBuffer, 1);
                Size = BitConverter.ToInt32(infoBuffer, 5);
                Pages = BitConverter.ToInt32(infoBuffer, 9);
                ToalRows = BitConverter.ToInt32(infoBuffer, 13);
                // Count is the number of records the builder wrote. Each record's length depends
                // on its strings, so a record can only be reached by reading every record before
                // it.
                int Count = BitConverter.ToInt32(infoBuffer, 17);
                offset = 21;
                #region 获取日历数据信息
                for (int i = 0; i < Count; i++)
                {
                    DCCalendar calendar = new DCCalendar();
                    // The record starts with its 8-byte Id. Copying it into tmpBuffer lets ToInt64
                    // read from index 0.
                    tmpBuffer = infoBuffer.Skip(offset).Take(8).ToArray();
                    calendar.Id = BitConverter.ToInt64(tmpBuffer, 0);
                    offset += 8;

                    // Each string read takes the bytes up to the next zero, then advances offset
                    // by their length plus one to skip the terminator. For the first record, a
                    // Category of "ab" at offset 29 (21 + 8) moves offset to 29 + 2 + 1 = 32.
                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.Category = Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;

                    // These ten strings must be read in the builder's order, Category through
                    // ScheduleWeek; moving one on either side shifts every later field.
                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.Country = Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;

                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.Grade = Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;

                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.IndexCode = Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;

                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.IndexName = Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;

                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.ReleaseNote = Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;

                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.RemindDate = Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;

                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.ScheduleDate= Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;

                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.ScheduleTime = Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;

                    tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                    calendar.ScheduleWeek = Encoding.UTF8.GetString(tmpBuffer);
                    offset += tmpBuffer.Length + 1;


                    #region 指标信息
                    // The builder writes this byte as true when IndexInfo is absent. ToBoolean
                    // reads any nonzero byte as true.
                    tmpBuffer = infoBuffer.Skip(offset).Take(1).ToArray();
                    bool IndexNull = BitConverter.ToBoolean(tmpBuffer, 0);
                    offset += 1;

                    // When the flag is true, no index block follows and the next record starts
                    // right after the flag, and calendar.IndexInfo keeps whatever DCCalendar gives
                    // it by default.
                    if (!IndexNull)
                    {
                        DCIndexInfo IndexInfo = new DCIndexInfo();
                        // The index block opens with two one-byte booleans and three 32-bit
                        // integers, 14 fixed bytes in all, before its eleven zero-terminated
                        // strings.
                        tmpBuffer = infoBuffer.Skip(offset).Take(1).ToArray();
                        IndexInfo.RelatedInfo = BitConverter.ToBoolean(tmpBuffer, 0);
                        offset += 1;

                        tmpBuffer = infoBuffer.Skip(offset).Take(1).ToArray();
                        IndexInfo.RelatedReport = BitConverter.ToBoolean(tmpBuffer, 0);
                        offset += 1;

                        tmpBuffer = infoBuffer.Skip(offset).Take(4).ToArray();
                        IndexInfo.DataType = BitConverter.ToInt32(tmpBuffer, 0);
                        offset += 4;

                        tmpBuffer = infoBuffer.Skip(offset).Take(4).ToArray();
                        IndexInfo.UpdateStatus = BitConverter.ToInt32(tmpBuffer, 0);
                        offset += 4;

                        tmpBuffer = infoBuffer.Skip(offset).Take(4).ToArray();
                        IndexInfo.ReleaseCycle = BitConverter.ToInt32(tmpBuffer, 0);
                        offset += 4;

                        // The eleven index strings follow in the builder's order, Description
                        // through LastValue, each advancing offset past its terminator.
                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.Description = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.IndexCode = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.Keywords = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.Name = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.ShowName = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.SourceName = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.UpdateDesc = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.DataStartDate = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.DataEndDate = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.Unit = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;

                        tmpBuffer = infoBuffer.Skip(offset).TakeWhile(TakeUntil0).ToArray();
                        IndexInfo.LastValue = Encoding.UTF8.GetString(tmpBuffer);
                        offset += tmpBuffer.Length + 1;
                        // The block is attached only after all its fields have been read.
                        calendar.IndexInfo = IndexInfo;
                    }
                    #endregion

                    // After the optional block, offset points at the next record's Id, or at the
                    // end of the data after the last record.
                    CalendarList.Add(calendar);
                }
                #endregion
        }
        /// <summary>
        /// This stores the values on the properties and serializes them. A null calendarList writes
        /// a count of 0 with no records, which the parser turns into an empty list.
        /// </summary>
        public DCPacketGetCalendarInfoResponse(DCResultCode ResultCode, List<DCCalendar> calendarList, int page, int size, int pages, int totalRows)
        {
            this.ResultCode = ResultCode;
            CalendarList = calendarList;
            Page = page;
            Size = size;
            Pages = pages;
            ToalRows = totalRows;

            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);
            buffer.AddRange(BitConverter.GetBytes(page));
            buffer.AddRange(BitConverter.GetBytes(size));
            buffer.AddRange(BitConverter.GetBytes(pages));
            buffer.AddRange(BitConverter.GetBytes(totalRows));
            buffer.AddRange(BitConverter.GetBytes(calendarList == null ? 0 : calendarList.Count));
            if (calendarList != null && calendarList.Count > 0)
            {
                foreach (DCCalendar cal in calendarList)
                {
                    buffer.AddRange(BitConverter.GetBytes(cal.Id));
                    // A null string is written as an empty one, so a round trip turns null into
                    // "". The zero after each string is where the parser's TakeUntil0 stops, so a
                    // string holding U+0000 would cut its field short and shift the rest.
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.Category ?? ""));
                    buffer.Add(0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.Country ?? ""));
                    buffer.Add(0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.Grade ?? ""));
                    buffer.Add(0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexCode ?? ""));
                    buffer.Add(0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexName ?? ""));
                    buffer.Add(0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.ReleaseNote ?? ""));
                    buffer.Add(0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.RemindDate ?? ""));
                    buffer.Add(0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.ScheduleDate ?? ""));
                    buffer.Add(0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.ScheduleTime ?? ""));
                    buffer.Add(0);
                    buffer.AddRange(Encoding.UTF8.GetBytes(cal.ScheduleWeek ?? ""));
                    buffer.Add(0);

                    // This writes a single byte, true when there is no IndexInfo. The parser reads
                    // it to decide whether the 14 fixed bytes and eleven strings follow.
                    bool IndexNull = cal.IndexInfo == null;
                    buffer.AddRange(BitConverter.GetBytes(IndexNull));
                    if (!IndexNull)
                    {
                        // BitConverter writes each bool as one byte and each int as four bytes in
                        // machine byte order, matching the parser's Take(1) and Take(4) reads.
                        buffer.AddRange(BitConverter.GetBytes(cal.IndexInfo.RelatedInfo));
                        buffer.AddRange(BitConverter.GetBytes(cal.IndexInfo.RelatedReport));
                        buffer.AddRange(BitConverter.GetBytes(cal.IndexInfo.DataType));
                        buffer.AddRange(BitConverter.GetBytes(cal.IndexInfo.UpdateStatus));
                        buffer.AddRange(BitConverter.GetBytes(cal.IndexInfo.ReleaseCycle));
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.Description ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.IndexCode ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.Keywords ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.Name ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.ShowName ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.SourceName ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.UpdateDesc ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.DataStartDate ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.DataEndDate ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.Unit ?? ""));
                        buffer.Add(0);
                        buffer.AddRange(Encoding.UTF8.GetBytes(cal.IndexInfo.LastValue ?? ""));
                        buffer.Add(0);
                    }
                }
            }
            // The bytes are compressed before encryption. The parser decrypts and then
            // decompresses, so these two steps must stay in this order.
            byte[] encryBytes = Utils.CompressionUtil.Compress(buffer.ToArray());
            encryBytes = Utils.Security.DESUtil.Encrypt(encryBytes, _EncryptKey);
            // The request passes the same command and the same two numeric arguments to Init; only
            // the payload layout differs.
            Init(GetIdentifer(), DCProtocolCommand.GetCalendarContent, 1, 0, encryBytes.ToArray());
        }
        #endregion

        #region Property
        public List<DCCalendar> CalendarList { get; set; }
        public int Page { get; set; }
        public int Size { get; set; }
        /// <summary>
        /// Pages and ToalRows come from header offsets 9 and 13 and are copied as given; nothing
        /// here derives them from the list.
        /// </summary>
        public int Pages { get; set; }
        public int ToalRows { get; set; }
        #endregion
    }
}
