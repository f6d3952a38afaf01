/*
 * Builds and parses the request for a user's rights. The plaintext body is one language byte, an
 * 8-byte user ID in BitConverter's byte order, and one user-type byte, and it is DES-encrypted
 * with the class's fixed key. The byte[] constructor decrypts the base class's Data and reads
 * these fields at fixed offsets. The other constructor writes the same layout and hands the
 * ciphertext to Init. Both sides must keep this 10-byte order in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;

namespace Communication.Packets.Abroad
{
    public class DCPacketEnGetUserRightsRequest : Communication.Packets.Base.DCPacketRequest
    {
        /// <summary>
        /// 对数据进行加密的key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// 语言类型
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;

        /// <summary>
        /// 用户权限业务获取Request数据包
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketEnGetUserRightsRequest(byte[] Data)
            : base(Data)
        {
            // The body is only decrypted and not decompressed, matching the sending constructor,
            // which encrypts without compressing.
            byte[] DecryptData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            Language = (DCLanguage)DecryptData[0];
            int Pos = 1;
            // Bytes 1 to 8 hold the user ID, so Pos moves from 1 to 9 and the user type is read
            // from index 9.
            byte[] arrUserIDBytes = DecryptData.Skip<byte>(1).Take(8).ToArray();
            this.UserID = BitConverter.ToUInt64(arrUserIDBytes, 0);
            Pos += arrUserIDBytes.Length;
            this.UserType = (DCUserType)DecryptData[Pos];   //user type
        }

        /// <summary>
        /// 用户权限业务获取Request数据包
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="UserID"></param>
        /// <param name="UserType"></param>
        public DCPacketEnGetUserRightsRequest(DCLanguage Language, ulong UserID, DCUserType UserType)
        {
            //1、先保存相关信息
            this.Language = Language;
            this.UserID = UserID;
            this.UserType = UserType;

            //二进制数组，先做数据的组装。
            List<byte> binData = new List<byte>();

            binData.Add((byte)Language);          //language type
            // BitConverter writes in the machine's byte order, so both ends must share that order
            // for the ID to round-trip.
            binData.AddRange(BitConverter.GetBytes(UserID));    //user id
            binData.Add((byte)UserType);                 //user type

            //将组装后的二进制进行加密
            byte[] binEncryptData = Utils.Security.DESUtil.Encrypt(binData.ToArray(), _EncryptKey);

            // The encrypted body is passed to Init under GetEnServiceList, the same command the
            // response class uses.
            Init(Communication.Packets.Base.DCPacket.GetIdentifer(), DCProtocolCommand.GetEnServiceList, (ushort)1, (ushort)0, binEncryptData.ToArray<byte>());
        }
    }
}
