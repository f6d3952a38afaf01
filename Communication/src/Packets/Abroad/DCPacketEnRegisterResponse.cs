/*
 * Builds and parses the reply to a registration command. It carries the user's identity and
 * profile strings, administrator contact details and a list of user rights. CreateBinaryData
 * copies the values into the fields, lays them out as a byte list, compresses it and DES-encrypts
 * it with the fixed key, and the constructors pass the result to Init under EnRegister. The
 * byte-array constructor decrypts, decompresses and walks the same layout with a running index, so
 * write order and read order must stay in step field for field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Utils;
using Communication.Utils.Security;

namespace Communication.Packets.Abroad
{
    /// <summary>
    /// 数据包响应
    /// </summary>
    public class DCPacketEnRegisterResponse : DCPacketResponse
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
        public List<ProtocolUserRights> UserRights;


        private byte[] _EncryptKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
        public DCPacketEnRegisterResponse()
        {
        }
        //添加数据包对象
        public DCPacketEnRegisterResponse(DCResultCode ResultCode, DCUserType UserType)
        {
            // Short form: zero UserID, empty strings, Male gender and an empty rights list, so the
            // body still has every slot and a rights count of 0.
            byte[] Data = CreateBinaryData(ResultCode, 0, UserType, "", "", "", DCGender.Male, "", "", "", "", "",""
                ,new List<ProtocolUserRights>(),"");
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnRegister, 1, 0, Data);
        }


        /// <summary>
        /// The parameter order (Department, UserRights, TimeInterval) is not the byte order, which
        /// writes TimeInterval before Department and the rights list last.
        /// </summary>
        public DCPacketEnRegisterResponse(DCResultCode ResultCode, ulong UserID, DCUserType UserType,string CompanyName, string UserName,string Name, DCGender Gender, string Title, string AdminName, string AdminPhone, string AdminMobile, string AdminEmail, string Department, List<ProtocolUserRights> UserRights,string TimeInterval)
        {
            byte[] Data = CreateBinaryData(ResultCode, UserID, UserType, CompanyName, UserName, Name, Gender, Title, AdminName, AdminPhone, AdminMobile, AdminEmail,Department,UserRights,TimeInterval);
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnRegister, 1, 0, Data);
        }

        public DCPacketEnRegisterResponse(byte[] Data)
            : base(Data)
        {
            // The list is created before parsing, so it is empty rather than null when the count
            // is 0.
            UserRights = new List<ProtocolUserRights>();
            byte[] _Data = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // These steps run in reverse of CreateBinaryData: decrypt first, then decompress.
            _Data = CompressionUtil.Decompress(_Data);
            this.ResultCode = (DCResultCode)_Data[0];
            // index tracks the next unread byte. Every fixed field advances it by its width, and
            // every string advances it by its length plus one.
            int index = 1;
            byte[] Value;
            //UserID
            Value = _Data.Skip(index).Take(8).ToArray();
            this.UserID = BitConverter.ToUInt64(Value, 0);
            index += Value.Length;
            //UserType
            this.UserType = (DCUserType)_Data[index];
            index++;
            //公司名称
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            CompanyName = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //用户名
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            UserName = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //用户名称
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            Name = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //性别
            Value = _Data.Skip(index).Take(1).ToArray();
            Gender = (DCGender)Value[0];
            index += Value.Length;
            //称谓
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            Title = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //管理员姓名
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            AdminName = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //管理员电话
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            AdminPhone = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //管理员手机
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            AdminMobile = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //管理员电子邮件
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            AdminEmail = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //时间间隔
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            TimeInterval = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //所属部门
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            Department = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //权限数量
            int Count = BitConverter.ToInt32(_Data, index);
            index += 4;
            // Each right is variable length: zero-terminated Name and ModuleId, then 25 fixed
            // bytes (8 for the category id, 1 for status, three 8-byte times). Example: Name "A"
            // and ModuleId "M1" take 2 + 3 + 25 = 30 bytes, so the next right starts 30 bytes
            // later.
            for (int i = 0; i < Count; i++)
            {
                ProtocolUserRights UserRight = new ProtocolUserRights();
                //名称
                Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
                UserRight.Name = Encoding.UTF8.GetString(Value);
                index += Value.Length + 1;
                //模块ID
                Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
                UserRight.ModuleId = Encoding.UTF8.GetString(Value);
                index += Value.Length + 1;
                //分类ID
                UserRight.DCCategoryId = BitConverter.ToUInt64(_Data, index);
                index += 8;
                //状态
                Value = _Data.Skip(index).Take(1).ToArray();
                UserRight.Status = (ProtocolUserRights.UserRightsStatus)Value[0];
                index ++;
                //申请时间
                UserRight.ApplyTime = BitConverter.ToUInt64(_Data, index);
                index += 8;
                //到期时间
                UserRight.ExpiryTime = BitConverter.ToUInt64(_Data, index);
                index += 8;
                //开通时间
                UserRight.OpenTime = BitConverter.ToUInt64(_Data, index);
                index += 8;
                // A right is added only after all its fields are read, so an exception partway
                // leaves only the earlier, complete rights in the list.
                UserRights.Add(UserRight);
            }

        }

        //构件数据包
        public byte[] CreateBinaryData(DCResultCode ResultCode, ulong UserID, DCUserType UserType, string CompanyName, string UserName, string Name, DCGender Gender, string Title,string AdminName,string AdminPhone,string AdminMobile,string AdminEmail, string Department, List<ProtocolUserRights> UserRights, string TimeInterval)
        {
            // The fields are set from the arguments before encoding, so the sending-side object
            // exposes the values it encodes.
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
            // Fixed header: the result code sits at offset 0, UserID at 1 to 8 and UserType at 9.
            // The first string, CompanyName, starts at 10.
            List<byte> Data = new List<byte>();
            Data.Add((byte)ResultCode);
            Data.AddRange(BitConverter.GetBytes(UserID));
            //UserType
            Data.Add((byte)UserType);
            //公司名称
            Data.AddRange(Encoding.UTF8.GetBytes(CompanyName ?? ""));
            Data.Add(0);
            //UserName
            Data.AddRange(Encoding.UTF8.GetBytes(UserName ?? ""));
            Data.Add(0);
            //姓名
            Data.AddRange(Encoding.UTF8.GetBytes(Name ?? ""));
            Data.Add(0);
            //性别
            Data.Add((byte)Gender);
            //Title
            Data.AddRange(Encoding.UTF8.GetBytes(Title ?? ""));
            Data.Add(0);
            //AdminName
            Data.AddRange(Encoding.UTF8.GetBytes(AdminName ?? ""));
            Data.Add(0);
            //AdminPhone
            Data.AddRange(Encoding.UTF8.GetBytes(AdminPhone ?? ""));
            Data.Add(0);
            //AdminMobile
            Data.AddRange(Encoding.UTF8.GetBytes(AdminMobile ?? ""));
            Data.Add(0);
            //AdminEmail
            Data.AddRange(Encoding.UTF8.GetBytes(AdminEmail ?? ""));
            Data.Add(0);
            //TimeInterval
            Data.AddRange(Encoding.UTF8.GetBytes(TimeInterval ?? ""));
            Data.Add(0);
            //Department
            Data.AddRange(Encoding.UTF8.GetBytes(Department ?? ""));
            Data.Add(0);
            //权限数量
            Data.AddRange(BitConverter.GetBytes(UserRights.Count));
            // UserRights must not be null, because its Count is read. The count is written before
            // the records so the reader knows how many to take; an empty list writes just the four
            // count bytes.
            for (int i = 0; i < UserRights.Count; i++)
            {
                //Name
                Data.AddRange(Encoding.UTF8.GetBytes(UserRights[i].Name ?? ""));
                // Each right's strings are zero-terminated like the top-level ones. The
                // fixed-width fields that follow are written in the order the parser reads them.
                Data.Add(0);
                //ModuleId
                Data.AddRange(Encoding.UTF8.GetBytes(UserRights[i].ModuleId ?? ""));
                Data.Add(0);
                //DCCategoryId
                Data.AddRange(BitConverter.GetBytes(UserRights[i].DCCategoryId));
                //Status
                Data.Add((byte)UserRights[i].Status);
                //ApplyTime
                Data.AddRange(BitConverter.GetBytes(UserRights[i].ApplyTime));
                //ExpiryTime
                Data.AddRange(BitConverter.GetBytes(UserRights[i].ExpiryTime));
                //OpenTime
                Data.AddRange(BitConverter.GetBytes(UserRights[i].OpenTime));
            }

            // The body is compressed before encryption, matching the parser, which decrypts and
            // then decompresses.
            byte[] zip = CompressionUtil.Compress(Data.ToArray());
            byte[] _Data = DESUtil.Encrypt(zip, _EncryptKey);
            return _Data;
        }
    }
}
