/*
 * Builds and parses the request that asks for a number of data points for each index code. The
 * packing constructor lays out language, user type, user ID, the count and the zero-terminated
 * UTF-8 codes, DES-encrypts them and hands the result to Init. The unpacking constructor lets the
 * base class take the packet, then decrypts this.Data and reads the same fields back at fixed
 * offsets. Both sides must keep the same key and the same field order.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Data
{
    /// <summary>
    /// 按数量提取数据的请求包
    /// </summary>
    public class DCPacketExtractByNumRequest : DCPacketRequest
    {
        /// <summary>
        /// The ExtractIndexes packets use the same eight bytes, and the bulk-commodity packets use
        /// different ones; a body can only be read with the key it was packed with.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };
        /// <summary>
        /// Both constructors overwrite this default.
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 指标列表
        /// </summary>
        public List<string> IndexCodeList
        {
            get;
            set;
        }
        public int Num
        {
            get;set;
        }


        /// <summary>
        /// 构造函数（解包）
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public DCPacketExtractByNumRequest(byte[] Data)
            : base(Data)
        {
            byte[] decryptedData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            IndexCodeList = new List<string>();

            // Offsets are fixed: language at 0, user type at 1, the 8-byte user ID at 2 to 9, the
            // 4-byte count at 10 to 13, and codes from 14 on.
            this.Language = (DCLanguage)decryptedData[0];
            this.UserType = (DCUserType)decryptedData[1];
            this.UserID = BitConverter.ToUInt64(decryptedData, 2);



            int index = 10;
            var strByte = decryptedData.Skip(index).Take(4).ToArray();
            this.Num =  BitConverter.ToInt32(strByte,0);
            index += 4;

            // 指标列表（用0分割）
            for (; index < decryptedData.Length; )
            {
                // Each code ends at the next zero byte, and moving by length plus one skips that
                // terminator. For "A1\0B2\0" at offset 14, the loop reads "A1", moves to 17, reads
                // "B2", moves to 20 and stops at the end. No bytes after the count give an empty
                // list, and an empty code, written as a lone zero, comes back as an empty string.
                strByte = decryptedData.Skip(index).TakeWhile((value,i) => value != (byte)0).ToArray();
                this.IndexCodeList.Add(Encoding.UTF8.GetString(strByte));
                index += strByte.Length + 1;
            }
        }

        /// <summary>
        /// 构造函数（打包）
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="UserType"></param>
        /// <param name="UserID"></param>
        /// <param name="num"></param>
        /// <param name="IndexCodeList"></param>
        public DCPacketExtractByNumRequest(DCLanguage Language,  DCUserType UserType, UInt64 UserID,int num,List<string> IndexCodeList )
        {
            this.Language = Language;
            this.UserType = UserType;
            this.UserID = UserID;
            this.Num = num;
            this.IndexCodeList = IndexCodeList;

            List<byte> dataBytes = new List<byte>();
            dataBytes.Add((byte)Language);
            dataBytes.Add((byte)UserType);
            // BitConverter writes in the platform's byte order, and the parser reads it back the
            // same way.
            dataBytes.AddRange(BitConverter.GetBytes(UserID));
            dataBytes.AddRange(BitConverter.GetBytes(num));
            foreach (string item in IndexCodeList)
            {
                dataBytes.AddRange(Encoding.UTF8.GetBytes(item));
                // The parser splits only on this terminator, so a code containing a zero byte
                // would split into two.
                dataBytes.Add(0);
            }

            byte[] encryptedData = Utils.Security.DESUtil.Encrypt(dataBytes.ToArray(), _EncryptKey);

            // Tags the body with the ExtractByNum command, which the response also uses, and with
            // a fresh identifier from DCPacket.GetIdentifer.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.ExtractByNum, 1, 0, encryptedData.ToArray());
        }
    }
}
