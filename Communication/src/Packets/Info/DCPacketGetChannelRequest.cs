/*
 * Builds and parses the encrypted request for the GetChannel command. The sending constructor
 * writes a language byte and then the UTF-8 Id, encrypts them with _EncryptKey and passes the
 * result to Init. The receiving constructor decrypts Data and reads the language from byte 0 and
 * the Id from the remaining bytes.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Info
{
    public class DCPacketGetChannelRequest : DCPacketRequest
    {
        #region 属性

        private string id;
        /// <summary>
        /// 板块ID
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private byte[] _EncryptKey = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };

        public DCLanguage Language = DCLanguage.CHS;

        #endregion

        /// <summary>
        /// 根据包含数据的数组构造请求包
        /// </summary>
        public DCPacketGetChannelRequest(byte[] Data)
            : base(Data)
        {
            var unescape = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            this.Language = (DCLanguage)unescape[0];
            // Every byte after the first is treated as Id, so an empty Id round-trips as an empty
            // string.
            this.Id = Encoding.UTF8.GetString(unescape, 1, unescape.Length - 1);
        }

        /// <summary>
        /// 请求获取频道
        /// </summary>
        public DCPacketGetChannelRequest(DCLanguage Language, string id)
        {
            //构造加密数据
            List<byte> Buffer = new List<byte>();
            Buffer.Add((byte)Language);
            Buffer.AddRange(Encoding.UTF8.GetBytes(id));
            // Parsing succeeds only when the same key is used on both sides.
            var escape = DESUtil.Encrypt(Buffer.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(),
                 DCProtocolCommand.GetChannel,
                 1,
                 0,
                 escape.ToArray());
        }
    }
}
