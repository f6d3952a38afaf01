/*
 * Builds and parses the encrypted body of a save-user-info request. The field constructor packs
 * fixed header bytes, then twelve UTF-8 strings separated by zero bytes. It DES-encrypts the
 * result with _EncryptKey and passes it to Init under the SaveUserInfo command. The byte-array
 * constructor decrypts this.Data with the same key and reads the fields back in the same order.
 * Any change to the layout must be made in both constructors together.
 */
namespace Communication.Packets.User
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Communication.Packets.Base;
    using Communication.Protocol;
    using Communication.Utils.Security;
    using Communication.Utils;

    /// <summary>
    /// 保存用户信息-客户端请求数据包
    /// </summary>
    public class DCPacketSaveUserInfoRequest : DCPacketRequest
    {
        /// <summary>
        /// 加密密钥
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 客户端语言类型
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public DCGender Gender = DCGender.Female;

        /// <summary>
        /// 传真
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// QQ号
        /// </summary>
        public string QQ { get; set; }

        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// 省市
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        public string PostCode { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        public string Department { get; set; }

        /// <summary>
        /// 职称
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">解密后的数据</param>
        public DCPacketSaveUserInfoRequest(Byte[] Data)
            : base(Data)
        {
            // this.Data is read after base(Data) has run, and decrypting with the key the other
            // constructor encrypts with restores the plain layout described below.
            byte[] bytesValue = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);

            int index = 0;
            // The fixed header is offset 0 language, 1 user type, 2 to 9 user ID and 10 gender; a
            // decrypted buffer shorter than 11 bytes throws on these reads.
            this.Language = (DCLanguage)bytesValue[0];
            this.UserType = (DCUserType)bytesValue[1];
            // BitConverter uses the machine's byte order here and in GetBytes, so both ends must
            // share that order for the ID to match.
            this.UserID = BitConverter.ToUInt64(bytesValue, 2);
            this.Gender = (DCGender)bytesValue[10];

            // Strings start at offset 11. Each read takes bytes up to the next zero, then steps
            // past the string and its terminator. For Name "Li" the bytes sit at 11 and 12 and the
            // zero at 13, so Fax starts at 14. An empty field is a lone zero and advances index by
            // one.
            index = 11;
            // If index has run past the end, Skip yields nothing and the field becomes an empty
            // string rather than throwing.
            var values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.Name = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.Fax = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.QQ = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            // The wire order is Country, City, State, which differs from the property declaration
            // order but matches the field constructor's write order.
            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.Country = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.City = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.State = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.PostCode = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.Address = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.Department = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.Title = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.Email = Encoding.UTF8.GetString(values);
            index += values.Length + 1;

            // Phone is the last field and carries no terminator, so TakeWhile stops at the end of
            // the array.
            values = bytesValue.Skip(index).TakeWhile((value, writer) => value != 0).ToArray();
            this.Phone = Encoding.UTF8.GetString(values);
            index += values.Length + 1;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Language">客户端语言类型</param>
        /// <param name="Name">姓名</param>
        /// <param name="Gender">性别</param>
        /// <param name="Fax">传真</param>
        /// <param name="QQ">QQ</param>
        /// <param name="Country">国家</param>
        /// <param name="City">城市</param>
        /// <param name="State">省份</param>
        /// <param name="PostCode">邮政编码</param>
        /// <param name="Address">地址</param>
        /// <param name="Department">部门</param>
        /// <param name="Title">职称</param>
        /// <param name="Email">邮箱</param>
        /// <param name="Phone">手机号</param>
        /// <param name="UserType">用户类型</param>
        /// <param name="UserID">用户ID</param>
        public DCPacketSaveUserInfoRequest(DCLanguage Language, String Name, DCGender Gender, String Fax, String QQ,
                                           String Country, String City, String State, String PostCode, String Address, String Department, String Title, String Email, String Phone,
                                           DCUserType UserType, UInt64 UserID)
        {
            // These header values are also kept on the object; they are encoded again into the
            // payload below.
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;

            // The layout is built byte for byte to match the parsing constructor. A null string is
            // written as empty, so it reads back as an empty string, not null.
            List<byte> bytes = new List<byte>();
            // 语言
            bytes.Add((byte)Language);
            // 用户类型
            bytes.Add((byte)UserType);
            // 用户ID
            bytes.AddRange(BitConverter.GetBytes(UserID));
            // 性别
            bytes.Add((byte)Gender);
            // 姓名
            bytes.AddRange(Encoding.UTF8.GetBytes(Name ?? ""));
            // The zero byte delimits the field. A string containing U+0000 also encodes to a zero
            // byte, which would split the field and shift every later one.
            bytes.Add(0);
            // 传真
            bytes.AddRange(Encoding.UTF8.GetBytes(Fax ?? ""));
            bytes.Add(0);
            // QQ
            bytes.AddRange(Encoding.UTF8.GetBytes(QQ ?? ""));
            bytes.Add(0);
            // Country
            bytes.AddRange(Encoding.UTF8.GetBytes(Country ?? ""));
            // Country is followed by City and then State; the parser depends on this exact
            // sequence.
            bytes.Add(0);
            // City
            bytes.AddRange(Encoding.UTF8.GetBytes(City ?? ""));
            bytes.Add(0);
            // State
            bytes.AddRange(Encoding.UTF8.GetBytes(State ?? ""));
            bytes.Add(0);
            // PostCode
            bytes.AddRange(Encoding.UTF8.GetBytes(PostCode ?? ""));
            bytes.Add(0);
            // Address
            bytes.AddRange(Encoding.UTF8.GetBytes(Address ?? ""));
            bytes.Add(0);
            // Department
            bytes.AddRange(Encoding.UTF8.GetBytes(Department ?? ""));
            bytes.Add(0);
            // Title
            bytes.AddRange(Encoding.UTF8.GetBytes(Title ?? ""));
            bytes.Add(0);
            // Email
            bytes.AddRange(Encoding.UTF8.GetBytes(Email ?? ""));
            bytes.Add(0);
            // Phone
            bytes.AddRange(Encoding.UTF8.GetBytes(Phone ?? ""));

            // Phone is appended without a trailing zero, because the parser reads it to the end of
            // the buffer. The finished layout is then DES-encrypted with _EncryptKey.
            byte[] encData = DESUtil.Encrypt(bytes.ToArray(), this._EncryptKey);

            // The encrypted bytes become the packet body under the SaveUserInfo command, with an
            // identifier taken from DCPacket.GetIdentifer.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.SaveUserInfo, 1, 0, encData.ToArray());
        }
    }
}
