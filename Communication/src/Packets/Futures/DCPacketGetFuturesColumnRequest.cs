/*
 * Builds and parses the request for a futures column. The building constructor packs a language
 * byte, a one-byte flag and the UTF-8 id, encrypts them with DESUtil under the fixed key, and
 * passes them to Init with the GetFuturesColumn command. The byte[] constructor lets the base
 * class take the raw packet, then decrypts its Data and splits it back into fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;

namespace Communication.Packets.Futures
{
    public class DCPacketGetFuturesColumnRequest : DCPacketRequest
    {
        /// <summary>
        /// Both constructors use this key, so a packet built here decrypts correctly in the byte[]
        /// constructor.
        /// </summary>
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

        private bool _subColumn;
        public bool SubColumn
        {
            get
            {
                return _subColumn;
            }
            set
            {
                _subColumn = value;
            }
        }
        public DCPacketGetFuturesColumnRequest(byte[] Data)
            : base(Data)
        {
            // Decrypted layout: byte 0 is the language, byte 1 is the flag, and the id runs from
            // byte 2 to the end; e.g. 4 bytes give a 2-byte id.
            byte[] b = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            Language = (DCLanguage)b[0];
            SubColumn = BitConverter.ToBoolean(b, 1);
            Id = Encoding.UTF8.GetString(b, 2, (b.Length - 2));
        }

        public DCPacketGetFuturesColumnRequest(DCLanguage Language,string id, bool subColumn)
        {
            var bl = new List<byte>();

            bl.Add((byte)Language);
            // BitConverter.GetBytes on a bool yields exactly one byte, which keeps the id at
            // offset 2 where the parser expects it.
            bl.AddRange(BitConverter.GetBytes(subColumn));
            bl.AddRange(Encoding.UTF8.GetBytes(id));

            byte[] b = DESUtil.Encrypt(bl.ToArray(), _EncryptKey);

            base.Init(
                DCPacket.GetIdentifer(),
                DCProtocolCommand.GetFuturesColumn,
                1,
                0,
                b.ToArray());
        }
    }
}
