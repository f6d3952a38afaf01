/*
 * Carries a registration request as one DES-encrypted payload. The building constructor packs a
 * language byte and a gender byte, then sixteen UTF-8 strings, each ended by a zero byte. It
 * encrypts those bytes with the fixed key and passes them to Init under the NewRegister command.
 * The parsing constructor lets the base class take the raw packet, decrypts this.Data with the
 * same key, and walks the fields in the same order with a running Index. Both constructors must
 * keep the field order identical, since nothing in the payload labels a field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;

namespace Communication.Packets.User
{
    public class DCPacketNewRegisterRequest : DCPacketRequest
    {
        /// <summary>
        /// Only the parsing constructor fills these public fields. The building constructor
        /// serialises its parameters without storing them here, so on a built packet they keep
        /// their defaults: CHS, Female and null strings.
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;
        public string Company;
        public string Account;
        public string Password;
        public string MachineKey;
        public string RealName;
        public DCGender Gender = DCGender.Female;
        public string Title;
        public string Telephone;
        public string Mobile;
        public string Email;
        public string Fax;
        public string Address;
        public string Country;
        public string City;
        public string State;
        public string RegisterIpAddr;
        public string Department;

        /// <summary>
        /// The same ASCII key bytes are used to decrypt in the parsing constructor and to encrypt
        /// in the building one. The peer must use identical bytes, or DESUtil cannot round-trip the
        /// payload.
        /// </summary>
        private byte[] _EncryptKey = Encoding.ASCII.GetBytes("CHANGEME");

        /// <summary>
        /// 从二进制数据构造对象
        /// </summary>
        /// <param name="Data">二进制数据</param>
        public DCPacketNewRegisterRequest(byte[] Data)
            : base(Data)
        {
            // Only decryption is applied here; the request payload is not compressed, unlike the
            // response. The decrypted bytes hold the field layout directly.
            byte[] UncompressedData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            int Index = 0;

            // The two leading bytes are cast straight to the enums with no range check, so any
            // byte value yields an enum value, defined or not.
            Language = (DCLanguage)UncompressedData[0];
            Gender = (DCGender)UncompressedData[1];
            Index = 2;
            // Each string is the run of bytes up to the next zero byte, and Index then skips the
            // string plus its terminator. Example: Company "AB" occupies bytes 2–3 with its zero
            // at byte 4, so Index becomes 2 + 2 + 1 = 5, where Account starts. An empty field is a
            // lone zero and decodes to "".
            byte[] t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Company = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            // Account receives the value that the building constructor takes as its UserName
            // parameter.
            Account = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Password = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            MachineKey = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            RealName = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Title = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Telephone = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Mobile = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Email = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Fax = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Address = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            Country = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            City = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            State = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            RegisterIpAddr = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);
            t = UncompressedData.Skip(Index).TakeWhile(value => value != 0x00).ToArray();
            // Department is last and the writer adds no zero after it, so here TakeWhile stops at
            // the end of the array instead. No later read uses the final Index update.
            Department = Encoding.UTF8.GetString(t);
            Index += (t.Length + 1);

        }
        /// <summary>
        /// 构建请求数据包
        /// </summary>
        public DCPacketNewRegisterRequest(DCLanguage Language, string Company, string UserName, string Password, string MachineKey, string RealName,
            DCGender Gender, string Title, string Telephone, string Mobile, string Email, string Fax, string Address, string Country,
            string City, string State, string RegisterIpAddr, string Department)
        {
            // Layout: byte 0 is the language, byte 1 the gender, then each string as UTF-8
            // followed by 0x00. Null arguments are written as empty strings, so they parse back as
            // "" rather than null. A string containing a U+0000 character would put a zero inside
            // its field and shift every later field on parse.
            List<byte> RequestData = new List<byte>();
            RequestData.Add((byte)Language);
            RequestData.Add((byte)Gender);
            RequestData.AddRange(Encoding.UTF8.GetBytes(Company ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(UserName ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(Password ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(MachineKey ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(RealName ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(Title ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(Telephone ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(Mobile ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(Email ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(Fax ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(Address ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(Country ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(City ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(State ?? ""));
            RequestData.Add(0x00);
            RequestData.AddRange(Encoding.UTF8.GetBytes(RegisterIpAddr ?? ""));
            RequestData.Add(0x00);
            // No terminator follows this last field; the parsing constructor relies on reaching
            // the end of the data.
            RequestData.AddRange(Encoding.UTF8.GetBytes(Department ?? ""));
            //加密
            byte[] Encrypted = DESUtil.Encrypt(RequestData.ToArray(), _EncryptKey);
            // The encrypted payload is handed to Init with a fresh identifier from
            // DCPacket.GetIdentifer and the NewRegister command.
            Init(Communication.Packets.Base.DCPacket.GetIdentifer(), DCProtocolCommand.NewRegister, 1, 0, Encrypted.ToArray());

        }
    }
}
