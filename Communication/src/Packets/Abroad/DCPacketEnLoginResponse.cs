/*
 * Carries a login result code, a full user profile and a list of rights records between peers.
 * CreateBinaryData stores the values in the fields and then writes them in a fixed order: single
 * bytes, BitConverter integers, zero-terminated UTF-8 strings, and a counted list of rights
 * records. It then compresses the bytes with CompressionUtil and encrypts them with DESUtil. The
 * byte-array constructor reverses this by decrypting, decompressing, and reading each field at a
 * running Offset in exactly the same order. Any change to the layout on one side must therefore be
 * mirrored on the other.
 */
namespace Communication.Packets.Abroad
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Communication.Packets.Base;
    using Communication.Protocol;
    using Communication.DataModels;
    using Communication.Utils;
    using Communication.Utils.Security;

    public class DCPacketEnLoginResponse : DCPacketResponse
    {
        /// <summary>
        /// This key encrypts in CreateBinaryData and decrypts in the parsing constructor, so both
        /// peers must hold the same bytes.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 1, 2, 3, 4, 5, 6, 7, 8 };

        public string UserName;
        public string Name;
        public DCGender Gender;
        public string CompanyName;
        public string Title;
        public string UserPhone;
        public string UserMobile;

        public string UserEmail;

        public long RegisterTime;

        public string AdminName;
        public string AdminPhone;
        public string AdminMobile;
        public string AdminEmail;
        /// <summary>
        /// No constructor takes this value as an argument. CreateBinaryData writes whatever this
        /// field holds, which is this default unless it is changed, and the parsing constructor
        /// overwrites it with the received string.
        /// </summary>
        public string AdminQQ = "100000001";
        public string TimeInterval;
        public int Status;
        public string Fax;
        public string Country;
        public string State;
        public string City;
        public string Address;
        public string Department;
        public string UserQQ;

        /// <summary>
        /// The parsing constructor sets this to a new list, and CreateBinaryData sets it to the
        /// caller's list. The parameterless constructor leaves it null.
        /// </summary>
        public List<ProtocolUserRights> UserRights;

        /// <summary>
        /// This constructor calls no Init and builds no payload, so every field keeps its default.
        /// </summary>
        public DCPacketEnLoginResponse()
        {
        }

        /// <summary>
        /// Sends a reply in which only ResultCode and UserType carry meaning. UserID, RegisterTime
        /// and Status are zero, every string argument is empty, and the rights count is written as
        /// zero.
        /// </summary>
        public DCPacketEnLoginResponse(DCResultCode ResultCode, DCUserType UserType)
        {
            byte[] data = this.CreateBinaryData(ResultCode, (UInt64)0, UserType, "", "", "", DCGender.Male, "", "", "", "", "", "", "", "", "", (Int64)0, (int)0, "", "", "", "", "", "", "", new List<ProtocolUserRights>());
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnLogin, 1, 0, data);
        }

        /// <summary>
        /// The arguments follow the wire order, except that AdminQQ is taken from the field and
        /// written between UserEmail and RegisterTime.
        /// </summary>
        public DCPacketEnLoginResponse(DCResultCode ResultCode, UInt64 UserID, DCUserType UserType, string CompanyName, string UserName, string Name, DCGender Gender, string Title, string AdminName, string AdminPhone, string AdminMobile, string AdminEmail, string TimeInterval, string UserPhone, string UserMobile, string UserEmail, Int64 RegisterTime, int Status, string Fax, string Country, string State, string City, string Address, string Department, string UserQQ, List<ProtocolUserRights> UserRights)
        {
            byte[] data = this.CreateBinaryData(ResultCode, UserID, UserType, CompanyName, UserName, Name, Gender, Title, AdminName, AdminPhone, AdminMobile, AdminEmail, TimeInterval, UserPhone, UserMobile, UserEmail, RegisterTime, Status, Fax, Country, State, City, Address, Department, UserQQ, UserRights);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnLogin, 1, 0, data);
        }

        /// <summary>
        /// Expects a payload in exactly the layout CreateBinaryData writes. A short or truncated
        /// buffer makes an index or BitConverter read throw.
        /// </summary>
        public DCPacketEnLoginResponse(Byte[] Data)
            : base(Data)
        {
            UserRights = new List<ProtocolUserRights>();

            Byte[] decipheredBytes = DESUtil.Decrypt(base.Data.ToArray(), _EncryptKey);

            // Decompression has to come after decryption, because the sender compressed the bytes
            // before encrypting them.
            decipheredBytes = CompressionUtil.Decompress(decipheredBytes);

            this.ResultCode = (DCResultCode)decipheredBytes[0];

            int Offset = 1;

            // UserID is the 8 bytes after the result code. On a short buffer Take(8) returns fewer
            // bytes, and ToUInt64 then throws.
            Byte[] b_value = decipheredBytes.Skip(Offset).Take(8).ToArray();
            this.UserID = BitConverter.ToUInt64(b_value, 0);
            Offset += b_value.Length;

            this.UserType = (DCUserType)decipheredBytes[Offset];
            Offset += 1;

            // Each string is read up to its zero terminator, and Offset then skips the string plus
            // that terminator. For example, with CompanyName "abc", Offset moves from 10 (1 result
            // + 8 ID + 1 type) to 14.
            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.CompanyName = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.UserName = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.Name = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            // Gender is a single byte with no terminator, so Offset advances by exactly 1.
            b_value = decipheredBytes.Skip(Offset).Take(1).ToArray();
            this.Gender = (DCGender)b_value[0];
            Offset += b_value.Length;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.Title = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.AdminName = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.AdminPhone = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.AdminMobile = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.AdminEmail = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.TimeInterval = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.UserPhone = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.UserMobile = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.UserEmail = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            // AdminQQ sits here on the wire, after UserEmail and before the fixed-width
            // RegisterTime.
            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.AdminQQ = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            // RegisterTime (8 bytes) and Status (4 bytes) are fixed-width and are read straight
            // from Offset. BitConverter uses the machine's byte order, so both ends must share
            // that order.
            this.RegisterTime = BitConverter.ToInt64(decipheredBytes, Offset);
            Offset += 8;

            this.Status = BitConverter.ToInt32(decipheredBytes, Offset);
            Offset += 4;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.Fax = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.Country = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.State = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.City = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.Address = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.Department = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.UserQQ = Encoding.UTF8.GetString(b_value);
            Offset += b_value.Length + 1;

            // The rights count is a 4-byte integer. A value of zero or less skips the loop and
            // leaves UserRights empty.
            int rightsCount = BitConverter.ToInt32(decipheredBytes, Offset);
            Offset += 4;

            // Each record holds Name and ModuleId as zero-terminated strings, followed by
            // DCCategoryId (8 bytes), Status (1 byte), and ApplyTime, ExpiryTime and OpenTime (8
            // bytes each). That is 33 fixed bytes plus the two strings and their terminators.
            for (int i = 0; i < rightsCount; i++)
            {
                ProtocolUserRights userRights = new ProtocolUserRights();

                b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
                userRights.Name = Encoding.UTF8.GetString(b_value);
                Offset += b_value.Length + 1;

                b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
                userRights.ModuleId = Encoding.UTF8.GetString(b_value);
                Offset += b_value.Length + 1;

                userRights.DCCategoryId = BitConverter.ToUInt64(decipheredBytes, Offset);
                Offset += 8;

                b_value = decipheredBytes.Skip(Offset).Take(1).ToArray();
                userRights.Status = (ProtocolUserRights.UserRightsStatus)b_value[0];
                Offset += 1;

                userRights.ApplyTime = BitConverter.ToUInt64(decipheredBytes, Offset);
                Offset += 8;

                userRights.ExpiryTime = BitConverter.ToUInt64(decipheredBytes, Offset);
                Offset += 8;

                userRights.OpenTime = BitConverter.ToUInt64(decipheredBytes, Offset);
                Offset += 8;

                UserRights.Add(userRights);
            }

        }

        /// <summary>
        /// Besides returning the payload, this copies every value into the instance fields, so the
        /// sending object reads back what it sent. ResultCode is the exception: it is written to
        /// the payload but not assigned to a field here.
        /// </summary>
        public byte[] CreateBinaryData(DCResultCode ResultCode, UInt64 UserID, DCUserType UserType, string CompanyName, string UserName, string Name, DCGender Gender, string Title, string AdminName, string AdminPhone, string AdminMobile, string AdminEmail, string TimeInterval, string UserPhone, string UserMobile, string UserEmail, Int64 RegisterTime, int Status, string Fax, string Country, string State, string City, string Address, string Department, string UserQQ, List<ProtocolUserRights> UserRights)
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
            this.UserPhone = UserPhone;
            this.UserMobile = UserMobile;
            this.UserEmail = UserEmail;
            this.RegisterTime = RegisterTime;
            this.Status = Status;
            this.Fax = Fax;
            this.Country = Country;
            this.State = State;
            this.City = City;
            this.Address = Address;
            this.Department = Department;
            this.UserQQ = UserQQ;
            // The caller's list is kept, not copied. A null list makes the Count read below throw.
            this.UserRights = UserRights;

            List<byte> list = new List<byte>();
            list.Add((byte)ResultCode);
            list.AddRange(BitConverter.GetBytes(UserID));
            list.Add((byte)UserType);
            // Null strings are written as empty. A string must not contain the NUL character,
            // because the reader stops at the first zero byte and every later field would then be
            // misread.
            list.AddRange(Encoding.UTF8.GetBytes(CompanyName ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(UserName ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(Name ?? ""));
            list.Add((byte)0);
            // Gender is written with no terminator, which matches the single-byte read in the
            // parser.
            list.Add((byte)Gender);
            list.AddRange(Encoding.UTF8.GetBytes(Title ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(AdminName ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(AdminPhone ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(AdminMobile ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(AdminEmail ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(TimeInterval ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(UserPhone ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(UserMobile ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(UserEmail ?? ""));
            list.Add((byte)0);
            // There is no AdminQQ parameter, so this writes the instance field.
            list.AddRange(Encoding.UTF8.GetBytes(AdminQQ ?? ""));
            list.Add((byte)0);
            // These fixed widths, 8 bytes for RegisterTime and 4 for Status, must match the
            // parser's advances of 8 and 4.
            list.AddRange(BitConverter.GetBytes(RegisterTime));
            list.AddRange(BitConverter.GetBytes(Status));
            list.AddRange(Encoding.UTF8.GetBytes(Fax ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(Country ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(State ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(City ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(Address ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(Department ?? ""));
            list.Add((byte)0);
            list.AddRange(Encoding.UTF8.GetBytes(UserQQ ?? ""));
            list.Add((byte)0);

            // The count is written as a 4-byte integer before the records, so the parser knows how
            // many records to read.
            list.AddRange(BitConverter.GetBytes((Int32)UserRights.Count));
            for (int i = 0; i < UserRights.Count; i++)
            {
                list.AddRange(Encoding.UTF8.GetBytes(UserRights[i].Name ?? ""));
                list.Add((byte)0);
                list.AddRange(Encoding.UTF8.GetBytes(UserRights[i].ModuleId ?? ""));
                list.Add((byte)0);

                list.AddRange(BitConverter.GetBytes(UserRights[i].DCCategoryId));
                // The rights status is narrowed to one byte, and the parser reads exactly one byte
                // back.
                list.Add((byte)UserRights[i].Status);
                list.AddRange(BitConverter.GetBytes(UserRights[i].ApplyTime));
                list.AddRange(BitConverter.GetBytes(UserRights[i].ExpiryTime));
                list.AddRange(BitConverter.GetBytes(UserRights[i].OpenTime));
            }

            // The bytes are compressed first and encrypted second, and the parsing constructor
            // undoes these steps in reverse order.
            Byte[] compressed = CompressionUtil.Compress(list.ToArray());
            byte[] encrypted = DESUtil.Encrypt(compressed, _EncryptKey);
            return encrypted;
        }
    }
}
