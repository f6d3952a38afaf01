/*
 * Builds and parses the encrypted request for the GetFuturesIndex command. The sending constructor
 * packs a language byte, a four-byte Num and the UTF-8 Id, encrypts them with _EncryptKey and
 * passes the result to Init. The receiving constructor lets the base class take the raw packet,
 * then decrypts Data and reads the same fields back at the same offsets, so both sides must keep
 * this layout in step.
 */
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Futures
{
    public class DCPacketGetFuturesIndexRequest : DCPacketRequest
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

        private int num;
        /// <summary>
        /// 5(GZGD)-默认值,6(DSPJ),7(TQZCB),8(JSGC),11(HPGC)
        /// </summary>
        public int Num
        {
            get { return num; }
            set { num = value; }
        }

        /// <summary>
        /// Both constructors use this key, so a packet only parses when it was encrypted with the
        /// same key.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };

        public DCLanguage Language = DCLanguage.CHS;

        #endregion

        /// <summary>
        /// 根据包含数据的数组构造请求包
        /// </summary>
        public DCPacketGetFuturesIndexRequest(byte[] Data)
            : base(Data)
        {
            var unescape = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            this.Language = (DCLanguage)unescape[0];
            // Num occupies bytes 1 to 4 in BitConverter's machine byte order, so a decrypted
            // payload shorter than five bytes makes this call throw.
            this.Num = System.BitConverter.ToInt32(unescape,1);
            // Id takes every byte after offset 5, so an empty Id comes back as an empty string.
            this.Id = Encoding.UTF8.GetString(unescape, 5, unescape.Length - 5);
        }

        /// <summary>
        /// 请求获取数据字段
        /// </summary>
        public DCPacketGetFuturesIndexRequest(DCLanguage Language, string id,int num)
        {
            //构造加密数据
            List<byte> Buffer = new List<byte>();
            Buffer.Add((byte)Language);
            Buffer.AddRange(System.BitConverter.GetBytes(num));
            // A null id makes GetBytes throw before anything is encrypted.
            Buffer.AddRange(Encoding.UTF8.GetBytes(id));
            var escape = DESUtil.Encrypt(Buffer.ToArray(), _EncryptKey);

            Init(DCPacket.GetIdentifer(),
                 DCProtocolCommand.GetFuturesIndex,
                 1,
                 0,
                 escape.ToArray());
        }
    }
}
