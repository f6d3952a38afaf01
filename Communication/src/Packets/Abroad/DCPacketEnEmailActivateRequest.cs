/*
 * Builds and parses the request that carries a language code and an email address. The payload is
 * one language byte followed by the UTF-8 email, and it is enciphered with DESUtil under the fixed
 * 8-byte key that both constructors share.
 */
namespace Communication.Packets.Abroad
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Communication.Packets.Base;
    using Communication.Protocol;
    using Communication.Utils.Security;

    public class DCPacketEnEmailActivateRequest : DCPacketRequest
    {
        /// <summary>
        /// The sending and receiving peers must use the same key bytes, or decryption will not give
        /// back this layout.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 1, 2, 3, 4, 5, 6, 7, 8 };

		public DCLanguage Language = DCLanguage.ENU;
        public string Email;

        public DCPacketEnEmailActivateRequest(Byte[] Data)
            : base(Data)
        {
            Byte[] decipheredBytes = DESUtil.Decrypt(base.Data.ToArray(), _EncryptKey);

            int Offset = 0;

            // The language is the first decrypted byte, so an empty decrypted buffer throws here.
            this.Language = (DCLanguage)decipheredBytes[0];
            Offset = 1;

            // The email runs from the byte after the language up to the first zero byte or the end
            // of the buffer, because the sending constructor writes no terminating zero.
            Byte[] b_value = decipheredBytes.Skip(Offset).TakeWhile(delegate(byte value, int index) { return value != 0; }).ToArray();
            this.Email = Encoding.UTF8.GetString(b_value);
        }

        public DCPacketEnEmailActivateRequest(DCLanguage Language, String Email)
        {
            List<byte> list = new List<byte>();

            list.Add((byte)Language);
            list.AddRange(Encoding.UTF8.GetBytes(Email ?? ""));

            Byte[] encipheredBytes = DESUtil.Encrypt(list.ToArray(), _EncryptKey);

            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnEmailActivate, 1, 0, encipheredBytes.ToArray());
        }
    }
}
