/*
 * Builds and parses the reply to an email activation command. CreateBinaryData stores the values
 * in the fields, writes them as a byte list, compresses it and DES-encrypts it with the fixed key,
 * and the constructors hand the result to Init. The byte-array constructor undoes these steps in
 * reverse order and reads the same fields back at the same offsets.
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
    public class DCPacketEnEmailActivateResponse : DCPacketResponse
    {
        public string UserName;
        public string Name;

        /// <summary>
        /// Eight-byte DES key; the decrypting constructor can only read bodies that
        /// CreateBinaryData encrypted with this same key.
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
        public DCPacketEnEmailActivateResponse()
        {
        }
        //添加数据包对象
        public DCPacketEnEmailActivateResponse(DCResultCode ResultCode, DCUserType UserType)
        {
            // The short form writes UserID 0 and empty names, so the reply keeps the full layout
            // and parses like any other.
            byte[] Data = CreateBinaryData(ResultCode, 0, UserType, "","");
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnEmailActivate, 1, 0, Data);
        }


        public DCPacketEnEmailActivateResponse(DCResultCode ResultCode, ulong UserID, DCUserType UserType, string UserName,string Name)
        {
            byte[] Data = CreateBinaryData(ResultCode, UserID, UserType, UserName, Name);
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnEmailActivate, 1, 0, Data);
        }

        public DCPacketEnEmailActivateResponse(byte[] Data)
            : base(Data)
        {

            // Decrypt comes before Decompress because CreateBinaryData compresses first and
            // encrypts second.
            byte[] _Data = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            _Data = CompressionUtil.Decompress(_Data);
            this.ResultCode = (DCResultCode)_Data[0];
            int index = 1;
            byte[] Value;
            //UserID
            Value = _Data.Skip(index).Take(8).ToArray();
            this.UserID = BitConverter.ToUInt64(Value, 0);
            index += Value.Length;
            //UserType
            this.UserType = (DCUserType)_Data[index];
            index++;
            //用户名
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            UserName = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
            //名称
            Value = _Data.Skip(index).TakeWhile(value => value != 0).ToArray();
            Name = Encoding.UTF8.GetString(Value);
            index += Value.Length + 1;
        }

        //构件数据包
        public byte[] CreateBinaryData(DCResultCode ResultCode, ulong UserID, DCUserType UserType,string UserName,string Name)
        {
            this.UserID = UserID;
            this.UserType = UserType;
            this.UserName = UserName;
            this.Name = Name;
            List<byte> Data = new List<byte>();
            Data.Add((byte)ResultCode);
            Data.AddRange(BitConverter.GetBytes(UserID));
            //UserType
            Data.Add((byte)UserType);
            //UserName
            Data.AddRange(Encoding.UTF8.GetBytes(UserName ?? ""));
            // The zero is written even for an empty or null string, which is how the parser finds
            // an empty field.
            Data.Add(0);
            //Name
            Data.AddRange(Encoding.UTF8.GetBytes(Name ?? ""));
            Data.Add(0);
            byte[] zip = CompressionUtil.Compress(Data.ToArray());
            byte[] _Data = DESUtil.Encrypt(zip, _EncryptKey);
            return _Data;
        }
    }
}
