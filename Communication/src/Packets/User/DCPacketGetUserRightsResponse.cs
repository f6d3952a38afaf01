/*
 * Builds and reads the reply listing a user's service subscriptions: a result code and a counted
 * list of ProtocolUserRights records, compressed and then DES-encrypted. The building constructors
 * serialize through CreateBinaryData, which also stores the list in UserRights, and pass the
 * result to Init under GetServiceList. The byte-array constructor decrypts, decompresses and walks
 * the records with a running offset i. Writer and reader must keep the same field order, since
 * nothing in a record marks where a field begins.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils;
using Communication.Utils.Security;
using System.Linq;
using Communication.DataModels;

namespace Communication.Packets.User
{
    public class DCPacketGetUserRightsResponse : DCPacketResponse
    {
        #region 回复服务订阅成功的结果数据

        public List<ProtocolUserRights> UserRights;
        private byte[] _EncryptKey = new byte[] { 0x73, 0x20, 0x62, 0x0A, 0xA0, 0xEF, 0xF8, 0xF9 };

        /// <summary>
        /// 构建括中的信息
        /// </summary>
        public DCPacketGetUserRightsResponse() { }

        /// <summary>
        /// 构建括中的信息
        /// </summary>
        public DCPacketGetUserRightsResponse(DCResultCode ResultCode, DCUserType UserType)
        {
            // Only the result code is sent. The count is 0, so the reader ends up with an empty
            // UserRights list.
            byte[] data = CreateBinaryData(ResultCode, new List<ProtocolUserRights>());

            // 初始化
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetServiceList, 1, 0, data);
        }

        /// <summary>
        /// 构建括中的信息
        /// </summary>
        public DCPacketGetUserRightsResponse(DCResultCode ResultCode, List<ProtocolUserRights> UserRights)
        {
            byte[] data = CreateBinaryData(ResultCode, UserRights);

            // 初始化
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetServiceList, 1, 0, data);
        }

        /// <summary>
        /// 获取数据括中的信息
        /// </summary>
        public DCPacketGetUserRightsResponse(byte[] Data)
            : base(Data)
        {
            // Allocated before parsing so that a zero count still leaves a non-null, empty list.
            this.UserRights = new List<ProtocolUserRights>();

            // DES 解密
            byte[] buffer = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // GZip 解压
            buffer = CompressionUtil.Decompress(buffer);

            // 序列化结果代码,初始默认值为 Success
            this.ResultCode = (DCResultCode)buffer[0];

            // After the result byte comes a 4-byte count at offset 1, so the first record begins
            // at offset 5.
            int i = 1;
            int Count = BitConverter.ToInt32(buffer, i);
            i += 4;
            for (int j = 0; j < Count; j++)
            {
                ProtocolUserRights UserRights = new ProtocolUserRights();
                byte[] v;

                // 服务名称
                v = buffer.Skip(i).TakeWhile((value, index) => value != 0).ToArray();
                UserRights.Name = Encoding.UTF8.GetString(v);
                // Name and ModuleId are zero-terminated, so i moves past the text plus one byte. A
                // zero character inside either string would cut it short and misalign the rest of
                // the record.
                i = i + v.Length + 1;

                // 模块GUID
                v = buffer.Skip(i).TakeWhile((value, index) => value != 0).ToArray();
                UserRights.ModuleId = Encoding.UTF8.GetString(v);
                i = i + v.Length + 1;

                // 分类内码
                UserRights.DCCategoryId = BitConverter.ToUInt64(buffer, i);
                i += 8;

                // 订阅状态
                v = buffer.Skip(i).Take(1).ToArray();
                // Status is a single byte on the wire, matching the byte cast the writer uses.
                UserRights.Status = (ProtocolUserRights.UserRightsStatus)v[0];
                i++;

                // 申请时间
                UserRights.ApplyTime = BitConverter.ToUInt64(buffer, i);
                i += 8;

                // 到期时间
                UserRights.ExpiryTime = BitConverter.ToUInt64(buffer, i);
                i += 8;

                // 开通时间
                UserRights.OpenTime = BitConverter.ToUInt64(buffer, i);
                i += 8;

                // Trace for Name "A" and ModuleId "B" starting at offset 5: the name ends at 7,
                // the module at 9, the category fills 9–16, the status is at 17 and the three
                // times fill 18–41, leaving i at 42 for the next record.
                this.UserRights.Add(UserRights);
            }
        }

        public byte[] CreateBinaryData(DCResultCode ResultCode, List<ProtocolUserRights> UserRights)
        {
            this.UserRights = UserRights;

            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);
            buffer.AddRange(BitConverter.GetBytes(UserRights.Count));
            // Each record takes its two strings, 2 terminators and 33 fixed bytes: 8 for the
            // category, 1 for the status and 24 for the three times.
            for (int j = 0; j < UserRights.Count; j++)
            {
                buffer.AddRange(Encoding.UTF8.GetBytes(UserRights[j].Name));
                buffer.Add((byte)0);
                buffer.AddRange(Encoding.UTF8.GetBytes(UserRights[j].ModuleId));
                buffer.Add((byte)0);
                buffer.AddRange(BitConverter.GetBytes(UserRights[j].DCCategoryId));
                buffer.Add((byte)UserRights[j].Status);
                buffer.AddRange(BitConverter.GetBytes(UserRights[j].ApplyTime));
                buffer.AddRange(BitConverter.GetBytes(UserRights[j].ExpiryTime));
                buffer.AddRange(BitConverter.GetBytes(UserRights[j].OpenTime));
            }

            // GZip 压缩
            byte[] buffer2 = CompressionUtil.Compress(buffer.ToArray());
            // DES加密
            byte[] data = DESUtil.Encrypt(buffer2, _EncryptKey);

            return data;
        }

        #endregion
    }
}
