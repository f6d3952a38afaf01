/*
 * Carries the reply to EnGetExtractNum: a result code, an extract count, a date as both a 64-bit
 * number and text, and a counted list of per-user device limits. The sending constructor writes
 * these into a byte list and DES-encrypts it with the class key. The receiving constructor
 * decrypts this.Data and reads the fields back in the same order at a running offset. Unlike the
 * category tree reply, this body is not compressed, so compressing on only one side would break
 * parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.DataModels;
using Communication.Utils.Security;

namespace Communication.Packets.Abroad
{
    /// <summary>
    /// 获取当前拉取数量响应
    /// </summary>
    public class DCPacketEnGetExtractNumResponse : DCPacketResponse
    {
        private int extractNum;
        /// <summary>
        /// 拉取数量
        /// </summary>
        public int ExtractNum
        {
            get { return extractNum; }
            set { extractNum = value; }
        }
        private long dateTimeLong;
        /// <summary>
        /// 日期Long
        /// </summary>
        public long DateTimeLong
        {
            get { return dateTimeLong; }
            set { dateTimeLong = value; }
        }
        private string dateTimeString;
        /// <summary>
        /// 拉取日期
        /// </summary>
        public string DateTimeString
        {
            get { return dateTimeString; }
            set { dateTimeString = value; }
        }
        private List<DCUserLimit> userLimitList;
        /// <summary>
        /// 设备列表
        /// </summary>
        public List<DCUserLimit> UserLimitList
        {
            get { return userLimitList; }
            set { userLimitList = value; }
        }
        /// <summary>
        /// 加密KEY
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">数据包</param>
        public DCPacketEnGetExtractNumResponse(byte[] Data)
            : base(Data)
        {
            // The list is created first, so a zero device count produces an empty list rather than
            // null.
            userLimitList = new List<DCUserLimit>();
            // 解密数据
            byte[] buf = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            //由数据写入成员列表
            ResultCode = (DCResultCode)buf[0];
            // Byte 0 holds the result code, so the body fields start at offset 1.
            int bodyIndex = 1;
            //拉取条数
            byte[] bytes = buf.Skip(bodyIndex).Take(4).ToArray();
            ExtractNum = BitConverter.ToInt32(bytes, 0);
            bodyIndex += 4;
            //日期Long
            bytes = buf.Skip(bodyIndex).Take(8).ToArray();
            // The 8-byte date number comes right after the 4-byte extract count, at offset 5.
            DateTimeLong = BitConverter.ToInt64(bytes, 0);
            bodyIndex += 8;
            //拉取日期
            bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
            DateTimeString = Encoding.UTF8.GetString(bytes);
            // Adding 1 skips the zero terminator after the date text.
            bodyIndex += bytes.Length + 1;
            //设备列表
            bytes = buf.Skip(bodyIndex).Take(4).ToArray();
            int count = BitConverter.ToInt32(bytes, 0);
            // This moves forward by the number of bytes actually taken, which is 4 when the buffer
            // holds the whole count.
            bodyIndex += bytes.Length;
            for (int i = 0; i < count; i++)
            {
                // Each record is an 8-byte user id followed by two zero-terminated strings; for
                // example, DeviceCode "A1" and an empty TimeInterval take 8 + 3 + 1 = 12 bytes.
                DCUserLimit userLimit = new DCUserLimit();
                //用户编号
                bytes = buf.Skip(bodyIndex).Take(8).ToArray();
                userLimit.UserId = BitConverter.ToInt64(bytes, 0);
                bodyIndex += bytes.Length;
                //设备代码
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                userLimit.DeviceCode = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //拉取时间
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                userLimit.TimeInterval = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                // Limits are added in wire order.
                userLimitList.Add(userLimit);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DCPacketEnGetExtractNumResponse(DCResultCode ResultCode, int extractNum, string dateTimeString, long dateTimeLong, List<DCUserLimit> userLimitList)
        {
            this.ResultCode = ResultCode;
            this.UserType = UserType;
            this.extractNum = extractNum;
            this.dateTimeLong = dateTimeLong;
            this.dateTimeString = dateTimeString;
            // The list reference is stored as passed in, and the body is built from it
            // immediately.
            this.userLimitList = userLimitList;
            List<byte> lstData = new List<byte>();
            //填充包体
            lstData.Add((byte)ResultCode);
            lstData.AddRange(BitConverter.GetBytes(extractNum));
            // This reads the DateTimeLong property, which already holds the dateTimeLong argument
            // set just above.
            lstData.AddRange(BitConverter.GetBytes(DateTimeLong));
            // dateTimeString must not be null, because Encoding.UTF8.GetBytes throws
            // ArgumentNullException for null input.
            lstData.AddRange(Encoding.UTF8.GetBytes(dateTimeString));
            lstData.Add(0);
            // A null list is written as count 0, and the reader then creates an empty list.
            int count = (userLimitList == null) ? 0 : userLimitList.Count;
            lstData.AddRange(BitConverter.GetBytes(count));
            if (count > 0)
            {
                foreach (DCUserLimit value in userLimitList)
                {
                    lstData.AddRange(BitConverter.GetBytes(value.UserId));
                    // DeviceCode and TimeInterval must also be non-null for the same GetBytes
                    // reason; each is followed by the zero terminator the reader scans for.
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.DeviceCode));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.TimeInterval));
                    lstData.Add(0);
                }
            }
            // 加密数据
            byte[] bufData = DESUtil.Encrypt(lstData.ToArray(), _EncryptKey);
            // The encrypted body is sent under EnGetExtractNum, the same command as the request.
            Init(GetIdentifer(),
                 DCProtocolCommand.EnGetExtractNum,
                 (UInt16)DCDataFormat.Include,
                 0,
                 bufData);
        }
    }
}
