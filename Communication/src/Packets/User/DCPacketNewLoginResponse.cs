/*
 * Builds and parses the body of the NewLogin reply packet. The two sending constructors pass their
 * values to CreateBinaryData, which copies them into the public fields and lays them out as
 * fixed-width numbers and NUL-terminated UTF-8 strings. It then compresses and encrypts the bytes
 * with _EncryptKey, and the constructor hands the result to Init. The byte[] constructor undoes
 * this: it decrypts, decompresses, then walks the buffer with a running Index in exactly the order
 * CreateBinaryData wrote. No field carries a tag or a length prefix, so the writer and the reader
 * must always be changed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;
using Communication.Packets.Base;

namespace Communication.Packets.User
{
    public class DCPacketNewLoginResponse : DCPacketResponse
    {
        /// <summary>
        /// CreateBinaryData encrypts with this same key and the parsing constructor decrypts with
        /// it, so both ends of the connection must hold identical bytes.
        /// </summary>
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        public string UserName;
        public string Name;
        public DCGender Gender;
        public string CompanyName;
        public string Title;
        public string UserPhone;
        public string UserMobile;
        public string UserEmail;
        public Int64 RegisterTime;
        public string AdminName;
        public string AdminPhone;
        public string AdminMobile;
        public string AdminEmail;
        /// <summary>
        /// CreateBinaryData has no AdminQQ parameter and writes whatever this field holds when it
        /// runs. Field initializers run before a constructor body, so a packet built through either
        /// sending constructor always carries this preset value.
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
        /// The parsing constructor fills a new list. CreateBinaryData stores the caller's list
        /// reference here rather than a copy.
        /// </summary>
        public List<Communication.DataModels.ProtocolUserRights> UserRights;
        public int IsIpFlag;
        /// <summary>
        /// 构造默认登录包
        /// </summary>
        public DCPacketNewLoginResponse()
            :base()
        {
        }

        /// <summary>
        /// Only ResultCode and UserType carry information here. Every string is empty, every number
        /// zero, Gender is Male, and the rights list is empty. The list must be a real empty list
        /// rather than null, because CreateBinaryData reads UserRights.Count.
        /// </summary>
        public DCPacketNewLoginResponse(DCResultCode ResultCode,DCUserType UserType)
            : base()
        {
            byte[] Data = CreateBinaryData(ResultCode,0,UserType,"","","",DCGender.Male,"","","","","","","","","",0,0,"","","","","","","",new List<DataModels.ProtocolUserRights>());
            // Init receives a fresh identifier from DCPacket.GetIdentifer and the already
            // compressed and encrypted body.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.NewLogin, 0x01, 0, Data);
        }
        /// <summary>
        /// 构造登录包
        /// </summary>
        public DCPacketNewLoginResponse(DCResultCode ResultCode,ulong UserID, DCUserType UserType, 
            string CompanyName, string UserName, string Name, DCGender Gender,
            string Title, string AdminName,
            string AdminPhone,
            string AdminMobile,
            string AdminEmail,
            string TimeInterval,
            string UserPhone,
            string UserMobile,
            string UserEmail,
            Int64 RegisterTime, 
            int Status,
            string Fax,
            string Country,
            string State,
            string City,
            string Address,
            string Department,
            string UserQQ,
            List<Communication.DataModels.ProtocolUserRights> UserRights,
            int IsIpFlag=0
            )
            : base()
        {
            // UserRights must not be null, since CreateBinaryData reads its Count; null strings
            // are allowed and go out as empty strings.
            byte[] Data = CreateBinaryData(ResultCode,UserID, UserType, CompanyName,
                UserName, Name, Gender, Title,AdminName,AdminPhone,AdminMobile,AdminEmail,TimeInterval,
                UserPhone,UserMobile,UserEmail,RegisterTime,Status,Fax,Country,State,City,
                Address,Department,UserQQ,UserRights,IsIpFlag);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.NewLogin, 0x01, 0, Data);
        }

        public DCPacketNewLoginResponse(byte[] Data)
            : base(Data)
        {
            // Created before parsing so the field is a usable empty list even when the packet
            // holds zero rights or parsing stops early.
            UserRights = new List<Communication.DataModels.ProtocolUserRights>();
            // Decryption comes before decompression because CreateBinaryData compressed first and
            // encrypted last; swapping the order would feed ciphertext to the decompressor.
            byte[] buffer = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(),_EncryptKey);
            buffer = Utils.CompressionUtil.Decompress(buffer);

            this.ResultCode = (DCResultCode)buffer[0];                  //登陆结果
            // Index is the offset of the next unread byte; each field advances it by exactly the
            // bytes it consumed, so any miscount shifts every later field.
            int Index = 1;
            // The user id is 8 bytes, at offsets 1 to 8, so UserType sits at offset 9 and
            // CompanyName starts at 10. If fewer than 8 bytes remain, ToUInt64 throws.
            byte[] buffer_UserId = buffer.Skip(Index).Take(8).ToArray();
            this.UserID = BitConverter.ToUInt64(buffer_UserId, 0);
            Index += buffer_UserId.Length;

            this.UserType = (DCUserType)buffer[Index];                //用户类型
            Index += 1;
            // TakeWhile stops at the first zero byte and excludes it, hence the +1 below to step
            // over the terminator. Example: CompanyName "Acme" takes bytes 10 to 13, its
            // terminator is 14, and UserName starts at 15. A string with no terminator runs to the
            // buffer's end.
            byte[] a_CompanyName = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.CompanyName = Encoding.UTF8.GetString(a_CompanyName);     //公司名字
            Index += a_CompanyName.Length + 1;
            byte[] a_username = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.UserName = Encoding.UTF8.GetString(a_username) ;       //登陆账号
            Index += a_username.Length + 1;
            byte[] a_Name = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.Name = Encoding.UTF8.GetString(a_Name);                //姓名
            Index += a_Name.Length + 1;
            // Gender is one raw byte with no terminator, so Index moves by 1 only. If the buffer
            // has ended, a_Gender is empty and indexing it throws.
            byte[] a_Gender = buffer.Skip(Index).Take(1).ToArray();
            this.Gender = (DCGender)a_Gender[0];                      //性别
            Index += a_Gender.Length;
            byte[] a_Title = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.Title = Encoding.UTF8.GetString(a_Title);              //职位

            Index += a_Title.Length + 1;
            byte[] a_AdminName = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.AdminName = Encoding.UTF8.GetString(a_AdminName);     //管理员

            Index += a_AdminName.Length + 1;
            byte[] a_AdminPhone = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.AdminPhone = Encoding.UTF8.GetString(a_AdminPhone);     //管理员电话

            Index += a_AdminPhone.Length + 1;
            byte[] a_AdminMobile = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.AdminMobile = Encoding.UTF8.GetString(a_AdminMobile);     //管理员手机

            Index += a_AdminMobile.Length + 1;
            byte[] a_AdminEmail = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.AdminEmail = Encoding.UTF8.GetString(a_AdminEmail);     //管理员邮件

            Index += a_AdminEmail.Length + 1;
            byte[] a_TimeInterval = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.TimeInterval = Encoding.UTF8.GetString(a_TimeInterval);     //时间间隔

            Index += a_TimeInterval.Length + 1;
            byte[] a_UserPhone = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.UserPhone = Encoding.UTF8.GetString(a_UserPhone);     //本人电话

            Index += a_UserPhone.Length + 1;
            byte[] a_UserMobile = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.UserMobile = Encoding.UTF8.GetString(a_UserMobile);     //本人手机

            Index += a_UserMobile.Length + 1;
            byte[] a_UserEmail = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.UserEmail = Encoding.UTF8.GetString(a_UserEmail);     //本人邮件

            Index += a_UserEmail.Length + 1;
            // AdminQQ is the last string before the numeric block, matching where CreateBinaryData
            // writes it.
            byte[] a_AdminQQ = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.AdminQQ = Encoding.UTF8.GetString(a_AdminQQ);     //管理员QQ

            Index += a_AdminQQ.Length + 1;
            // A 16-byte numeric block follows: 8 bytes RegisterTime, 4 bytes Status, 4 bytes
            // IsIpFlag. BitConverter uses the machine's byte order on both sides, so sender and
            // receiver must share it.
            this.RegisterTime = BitConverter.ToInt64(buffer, Index);    //注册时间
            Index += 8;
            this.Status = BitConverter.ToInt32(buffer, Index);          //状态标示
            Index += 4;
            // On the wire IsIpFlag sits right after Status, not last as in the constructor
            // parameter list; the wire order is what must match CreateBinaryData.
            this.IsIpFlag = BitConverter.ToInt32(buffer, Index);          //IP标示
            Index += 4;

            byte[] a_Fax = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.Fax = Encoding.UTF8.GetString(a_Fax);     //fax

            Index += a_Fax.Length + 1;
            byte[] a_Country = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.Country = Encoding.UTF8.GetString(a_Country);     //国家

            Index += a_Country.Length + 1;
            byte[] a_State = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.State = Encoding.UTF8.GetString(a_State);     //省

            Index += a_State.Length + 1;
            byte[] a_City = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.City = Encoding.UTF8.GetString(a_City);     //城市

            Index += a_City.Length + 1;
            byte[] a_Address = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.Address = Encoding.UTF8.GetString(a_Address);     //地址

            Index += a_Address.Length + 1;
            byte[] a_Department = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.Department = Encoding.UTF8.GetString(a_Department);     //部门

            Index += a_Department.Length + 1;
            byte[] a_UserQQ = buffer.Skip(Index).TakeWhile((value, i) => value != 0).ToArray();
            this.UserQQ = Encoding.UTF8.GetString(a_UserQQ);     //QQ

            Index += a_UserQQ.Length + 1;
            // Number of rights records that follow. Zero or a negative value leaves the loop unrun
            // and UserRights empty.
            int Count = BitConverter.ToInt32(buffer, Index);    //管理品种数
            Index += 4;
            for(int i=0;i<Count;i++)
            {
                Communication.DataModels.ProtocolUserRights oRight = new Communication.DataModels.ProtocolUserRights();
                // Each record is a Name string, a ModuleId string, then 33 fixed bytes. Example:
                // Name "A" and ModuleId "M1" take 2 + 3 bytes, so the record is 38 bytes long.
                byte[] a_RightName = buffer.Skip(Index).TakeWhile((value, j) => value != 0).ToArray();
                oRight.Name = Encoding.UTF8.GetString(a_RightName);
                Index += a_RightName.Length + 1;

                byte[] a_ModuleId = buffer.Skip(Index).TakeWhile((value, j) => value != 0).ToArray();
                oRight.ModuleId = Encoding.UTF8.GetString(a_ModuleId);
                Index += a_ModuleId.Length + 1;

                oRight.DCCategoryId = BitConverter.ToUInt64(buffer, Index);
                Index += 8;

                // The rights status is a single raw byte, read the same way as Gender above.
                byte[] buffer_Status = buffer.Skip(Index).Take(1).ToArray();
                oRight.Status = (Communication.DataModels.ProtocolUserRights.UserRightsStatus)buffer_Status[0];
                Index ++;

                // ApplyTime, ExpiryTime and OpenTime are three consecutive 8-byte values and close
                // the record. A truncated buffer makes ToUInt64 throw partway through the list.
                oRight.ApplyTime = BitConverter.ToUInt64(buffer, Index);
                Index += 8;

                oRight.ExpiryTime = BitConverter.ToUInt64(buffer, Index);
                Index += 8;

                oRight.OpenTime = BitConverter.ToUInt64(buffer, Index);
                Index += 8;
                this.UserRights.Add(oRight);
            }

        }

        /// <summary>
        /// 创建二进制数据包
        /// </summary>
        public byte[] CreateBinaryData(DCResultCode ResultCode,ulong UserID, DCUserType UserType,
            string CompanyName, string UserName, string Name
            , DCGender Gender, string Title, string AdminName,
            string AdminPhone,
            string AdminMobile,
            string AdminEmail,
            string TimeInterval,
            string UserPhone,
            string UserMobile,
            string UserEmail,
            Int64 RegisterTime,
            int Status,
            string Fax,
            string Country,
            string State,
            string City,
            string Address,
            string Department,
            string UserQQ,
            List<Communication.DataModels.ProtocolUserRights> UserRights,
            int IsIpFlag=0
            )
        {
            // The fields are set so a packet built for sending exposes the same values a parsed
            // one would.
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
            this.UserRights = UserRights;
            this.IsIpFlag = IsIpFlag;
            // The body is assembled in a growable list and only turned into an array for
            // compression.
            List<byte> ListData = new List<byte>();

            ListData.Add((byte)ResultCode);                   //登陆结果
            ListData.AddRange(BitConverter.GetBytes(UserID));
            ListData.Add((byte)UserType);                   //用户类型
            // The ?? "" makes null and empty strings encode identically, as a lone 0 byte, so the
            // reader gets "" back for either. A string containing U+0000 would encode a zero byte
            // and end the field early on parsing.
            ListData.AddRange(Encoding.UTF8.GetBytes(CompanyName ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(UserName ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(Name ?? ""));
            ListData.Add(0);
            // Gender goes in as one unterminated byte between Name and Title, which is why the
            // reader advances by 1 there instead of length + 1.
            ListData.Add((byte)Gender);
            ListData.AddRange(Encoding.UTF8.GetBytes(Title ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(AdminName ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(AdminPhone ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(AdminMobile ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(AdminEmail ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(TimeInterval ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(UserPhone ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(UserMobile ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(UserEmail ?? ""));
            ListData.Add(0);
            // This refers to the AdminQQ field, since no parameter shadows it.
            ListData.AddRange(Encoding.UTF8.GetBytes(AdminQQ ?? ""));
            ListData.Add(0);
            // The 16-byte numeric block, in the order RegisterTime, Status, IsIpFlag, which the
            // reader follows exactly.
            ListData.AddRange(BitConverter.GetBytes(RegisterTime));
            ListData.AddRange(BitConverter.GetBytes(Status));
            ListData.AddRange(BitConverter.GetBytes(IsIpFlag));
            ListData.AddRange(Encoding.UTF8.GetBytes(Fax ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(Country ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(State ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(City ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(Address ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(Department ?? ""));
            ListData.Add(0);
            ListData.AddRange(Encoding.UTF8.GetBytes(UserQQ ?? ""));
            ListData.Add(0);
            // The record count is written as a 4-byte int before the records, so the reader knows
            // how many to loop over.
            ListData.AddRange(BitConverter.GetBytes(UserRights.Count));
            for (var i = 0; i < UserRights.Count; i++)
            {
                // Per-record layout: Name\0, ModuleId\0, 8-byte DCCategoryId, 1-byte Status, then
                // ApplyTime, ExpiryTime and OpenTime at 8 bytes each.
                ListData.AddRange(Encoding.UTF8.GetBytes(UserRights[i].Name ?? ""));
                ListData.Add(0);
                ListData.AddRange(Encoding.UTF8.GetBytes(UserRights[i].ModuleId ?? ""));
                ListData.Add(0);
                ListData.AddRange(BitConverter.GetBytes(UserRights[i].DCCategoryId));
                ListData.Add((byte)UserRights[i].Status);
                ListData.AddRange(BitConverter.GetBytes(UserRights[i].ApplyTime));
                ListData.AddRange(BitConverter.GetBytes(UserRights[i].ExpiryTime));
                ListData.AddRange(BitConverter.GetBytes(UserRights[i].OpenTime));
            }

            // The body is compressed before encryption, the reverse of the parsing constructor's
            // decrypt-then-decompress order; the encrypted bytes are what the constructors pass to
            // Init.
            byte[] buffer = Utils.CompressionUtil.Compress(ListData.ToArray());
            byte[] buffer1 = Utils.Security.DESUtil.Encrypt(buffer,_EncryptKey);
            return buffer1;
        }
    }
}
