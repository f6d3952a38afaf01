/*
 * Builds and reads the reply to a feedback commit, whose payload is a single result-code byte
 * encrypted with DESUtil. The byte-array constructor decrypts received data and takes the code
 * from its first byte. The result-code constructor encrypts that byte and passes it to Init under
 * the CommitFeedback command.
 */
using System.Collections.Generic;

using Communication.Protocol;
using Communication.Packets.Base;
using Communication.Utils;
using Communication.Utils.Security;

namespace Communication.Packets.User
{
    public class DCPacketCommitFeedbackResponse : DCPacketResponse
    {
        #region 回复客户端提交的结果数据

        /// <summary>
        /// Both constructors use this key, so the peer must encrypt with the same bytes or the
        /// result byte read back is meaningless.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF };

        /// <summary>
        /// 获取数据括中的信息
        /// </summary>
        public DCPacketCommitFeedbackResponse(byte[] Data)
            : base(Data)
        {
            // DES 解密
            byte[] buffer = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            
            // 序列化结果代码,初始默认值为 Success
            this.ResultCode = (DCResultCode)buffer[0];
        }

        /// <summary>
        /// 构建括中的信息
        /// </summary>
        public DCPacketCommitFeedbackResponse(DCResultCode ResultCode)
        {
            List<byte> buffer = new List<byte>();
            buffer.Add((byte)ResultCode);

            byte[] data;

            // DES加密
            data = DESUtil.Encrypt(buffer.ToArray(), _EncryptKey);

            // 初始化
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.CommitFeedback, 1, 0, data);
        }

        #endregion
    }
}
