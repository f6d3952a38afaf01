/*
 * Builds and parses the futures comment request: one language byte followed by the UTF-8 id,
 * encrypted with DESUtil under the fixed key and sent with the GetFuturesComment command. The
 * byte[] constructor decrypts the base class's Data and splits it back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;

namespace Communication.Packets.Futures
{
    public class DCPacketGetFuturesCommentRequest : DCPacketRequest
    {
        private byte[] _EncryptKey = new byte[] { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };
        public DCLanguage Language = DCLanguage.CHS;

        private string _id;
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public DCPacketGetFuturesCommentRequest(byte[] Data)
            : base(Data)
        {
            byte[] b = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Language = (DCLanguage)b[0];
            // The id runs from offset 1 to the end, so a lone language byte yields an empty id;
            // e.g. 4 decrypted bytes give a 3-byte id.
            Id = Encoding.UTF8.GetString(b, 1, (b.Length - 1));
        }

        public DCPacketGetFuturesCommentRequest(DCLanguage Language, string id)
        {
            var bl = new List<byte>();

            bl.Add((byte)Language);
            bl.AddRange(Encoding.UTF8.GetBytes(id));

            byte[] b = DESUtil.Encrypt(bl.ToArray(), _EncryptKey);

            base.Init(
                DCPacket.GetIdentifer(),
                DCProtocolCommand.GetFuturesComment,
                1,
                0,
                b.ToArray());
        }
    }
}
