/*
 * Carries the answer to a registration: a result code, user id and type, profile and administrator
 * contact strings, and a list of user-rights entries. Building goes through CreateBinaryData,
 * which copies most arguments into the fields, serialises them, compresses with CompressionUtil
 * and then encrypts with DESUtil. The constructors hand that result to Init under NewRegister. The
 * parsing constructor undoes the steps in reverse order, decrypting and then decompressing. It
 * then reads the fields back with a running Index in exactly the order CreateBinaryData wrote
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;

namespace Communication.Packets.User
{
    public class DCPacketNewRegisterResponse : DCPacketResponse
    {
        public string UserName;
        public string Name;
        public DCGender Gender;
        public string CompanyName;
        public string Title;
        public string AdminName;
        public string AdminPhone;
        public string AdminMobile;
        public string AdminEmail;
        public string TimeInterval;
        public string Department;
        /// <summary>
        /// Only the parsing constructor fills this list. CreateBinaryData serialises its UserRights
        /// argument without assigning this field, so on a built packet it stays null.
        /// </summary>
        public List<ProtocolUserRights> UserRights;

        /// <summary>
        /// This is the same key as the request packet uses; the peer must hold identical bytes for
        /// decryption to succeed.
        /// </summary>
        private byte[] _EncryptKey = Encoding.ASCII.GetBytes("CHANGEME");

        /// <summary>
        /// 构造函数
        /// </summary>
        public DCPacketNewRegisterResponse()
        {
        }

        /// <summary>
        /// 构造应答数据包
        /// </summary>
        public DCPacketNewRegisterResponse(DCResultCode ResultCode, DCUserType UserType)
        {
            // Short form for replies that carry no user: UserID 0, empty strings, Male gender and
            // an empty rights list. The empty list still writes a four-byte count of 0, so the
            // parser's count read has data.
            byte[] BinaryData = CreateBinaryData(ResultCode, 0, UserType, "", "", "", DCGender.Male, "", "", "", "", "", "", new List<ProtocolUserRights>(), "");
            Init(Communication.Packets.Base.DCPacket.GetIdentifer(), DCProtocolCommand.NewRegister, 1, 0, BinaryData);
        }


        /// <summary>
        /// Parameter order differs from the wire order: TimeInterval comes last here, but it is
        /// written before Department.
        /// </summary>
        public DCPacketNewRegisterResponse(DCResultCode ResultCode, ulong UserID, DCUserType UserType, string CompanyName, string UserName, string Name, DCGender Gender, string Title,string AdminName, string AdminPhone, string AdminMobile, string AdminEmail, string Department, List<ProtocolUserRights> UserRights, string TimeInterval)
        {
            byte[] BinaryData = CreateBinaryData(ResultCode, UserID, UserType, CompanyName, UserName, Name, Gender, Title, AdminName, AdminPhone, AdminMobile, AdminEmail, Department, UserRights, TimeInterval);
            Init(Communication.Packets.Base.DCPacket.GetIdentifer(), DCProtocolCommand.NewRegister, 1, 0, BinaryData);
        }

        /// <summary>
        /// 从二进制数据构造对象
        /// </summary>
        /// <param name="Data">二进制数据</param>
        public DCPacketNewRegisterResponse(byte[] Data)
            : base(Data)
        {
            // The list is created first so it exists even when the entry count is zero. The
            // payload is then decrypted before it is decompressed, the reverse of the
            // compress-then-encrypt order in CreateBinaryData.
            UserRights = new List<ProtocolUserRights>();
            //解密
            byte[] Decrypted = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            //解压
            byte[] UncompressedData = CompressionUtil.Decompress(Decrypted);
            // Fixed header: byte 0 is the result code, bytes 1–8 hold UserID in BitConverter's
            // platform byte order, and byte 9 is UserType. The strings therefore start at offset
            // 10.
            ResultCode = ((DCResultCode)UncompressedData[0]);

            int Index = 1;
            byte[] t = UncompressedData.Skip(Index).Take(8).ToArray();
            UserID = BitConverter.ToUInt64(t, 0);
            Index += t.Length;
            UserType = (DCUserType)UncompressedData[Index];
            Index += 1;
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            CompanyName = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            UserName = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Name = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            // Gender is a single byte with no terminator, matching the writer, so Index advances
            // by one only.
            t = UncompressedData.Skip(Index).Take(1).ToArray();
            Gender = (DCGender)t[0];
            Index += t.Length;
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Title = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            AdminName = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            AdminPhone = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            AdminMobile = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            AdminEmail = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            // TimeInterval is read before Department, matching the order in which CreateBinaryData
            // writes them.
            TimeInterval = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Department = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);


            // A four-byte Int32 entry count follows the last string terminator. If the count
            // claims more entries than the data holds, BitConverter throws once the offset passes
            // the end of the array.
            int count = BitConverter.ToInt32(UncompressedData, Index);
            Index += 4;

            for (int i = 0; i < count; i++)
            {
                ProtocolUserRights item = new ProtocolUserRights();
                // Each entry holds Name and ModuleId as zero-ended UTF-8, then an 8-byte category
                // id, one status byte and three 8-byte times: 33 fixed bytes. Example: Name "A"
                // with an empty ModuleId takes 2 + 1 + 33 = 36 bytes.
                t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
                item.Name = Encoding.UTF8.GetString(t);
                Index += (t.Length + 1);
                t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
                item.ModuleId = Encoding.UTF8.GetString(t);
                Index += (t.Length + 1);
                item.DCCategoryId = BitConverter.ToUInt64(UncompressedData, Index);
                Index += 8;
                t = UncompressedData.Skip(Index).Take(1).ToArray();
                // The status byte is cast to the enum without a range check.
                item.Status = (ProtocolUserRights.UserRightsStatus)t[0];
                Index += 1;
                item.ApplyTime = BitConverter.ToUInt64(UncompressedData, Index);
                Index += 8;
                item.ExpiryTime = BitConverter.ToUInt64(UncompressedData, Index);
                Index += 8;
                item.OpenTime = BitConverter.ToUInt64(UncompressedData, Index);
                Index += 8;
                this.UserRights.Add(item);
            }


        }

        /// <summary>
        /// Copies every argument except ResultCode and UserRights into the fields, then writes the
        /// layout the parsing constructor reads. Unlike in the request, the last string
        /// (Department) gets a trailing zero here. Null strings become empty, and a null UserRights
        /// list throws at the Count read.
        /// </summary>
        public byte[] CreateBinaryData(DCResultCode ResultCode, ulong UserID, DCUserType UserType, string CompanyName, string UserName, string Name, DCGender Gender, string Title, string AdminName, string AdminPhone, string AdminMobile, string AdminEmail, string Department, List<ProtocolUserRights> UserRights, string TimeInterval)
        {

            this.UserID = UserID;
            this.UserType = UserType;
            this.CompanyName = CompanyName;
            this.UserName = UserName;
            this.Name = Name;
            this.Gender = Gender;
            this.Title = Title;
            this.AdminName = AdminName;
            this.AdminPhone = AdminPhone;
            this.AdminMobile = AdminMobile;
            this.AdminEmail = AdminEmail;
            this.TimeInterval = TimeInterval;
            this.Department = Department;

            // BitConverter writes UserID, the entry count and the 8-byte values in the platform's
            // native byte order, so both ends must share that order.
            List<byte> ResponseData = new List<byte>();
            ResponseData.Add((byte)ResultCode);
            ResponseData.AddRange(BitConverter.GetBytes(UserID));
            ResponseData.Add((byte)UserType);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(CompanyName ?? ""));
            ResponseData.Add(0x00);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(UserName ?? ""));
            ResponseData.Add(0x00);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(Name ?? ""));
            ResponseData.Add(0x00);
            ResponseData.Add((byte)Gender);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(Title ?? ""));
            ResponseData.Add(0x00);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(AdminName ?? ""));
            ResponseData.Add(0x00);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(AdminPhone ?? ""));
            ResponseData.Add(0x00);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(AdminMobile ?? ""));
            ResponseData.Add(0x00);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(AdminEmail ?? ""));
            ResponseData.Add(0x00);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(TimeInterval ?? ""));
            ResponseData.Add(0x00);
            ResponseData.AddRange(Encoding.UTF8.GetBytes(Department ?? ""));
            ResponseData.Add(0x00);

            // The count goes out as a four-byte int ahead of the entries, so the reader knows how
            // many entries to parse.
            ResponseData.AddRange(BitConverter.GetBytes(UserRights.Count));
            for (int i = 0; i < UserRights.Count; i++)
            {
                ResponseData.AddRange(Encoding.UTF8.GetBytes(UserRights[i].Name ?? ""));
                ResponseData.Add(0x00);
                ResponseData.AddRange(Encoding.UTF8.GetBytes(UserRights[i].ModuleId ?? ""));
                ResponseData.Add(0x00);
                ResponseData.AddRange(BitConverter.GetBytes(UserRights[i].DCCategoryId));
                ResponseData.Add((byte)UserRights[i].Status);
                ResponseData.AddRange(BitConverter.GetBytes(UserRights[i].ApplyTime));
                ResponseData.AddRange(BitConverter.GetBytes(UserRights[i].ExpiryTime));
                ResponseData.AddRange(BitConverter.GetBytes(UserRights[i].OpenTime));
            }


            //压缩
            byte[] Compressed = CompressionUtil.Compress(ResponseData.ToArray());

            //加密
            byte[] Encrypted = DESUtil.Encrypt(Compressed, _EncryptKey);
            // The returned bytes are the compressed payload encrypted with the shared key; the
            // constructors pass them to Init unchanged.
            return Encrypted;

        }
    }
}
