/*
 * Packs and unpacks the reply to the user-rights request. The body holds a result-code byte and a
 * 4-byte record count. Each record then holds two zero-terminated UTF-8 strings, an 8-byte
 * category ID, a status byte and three 8-byte times. CreateBinaryData builds the body, compresses
 * it and then DES-encrypts it. The byte[] constructor reverses these steps, decrypting before
 * decompressing, and walks the records with a running offset Pos. CreateBinaryData also stores the
 * list it is given in UserRights, so both encoding constructors leave that field set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.DataModels;
using Communication.Protocol;

namespace Communication.Packets.Abroad
{
    public class DCPacketEnGetUserRightsResponse : Base.DCPacketResponse
    {
        /// <summary>
        /// 对数据进行加密的key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// 获取的权限信息列表
        /// </summary>
        public List<ProtocolUserRights> UserRights;

        /// <summary>
        /// Sets nothing, so UserRights stays null until CreateBinaryData runs.
        /// </summary>
        public DCPacketEnGetUserRightsResponse()
        { }

        /// <summary>
        /// 业务权限获取Response数据包
        /// </summary>
        /// <param name="ResultCode">返回码</param>
        /// <param name="UserType">用户类型</param>
        public DCPacketEnGetUserRightsResponse(DCResultCode ResultCode, DCUserType UserType)
        {
            // Encodes the result code with an empty list, so the body carries a count of 0 and no
            // records.
            byte[] binData = CreateBinaryData(ResultCode,new List<ProtocolUserRights>());

            Init(Communication.Packets.Base.DCPacket.GetIdentifer(), DCProtocolCommand.GetEnServiceList, (ushort)1, (ushort)0, binData);
        }

        /// <summary>
        /// 业务权限获取Response数据包
        /// </summary>
        /// <param name="ResultCode">返回码</param>
        /// <param name="UserRights">权限信息列表</param>
        public DCPacketEnGetUserRightsResponse(DCResultCode ResultCode, List<ProtocolUserRights> UserRights)
        {
            // CreateBinaryData must run before Init because Init receives the finished encrypted
            // body.
            byte[] binData = CreateBinaryData(ResultCode,UserRights);
            Init(Communication.Packets.Base.DCPacket.GetIdentifer(), DCProtocolCommand.GetEnServiceList, (ushort)1, (ushort)0, binData);
        }

        /// <summary>
        /// 前台进行解析数据
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketEnGetUserRightsResponse(byte[] Data)
            : base(Data)
        {
            // The list is created before parsing so the field is non-null even when the count is
            // 0.
            this.UserRights = new List<ProtocolUserRights>();
            //解包的时候，先要对收到的数据解密，再解压！
            byte[] DecryptData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Decrypting must come before decompressing, the reverse of CreateBinaryData's
            // compress-then-encrypt order.
            DecryptData = Utils.CompressionUtil.Decompress(DecryptData);

            ResultCode = (DCResultCode)DecryptData[0];
            int Pos = 1;

            byte[] arrValueBytes;
            // The count sits in bytes 1 to 4, so Pos becomes 5, where the first record begins.
            int DataCount = BitConverter.ToInt32(DecryptData, Pos);
            Pos += 4;

            for (int i = 0; i < DataCount; i++)
            {
                ProtocolUserRights rights = new ProtocolUserRights();

                //1、权限名称
                arrValueBytes = DecryptData.Skip<byte>(Pos).TakeWhile<byte>((value, index) => value != 0).ToArray();
                // TakeWhile stops at the zero byte that CreateBinaryData writes after each string.
                rights.Name = System.Text.Encoding.UTF8.GetString(arrValueBytes);
                // Pos skips the string plus its terminator; for example, the 2-byte name "Ab"
                // advances Pos by 3.
                Pos += arrValueBytes.Length + 1;
           
                //2、权限程序编号
                arrValueBytes = DecryptData.Skip<byte>(Pos).TakeWhile<byte>((value, index) => value != 0).ToArray();
                rights.ModuleId=System.Text.Encoding.UTF8.GetString(arrValueBytes);
                Pos += arrValueBytes.Length + 1;

                //3、DC种类ID
                rights.DCCategoryId = BitConverter.ToUInt64(DecryptData, Pos);
                // The fixed-width fields follow the strings. A record with two 2-byte strings
                // spans 3+3+8+1+8+8+8 = 39 bytes.
                Pos += 8;

                //4、状态
                arrValueBytes = DecryptData.Skip<byte>(Pos).Take<byte>(1).ToArray();
                // The single status byte is cast straight to the enum, so a value with no named
                // member passes through unchanged.
                rights.Status = (ProtocolUserRights.UserRightsStatus)arrValueBytes[0];
                Pos += 1;

                //5、权限的申请时间
                rights.ApplyTime = BitConverter.ToUInt64(DecryptData,Pos);
                Pos += 8;

                //6、权限的过期时间
                rights.ExpiryTime = BitConverter.ToUInt64(DecryptData, Pos);
                Pos += 8;

                //7、权限的开通时间
                rights.OpenTime = BitConverter.ToUInt64(DecryptData, Pos);
                Pos += 8;

                // Each record is appended in wire order, so the list keeps the sender's order.
                this.UserRights.Add(rights);
            }
        }

        /// <summary>
        /// 压缩、加密传输
        /// </summary>
        /// <param name="ResultCode"></param>
        /// <param name="UserRights"></param>
        /// <returns></returns>
        public byte[] CreateBinaryData(DCResultCode ResultCode, List<ProtocolUserRights> UserRights)
        {
            // Sets the public field as a side effect, which is what gives the encoding
            // constructors a populated UserRights.
            this.UserRights = UserRights;

            //组装数据包开始
            List<byte> binData = new List<byte>();
            // The result code must be byte 0 because the parser reads it from index 0.
            binData.Add((byte)ResultCode);   //result code

            //权限信息
            binData.AddRange(BitConverter.GetBytes(UserRights.Count));
            // Writes the fields in the exact order the byte[] constructor reads them. Any change
            // must be made on both sides.
            for (int i = 0; i < UserRights.Count; i++)
            {
                //1、权限名称
                binData.AddRange(Encoding.UTF8.GetBytes(UserRights[i].Name));
                // This zero terminator is what lets the parser find where the name ends.
                binData.Add(0);

                //2、权限程序编号
                binData.AddRange(Encoding.UTF8.GetBytes(UserRights[i].ModuleId));
                // This terminator ends ModuleId, so the 8-byte category ID starts right after it.
                binData.Add(0);

                //3、DC种类ID
                binData.AddRange(BitConverter.GetBytes(UserRights[i].DCCategoryId));

                //4、状态
                binData.Add((byte)UserRights[i].Status);

                //5、权限的申请时间
                binData.AddRange(BitConverter.GetBytes(UserRights[i].ApplyTime));

                //6、权限的过期时间
                binData.AddRange(BitConverter.GetBytes(UserRights[i].ExpiryTime));

                //7、权限的开通时间
                binData.AddRange(BitConverter.GetBytes(UserRights[i].OpenTime));
            }

            // Compression happens before encryption, matching the parser's decrypt-then-decompress
            // order.
            byte[] binCompressionData=Utils.CompressionUtil.Compress(binData.ToArray());

            //到这里为止，数据包主体就组装完了，将主体数据加密。
            byte[] binEncryptData = Utils.Security.DESUtil.Encrypt(binCompressionData, _EncryptKey);
            return binEncryptData;
        }
    }
}
