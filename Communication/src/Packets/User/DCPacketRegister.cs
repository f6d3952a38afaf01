/*
 * Encodes and decodes the payloads of a registration exchange. The request carries a customer's
 * account and contact details. The response carries the resulting user record and a list of
 * rights. Each type has value constructors that build a payload and pass it to Init, and a
 * constructor taking raw bytes that hands them to the base class and then parses this.Data.
 * Payloads are fixed-width numbers plus UTF-8 strings each ended by a zero byte, read back in
 * exactly the order they were written; request payloads are only DES-encrypted, while response
 * payloads are compressed and then encrypted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils.Security;
using Communication.DataModels;
using Communication.Utils;

namespace Communication.Packets.User
{
    /// <summary>
    /// 客户注册协议
    /// </summary>
    public class DCPacketRegisterRequest : DCPacketRequest
    {
        /// <summary>
        /// 公司全称
        /// </summary>
        public string Company;
        /// <summary>
        /// 帐号
        /// </summary>
        public string Account;
        /// <summary>
        /// 密码
        /// </summary>
        public string Password;
        /// <summary>
        /// 计算机实例Key
        /// </summary>
        public string MachineKey;
        /// <summary>
        /// 客户姓名
        /// </summary>
        public string RealName;
        /// <summary>
        /// 职位
        /// </summary>
        public string Title;
        /// <summary>
        /// 联系电话
        /// </summary>
        public string Telephone;
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile;
        /// <summary>
        /// Email邮箱地址
        /// </summary>
        public string Email;
        /// <summary>
        /// 传真号码
        /// </summary>
        public string Fax;
        /// <summary>
        /// 地址
        /// </summary>
        public string Address;
        /// <summary>
        /// 国家
        /// </summary>
        public string Country;
        /// <summary>
        /// 城市
        /// </summary>
        public string City;
        /// <summary>
        /// 省份/州
        /// </summary>
        public string State;
        /// <summary>
        /// 会员注册IP
        /// </summary>
        public string RegisterIpAddr;

        /// <summary>
        /// Key given to DESUtil both when building and when parsing request payloads; both ends
        /// must use the same bytes for the round trip to recover the plaintext.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// These defaults last only until the byte constructor overwrites them from the first two
        /// plaintext bytes.
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;
        public DCGender Gender = DCGender.Female;
        public DCPacketRegisterRequest(byte[] Data)
            : base(Data)
        {
            // Decrypts what the base constructor stored in Data; every offset below indexes into
            // this plaintext, not the wire bytes.
            var data = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            int startIndex = 0;

            // Plaintext layout: byte 0 language, byte 1 gender, then fifteen UTF-8 strings in the
            // order the value constructor writes them; fewer than two bytes makes these indexers
            // throw.
            this.Language = (DCLanguage)data[0];
            this.Gender = (DCGender)data[1];
            startIndex = 2;
            // TakeWhile collects bytes up to but not including the next zero, and startIndex then
            // skips the string plus its terminator. For example, Company "ABC" at offsets 2..4
            // with a zero at 5 gives a 3-byte buffer and startIndex 2+3+1=6. A string containing
            // U+0000 encodes to a zero byte, ends early and shifts every later field.
            var buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Company = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Account = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Password = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.MachineKey = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.RealName = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Title = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Telephone = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Mobile = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Email = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Fax = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Address = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Country = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.City = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.State = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
            // The final string has no terminator on the wire, so TakeWhile stops at the end of the
            // data instead; if the data runs out sooner, Skip past the end yields empty buffers
            // and the remaining fields become "".
            buffer = data.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.RegisterIpAddr = Encoding.UTF8.GetString(buffer); startIndex += buffer.Length + 1;
        }
        /// <summary>
        /// The parameters shadow the same-named fields, so this constructor writes them only into
        /// the payload and leaves the instance fields at their defaults; UserName fills the slot
        /// the byte constructor reads back as Account.
        /// </summary>
        public DCPacketRegisterRequest(DCLanguage Language, string Company, string UserName, string Password, string MachineKey, string RealName, DCGender Gender, string Title, string Telephone, string Mobile, string Email, string Fax,
            string Address, string Country, string City, string State, string RegisterIpAddr)
        {
            var buffer = new List<byte>();
            buffer.Add((byte)Language);
            buffer.Add((byte)Gender);
            // A null string is written as empty, so it occupies just its zero terminator and
            // decodes as "".
            buffer.AddRange(Encoding.UTF8.GetBytes(Company ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(UserName ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(Password ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(MachineKey ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(RealName ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(Title ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(Telephone ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(Mobile ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(Email ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(Fax ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(Address ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(Country ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(City ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(State ?? "")); buffer.Add(0);
            // No zero follows this last string; the reader relies on reaching the end of the data.
            buffer.AddRange(Encoding.UTF8.GetBytes(RegisterIpAddr ?? ""));
            // The whole payload is encrypted as one block before Init, matching the single Decrypt
            // call in the byte constructor.
            var data = DESUtil.Encrypt(buffer.ToArray(), _EncryptKey);
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.Register, 0x1, 0x0000, data.ToArray());
        }
    }

    /// <summary>
    /// 客户注册响应
    /// </summary>
    public class DCPacketRegisterResponse : DCPacketResponse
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
        /// <summary>
        /// Filled only by the byte constructor; CreateBinaryData serializes its argument without
        /// storing it here.
        /// </summary>
        public List<ProtocolUserRights> UserRights;

        /// <summary>
        /// Shared by CreateBinaryData and the byte constructor, so encode and decode agree on the
        /// key.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        public DCPacketRegisterResponse()
        {
        }
        /// <summary>
        /// Short form for results with no user data: UserID 0, all strings empty, Male, and an
        /// empty rights list, still encoded in the full layout so the byte constructor can parse
        /// it.
        /// </summary>
        public DCPacketRegisterResponse(DCResultCode ResultCode, DCUserType UserType)
        {
            var buffer = CreateBinaryData(ResultCode, 0, UserType, "", "", "", DCGender.Male, "", "", "", "", "", new List<ProtocolUserRights>(), "");
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.Login, 0x1, 0x0000, buffer);
        }
        public DCPacketRegisterResponse(DCResultCode ResultCode, ulong UserID, DCUserType UserType, string CompanyName, string UserName, string Name, DCGender Gender, string Title, string AdminName, string AdminPhone, string AdminMobile,
            string AdminEmail, List<ProtocolUserRights> UserRights, string TimeInterval)
        {
            var buffer = CreateBinaryData(ResultCode, UserID, UserType, CompanyName, UserName, Name, Gender, Title, AdminName, AdminPhone, AdminMobile, AdminEmail, UserRights, TimeInterval);
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.Login, 0x1, 0x0000, buffer);
        }
        public DCPacketRegisterResponse(byte[] Data):base(Data)
        {
            UserRights = new List<ProtocolUserRights>();
            // Decoding reverses CreateBinaryData step by step: decrypt first, then decompress,
            // since compression was applied before encryption.
            var buffer = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            buffer = CompressionUtil.Decompress(buffer);
            // Layout: byte 0 result code, bytes 1..8 UserID, byte 9 user type, then strings
            // starting at offset 10.
            this.ResultCode = (DCResultCode)buffer[0];
            int startIndex = 1;
            // BitConverter uses the machine's byte order, the same order GetBytes produced on the
            // sending side, so both ends must share endianness.
            var data = buffer.Skip(startIndex).Take(8).ToArray();
            this.UserID = BitConverter.ToUInt64(data, 0); startIndex += data.Length;
            this.UserType = (DCUserType)buffer[startIndex]; startIndex += 1;
            data = buffer.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.CompanyName = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
            data = buffer.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.UserName = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
            data = buffer.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Name = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
            // Gender sits as one raw byte between Name and Title with no terminator, so startIndex
            // advances by exactly one here.
            data = buffer.Skip(startIndex).Take(1).ToArray();
            this.Gender = (DCGender)data[0];
            startIndex += data.Length;
            data = buffer.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.Title = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
            data = buffer.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.AdminName = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
            data = buffer.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.AdminPhone = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
            data = buffer.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.AdminMobile = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
            data = buffer.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.AdminEmail = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
            data = buffer.Skip(startIndex).TakeWhile((value, index) => value != 0).ToArray();
            this.TimeInterval = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;

            // The Int32 rights count follows the TimeInterval terminator; ToInt32 throws if fewer
            // than four bytes remain, and a count of zero or below skips the loop.
            var count = BitConverter.ToInt32(buffer, startIndex); startIndex += 4;
            for (int index = 0; index < count; index++)
            {
                ProtocolUserRights item = new ProtocolUserRights();
                // Each right is two zero-terminated strings followed by 33 fixed bytes: 8 for
                // DCCategoryId, 1 for Status and 8 each for the three times. For example, Name "A"
                // and ModuleId "B" take 4 bytes, so that right occupies 37 bytes.
                data = buffer.Skip(startIndex).TakeWhile((value, i) => value != 0).ToArray();
                item.Name = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
                data = buffer.Skip(startIndex).TakeWhile((value, i) => value != 0).ToArray();
                item.ModuleId = Encoding.UTF8.GetString(data); startIndex += data.Length + 1;
                // ToUInt64 reads in place at startIndex and throws if fewer than eight bytes
                // remain, unlike the Skip/TakeWhile string reads.
                item.DCCategoryId = BitConverter.ToUInt64(buffer, startIndex); startIndex += 8;
                data = buffer.Skip(startIndex).Take(1).ToArray();
                item.Status = (ProtocolUserRights.UserRightsStatus)data[0];
                startIndex += 1;
                item.ApplyTime = BitConverter.ToUInt64(buffer, startIndex); startIndex += 8;
                item.ExpiryTime = BitConverter.ToUInt64(buffer, startIndex); startIndex += 8;
                item.OpenTime = BitConverter.ToUInt64(buffer, startIndex); startIndex += 8;
                this.UserRights.Add(item);
            }
        }
        /// <summary>
        /// Stores the user fields on this instance as well as serializing them, so a sending
        /// instance exposes what it sent; ResultCode goes only into the payload. UserRights must be
        /// non-null because its Count is read.
        /// </summary>
        public byte[] CreateBinaryData(DCResultCode ResultCode, ulong UserID, DCUserType UserType, string CompanyName, string UserName, string Name, DCGender Gender, string Title, string AdminName, string AdminPhone, string AdminMobile,
            string AdminEmail, List<ProtocolUserRights> UserRights, string TimeInterval)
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
            var buffer = new List<byte>();
            buffer.Add((byte)ResultCode);
            // UserID is written as eight bytes, matching the Take(8) and ToUInt64 read in the byte
            // constructor.
            buffer.AddRange(BitConverter.GetBytes(UserID));
            buffer.Add((byte)UserType);
            buffer.AddRange(Encoding.UTF8.GetBytes(CompanyName ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(UserName ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(Name ?? "")); buffer.Add(0);
            // Gender is written as a bare byte without a terminator, matching the single-byte read
            // between Name and Title.
            buffer.Add((byte)Gender);
            buffer.AddRange(Encoding.UTF8.GetBytes(Title ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(AdminName ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(AdminPhone ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(AdminMobile ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(AdminEmail ?? "")); buffer.Add(0);
            buffer.AddRange(Encoding.UTF8.GetBytes(TimeInterval ?? "")); buffer.Add(0);
            // The count goes out as a four-byte Int32 because UserRights.Count is an int, matching
            // the ToInt32 read on decode.
            buffer.AddRange(BitConverter.GetBytes(UserRights.Count));
            for (int index = 0; index < UserRights.Count; index++)
            {
                buffer.AddRange(Encoding.UTF8.GetBytes(UserRights[index].Name ?? "")); buffer.Add(0);
                buffer.AddRange(Encoding.UTF8.GetBytes(UserRights[index].ModuleId ?? "")); buffer.Add(0);
                buffer.AddRange(BitConverter.GetBytes(UserRights[index].DCCategoryId));
                buffer.Add((byte)UserRights[index].Status);
                // Each time is cast to ulong so it always takes eight bytes, matching the ToUInt64
                // reads and the fixed 33-byte tail per right.
                buffer.AddRange(BitConverter.GetBytes((ulong)UserRights[index].ApplyTime));
                buffer.AddRange(BitConverter.GetBytes((ulong)UserRights[index].ExpiryTime));
                buffer.AddRange(BitConverter.GetBytes((ulong)UserRights[index].OpenTime));
            }
            // Compression comes before encryption, so the byte constructor must decrypt before it
            // decompresses.
            var data = CompressionUtil.Compress(buffer.ToArray());

            // The encrypted bytes are the complete payload that the value constructors pass to
            // Init.
            var encrypt = DESUtil.Encrypt(data, _EncryptKey);

            return encrypt;
        }
    }
}
