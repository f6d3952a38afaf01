/*
 * Carries a registration request as a flat sequence: a language byte, a gender byte, then sixteen
 * UTF-8 strings, each followed by a zero byte except the last. One constructor builds that
 * sequence from its arguments, DES-encrypts it with a fixed key and passes it to Init under the
 * EnRegister command. The other takes received bytes, decrypts them and reads the fields back in
 * the same order. Unlike the two response packets alongside it, the request body is encrypted
 * without compression.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;

namespace Communication.Packets.Abroad
{
    //注册请求信息：登录注册请求信息
    public class DCPacketEnRegisterRequest : DCPacketRequest
    {

        public string Company;
        public string Account;
        public string Password;
        public string MachineKey;
        public string RealName;
        /// <summary>
        /// This default only matters until the byte-array constructor overwrites it from the second
        /// byte of the body.
        /// </summary>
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
        /// Same eight-byte DES key as the response packets; both constructors here use it, so
        /// building and parsing stay compatible only while it is unchanged.
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
        //解包请求
        public DCLanguage Language = DCLanguage.ENU;
        /// <summary>
        /// Parses a received body. After decryption, index starts at 2, past the language and
        /// gender bytes, and each string read advances it by its length plus one for the
        /// terminator.
        /// </summary>
        public DCPacketEnRegisterRequest(byte[] Data)
            : base(Data)
        {
            byte[] _Data = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            int index = 0;

            // The first two bytes are read without a length check, so the decrypted body must hold
            // at least two bytes.
            Language = (DCLanguage)_Data[0];
            Gender = (DCGender)_Data[1];
            index = 2;
            byte[] Value;
            //公司名称
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            this.Company = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //用户名
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            this.Account = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //密码
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            this.Password = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //硬件Key
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            this.MachineKey = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //姓名
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            this.RealName = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //标题
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                             .ToArray();
            this.Title = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //公司电话
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                            .ToArray();
            this.Telephone = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //手机
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                            .ToArray();
            this.Mobile = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //电子邮件
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                            .ToArray();
            this.Email = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                            .ToArray();
            this.Fax = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                                        .ToArray();
            this.Address = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                            .ToArray();
            this.Country = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                            .ToArray();
            this.City = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                            .ToArray();
            this.State = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                            .ToArray();
            this.RegisterIpAddr = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            // Department is the last field, and the builder writes no zero after it, so TakeWhile
            // ends at the end of the buffer instead of at a terminator. The index update after it
            // is not read again.
            Value = _Data.Skip(index).TakeWhile(value => value != 0)
                                            .ToArray();
            this.Department = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
        }
        /// <summary>
        /// 构造数据包
        /// </summary>
        public DCPacketEnRegisterRequest(DCLanguage Language, string Company, string UserName, string Password, string MachineKey, string RealName, DCGender Gender, string Title, string Telephone, string Mobile, string Email, string Fax, string Address, string Country, string City, string State, string RegisterIpAddr, string Department)
        {
            // Builds the plain body in a growing byte list. Null strings are written as empty, so
            // every field still gets its slot.
            List<byte> Data = new List<byte>();
            //语言类型
            Data.Add((byte)Language);
            //性别
            Data.Add((byte)Gender);
            //公司名称
            Data.AddRange(Encoding.UTF8.GetBytes(Company ?? ""));
            // A string containing U+0000 would encode a zero byte inside the field and split it,
            // shifting every field the parser reads after it.
            Data.Add(0);
            //UserName
            Data.AddRange(Encoding.UTF8.GetBytes(UserName ?? ""));
            Data.Add(0);
            //密码
            Data.AddRange(Encoding.UTF8.GetBytes(Password ?? ""));
            Data.Add(0);
            //硬件Key
            Data.AddRange(Encoding.UTF8.GetBytes(MachineKey ?? ""));
            Data.Add(0);
            //姓名
            Data.AddRange(Encoding.UTF8.GetBytes(RealName ?? ""));
            Data.Add(0);
            //标题
            Data.AddRange(Encoding.UTF8.GetBytes(Title ?? ""));
            Data.Add(0);
            //公司电话
            Data.AddRange(Encoding.UTF8.GetBytes(Telephone ?? ""));
            Data.Add(0);
            //手机
            Data.AddRange(Encoding.UTF8.GetBytes(Mobile ?? ""));
            Data.Add(0);
            //电子邮件
            Data.AddRange(Encoding.UTF8.GetBytes(Email ?? ""));
            Data.Add(0);
            //传真
            Data.AddRange(Encoding.UTF8.GetBytes(Fax ?? ""));
            Data.Add(0);
            //地址
            Data.AddRange(Encoding.UTF8.GetBytes(Address ?? ""));
            Data.Add(0);
            //国家
            Data.AddRange(Encoding.UTF8.GetBytes(Country ?? ""));
            Data.Add(0);
            //城市
            Data.AddRange(Encoding.UTF8.GetBytes(City ?? ""));
            Data.Add(0);
            //省份
            Data.AddRange(Encoding.UTF8.GetBytes(State ?? ""));
            Data.Add(0);
            //注册IP
            Data.AddRange(Encoding.UTF8.GetBytes(RegisterIpAddr ?? ""));
            Data.Add(0);
            //所属部门
            Data.AddRange(Encoding.UTF8.GetBytes(Department ?? ""));
            // No zero follows Department. The body goes straight to DES encryption with no
            // compression step before it.
            byte[] _Data = DESUtil.Encrypt(Data.ToArray(), _EncryptKey);
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnRegister, 1, 0, _Data.ToArray());

        }
    }
}
