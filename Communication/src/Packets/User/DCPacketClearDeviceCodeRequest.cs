/*
 * Builds and parses a ClearUserDeviceCode request that holds a language, a user ID and a user
 * type. The plain layout is 10 bytes: the language at index 0, the UInt64 user ID at indexes 1 to
 * 8 in the machine byte order used by BitConverter, and the user type at index 9. The whole thing
 * is DES-encrypted without compression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.User;
using Communication.Utils.Security;
using Communication.Protocol;

namespace Communication.Packets.User
{
    public class DCPacketClearDeviceCodeRequest : Base.DCPacketRequest
    {
        /// <summary>
        /// 解密Key
        /// </summary>
        private byte[] _EncryptKey = { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };


        public DCLanguage Language = DCLanguage.CHS;

        public DCPacketClearDeviceCodeRequest(byte[] Data)
            : base(Data)
        {
            byte[] result = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            Language = (DCLanguage)result[0];

            int tempIndex = 1;

            // If fewer than 8 bytes remain here, ToUInt64 below throws an ArgumentException.
            byte[] cPUHardDiskIDBytes = result.Skip(1).Take(8).ToArray();

            UserID = BitConverter.ToUInt64(cPUHardDiskIDBytes, 0);
            // This moves tempIndex from 1 to 9, the position of the user-type byte.
            tempIndex += cPUHardDiskIDBytes.Length;

            UserType = (DCUserType)result[tempIndex];
        }

        public DCPacketClearDeviceCodeRequest(DCLanguage Language, UInt64 UserID, DCUserType UserType)
        {
            this.Language = Language;
            this.UserID = UserID;
            this.UserType = UserType;

            List<byte> result = new List<byte>();

            result.Add((byte)Language);
            result.AddRange(BitConverter.GetBytes(UserID));
            result.Add((byte)UserType);

            byte[] Data = DESUtil.Encrypt(result.ToArray(), _EncryptKey);

            Init(Base.DCPacket.GetIdentifer(), DCProtocolCommand.ClearUserDeviceCode, 0x01, 0x00, Data.ToArray());

        }
    }
}
