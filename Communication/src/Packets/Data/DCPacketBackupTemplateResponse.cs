/*
 * Carries the one-byte result code that answers a BackupTemplate request. The payload is encrypted
 * with DESUtil but, unlike the request, not compressed. The byte-array constructor decrypts it and
 * reads the code from byte 0.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using System.Collections.Generic;
using System.Linq;

namespace Communication.Packets.Data
{
    /// <summary>
    /// 客户端请求备份用户模板返回
    /// </summary>
    public class DCPacketBackupTemplateResponse : DCPacketResponse
    {
        /// <summary>
        /// 签名key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="Data">源数据</param>
        public DCPacketBackupTemplateResponse(byte[] Data) : base(Data)
        {
            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Only byte 0 is read, and no decompression step is taken, matching the sender.
            this.ResultCode = (DCResultCode)DecodeData[0];
        }

        /// <summary>
        /// 请求回复数据初始化
        /// </summary>
        /// <param name="ResultCode">执行结果</param>
        public DCPacketBackupTemplateResponse(DCResultCode ResultCode)
        {
            List<byte> dataList = new List<byte>();
            this.ResultCode = ResultCode;

            //结果代码
            dataList.Add((byte)ResultCode);


            // The single result-code byte is encrypted directly, with no compression.
            byte[] resultData = DESUtil.Encrypt(dataList.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.BackupTemplate, 1, 0, resultData);
        }

    }
}
