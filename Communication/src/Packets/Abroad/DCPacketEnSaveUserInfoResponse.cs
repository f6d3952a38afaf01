/*
 * Builds and reads the reply to a save-user-info request. The plaintext body is two bytes, the
 * result code and then the language, DES-encrypted with the fixed key and sent under
 * EnSaveUserInfo. There is no compression on either side, so the parsing constructor decrypts and
 * reads the two bytes directly.
 */
using Communication.Protocol;
using System.Collections.Generic;

namespace Communication.Packets.Abroad
{
    /// <summary>
    /// 返回用户保存信息response
    /// </summary>
    public class DCPacketEnSaveUserInfoResponse : Base.DCPacketResponse
    {
        /// <summary>
        /// 对数据进行加密的key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        /// <summary>
        /// 语言类型
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;

        /// <summary>
        /// Response数据报
        /// </summary>
        /// <param name="Data">二进制数据</param>
        public DCPacketEnSaveUserInfoResponse(byte[] Data)
            : base(Data)
        {
            //解包的时候，先要对收到的数据解密再做处理!
            byte[] DecryptData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Byte 0 is the result code and byte 1 is the language, the order the other
            // constructor writes.
            ResultCode = (DCResultCode)DecryptData[0];
            Language = (DCLanguage)DecryptData[1];
        }

        /// <summary>
        /// Response数据报
        /// </summary>
        /// <param name="ResultCode">返回码</param>
        /// <param name="Language">语言类型</param>
        public DCPacketEnSaveUserInfoResponse(DCResultCode ResultCode, DCLanguage Language)
        {
            // Both fields are kept on the object so the sender can read them without parsing its
            // own body.
            this.ResultCode = ResultCode;
            this.Language = Language;
            
            //组装数据包开始
            List<byte> PacketData = new List<byte>();
            PacketData.Add((byte)ResultCode);   //result code
            // The language must be second because the parser reads it from index 1.
            PacketData.Add((byte)Language);     //language type
            
            //到这里为止，数据包主体就组装完了，将主体数据加密。
            byte[] SendData = Utils.Security.DESUtil.Encrypt(PacketData.ToArray(), _EncryptKey);
            Init(Base.DCPacket.GetIdentifer(), DCProtocolCommand.EnSaveUserInfo, (ushort)1, (ushort)0, SendData);
        }
    }
}
