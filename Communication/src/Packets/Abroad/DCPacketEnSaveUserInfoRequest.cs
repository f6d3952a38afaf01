/*
 * Builds and parses the packet that carries a user's profile for the save-user-info command. One
 * constructor lays the values out as a fixed header (language, user type, 8-byte user ID, gender)
 * followed by twelve zero-terminated UTF-8 strings, encrypts that with DES under the class's key
 * and passes it to Init. The other constructor takes received bytes, lets the base class expose
 * the payload as Data, decrypts it with the same key and reads the fields back in the same order.
 * Each string is identified by its position alone, so both constructors must keep the field order
 * identical.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Abroad
{
    public class DCPacketEnSaveUserInfoRequest : DCPacketRequest
    {
        #region Properties

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public string Fax
        {
            get => _fax;
            set => _fax = value;
        }

        public string QQ
        {
            get => _qq;
            set => _qq = value;
        }

        public string Country
        {
            get => _country;
            set => _country = value;
        }

        public string State
        {
            get => _state;
            set => _state = value;
        }

        public string City
        {
            get => _city;
            set => _city = value;
        }

        public string PostCode
        {
            get => _postCode;
            set => _postCode = value;
        }

        public string Address
        {
            get => _address;
            set => _address = value;
        }

        public string Department
        {
            get => _department;
            set => _department = value;
        }

        public string Title
        {
            get => _title;
            set => _title = value;
        }

        public string Email
        {
            get => _email;
            set => _email = value;
        }

        public string Phone
        {
            get => _phone;
            set => _phone = value;
        }
        #endregion

        #region Public Fields
        /// <summary>
        /// Hold these defaults until a constructor overwrites Language; the byte[] constructor also
        /// overwrites Gender from the payload.
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;
        public DCGender Gender = DCGender.Female;
        #endregion

        #region Methods
        /// <summary>
        /// 传入数据构造
        /// </summary>
        public DCPacketEnSaveUserInfoRequest(byte[] Data) : base(Data)
        {
            // Decrypt before any parsing, because the payload stored by the other constructor is
            // ciphertext, not the plain layout.
            byte[] mBuffer = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            int mPosition = 0;
            this.Language = (DCLanguage)mBuffer[0];
            this.UserType = (DCUserType)mBuffer[1];
            // Bytes 2 to 9 hold the user ID in BitConverter's host byte order, matching how the
            // encoder wrote it, so byte 10 is the gender.
            this.UserID = BitConverter.ToUInt64(mBuffer, 2);
            this.Gender = (DCGender)mBuffer[10];
            // Strings start right after the 11-byte header.
            mPosition = 11;
            // 姓名
            byte[] mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.Name = Encoding.UTF8.GetString(mArray);
            // Step past the string and its terminator. For example, Name "Li" occupies bytes 11
            // and 12 with a zero at 13, so mPosition becomes 11 + 2 + 1 = 14, where Fax begins.
            mPosition += mArray.Length + 1;
            // 传真
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.Fax = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // QQ
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.QQ = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // 国家
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.Country = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // 城市
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.City = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // 省
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.State = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // 邮政编码
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.PostCode = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // 地址
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.Address = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // 工作部门
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.Department = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // 职位
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.Title = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // 邮箱地址
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            this.Email = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
            // 联系电话
            mArray = mBuffer.Skip(mPosition).TakeWhile((value, index) => value != 0).ToArray();
            // Phone is read until a zero or the end of the buffer, because the encoder writes no
            // terminator after it.
            this.Phone = Encoding.UTF8.GetString(mArray);
            mPosition += mArray.Length + 1;
        }

        /// <summary>
        /// Build an outgoing packet from individual values; null strings are encoded as empty ones.
        /// </summary>
        public DCPacketEnSaveUserInfoRequest(DCLanguage Language, string Name, DCGender Gender, string Fax, string QQ, string Country, string City, string State, string PostCode, string Address, string Department, string Title, string Email, string Phone, DCUserType UserType, ulong UserID)
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            // Collect the plain payload here so that it can be encrypted as one block once every
            // field is appended.
            List<byte> result = new List<byte>();
            // 1.语言
            result.Add((byte)Language);
            // 2.用户类型
            result.Add((byte)UserType);
            // 3.用户ID
            result.AddRange(BitConverter.GetBytes(UserID));
            // 4.性别
            result.Add((byte)Gender);
            // 5.姓名
            result.AddRange(Encoding.UTF8.GetBytes(Name ?? ""));
            // The zero terminator is what the parser scans for, so a string containing the
            // character U+0000 would split early and shift every later field.
            result.Add(0);
            // 6.传真
            result.AddRange(Encoding.UTF8.GetBytes(Fax ?? ""));
            result.Add(0);
            // 7.QQ
            result.AddRange(Encoding.UTF8.GetBytes(QQ ?? ""));
            result.Add(0);
            // 8.国家
            result.AddRange(Encoding.UTF8.GetBytes(Country ?? ""));
            result.Add(0);
            // 9.城市
            result.AddRange(Encoding.UTF8.GetBytes(City ?? ""));
            result.Add(0);
            // 10.省
            result.AddRange(Encoding.UTF8.GetBytes(State ?? ""));
            result.Add(0);
            // 11.邮政编码
            result.AddRange(Encoding.UTF8.GetBytes(PostCode ?? ""));
            result.Add(0);
            // 12.地址
            result.AddRange(Encoding.UTF8.GetBytes(Address ?? ""));
            result.Add(0);
            // 13.工作部门
            result.AddRange(Encoding.UTF8.GetBytes(Department ?? ""));
            result.Add(0);
            // 14.职位
            result.AddRange(Encoding.UTF8.GetBytes(Title ?? ""));
            result.Add(0);
            // 15.邮箱地址
            result.AddRange(Encoding.UTF8.GetBytes(Email ?? ""));
            result.Add(0);
            // 16.联系电话
            result.AddRange(Encoding.UTF8.GetBytes(Phone ?? ""));
            // Phone is appended without a terminator, leaving the end of the buffer to mark its
            // end; the whole plain payload is then encrypted with the same key the parser uses.
            byte[] mBuffer = DESUtil.Encrypt(result.ToArray(), _EncryptKey);
            // The ciphertext becomes the packet payload under a fresh identifier from
            // DCPacket.GetIdentifer and the EnSaveUserInfo command.
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnSaveUserInfo, 1, 0, mBuffer.ToArray());
        }
        #endregion

        #region Private Fields
        private string _name;
        private string _fax;
        private string _qq;
        private string _country;
        private string _state;
        private string _city;
        private string _postCode;
        private string _address;
        private string _department;
        private string _title;
        private string _email;
        private string _phone;
        /// <summary>
        /// Both constructors share this 8-byte DES key, so packets encrypted under one key cannot
        /// be parsed after it changes.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        #endregion
    }
}
