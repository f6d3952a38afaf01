/*
 * Carries the reply to GetCustomLastFileDate: a result-code byte followed by FileDate as raw UTF-8
 * text. The payload is compressed and then encrypted with DESUtil. A null or empty FileDate is
 * sent as the result code alone. On parsing, FileDate stays null unless bytes follow byte 0, so an
 * empty string is sent and comes back as null.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Customs
{
    /// <summary>
    /// 海关数据最新日期返回(DC-TCP-11 接口文档)
    /// </summary>
    public class DCPacketGetLastFileDateResponse : DCPacketResponse
    {
        /// <summary>
        /// 签名key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 获取或设置 FileDate
        /// </summary>
        public string FileDate { get; set; }

        /// <summary>
        /// 查询返回初始化
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketGetLastFileDateResponse(byte[] Data) : base(Data)
        {
            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            DecodeData = CompressionUtil.Decompress(DecodeData);
            // The result code is read only after both decryption and decompression.
            this.ResultCode = (DCResultCode)DecodeData[0];

            if (DecodeData.Length > 1)
            {
                // The date text runs from byte 1 to the end of the buffer, with no length prefix
                // or terminator.
                this.FileDate = Encoding.UTF8.GetString(DecodeData.Skip(1).ToArray());
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="ResultCode"></param>
        public DCPacketGetLastFileDateResponse(DCResultCode ResultCode, string FileDate)
        {
            this.ResultCode = ResultCode;
            this.FileDate = FileDate;

            List<byte> dataList = new List<byte>();
            dataList.Add((byte)ResultCode);

            // Null and empty strings both produce a one-byte payload holding only the result code.
            if (!string.IsNullOrEmpty(FileDate))
            {
                dataList.AddRange(Encoding.UTF8.GetBytes(FileDate));
            }

            // Compression comes before encryption, the reverse of the parsing order.
            byte[] zipedData = CompressionUtil.Compress(dataList.ToArray());
            byte[] resultData = DESUtil.Encrypt(zipedData, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetCustomLastFileDate, 1, 0, resultData);
        }
    }
}
