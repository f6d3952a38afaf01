/*
 * Builds and reads a coal index data request whose payload is one language byte followed by three
 * zero-terminated UTF-8 strings (id, start date, end date), DES-encrypted with a fixed key. The
 * outgoing constructor assembles and encrypts that payload, then passes it to Init with the
 * CoalIndexData command. The incoming constructor lets the base class take the raw bytes into
 * Data, decrypts them and reads the fields back in the same order, so both constructors must keep
 * one layout.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;

#endregion

namespace Communication.Packets.Coal
{
    public class DCPacketGetCoalIndexDataRequest : DCPacketRequest
    {
        #region Properties

        /// <summary>
        /// Same key for Encrypt and Decrypt below, so both ends must hold it.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        ///     品种ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     开始日期
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        ///     结束日期
        /// </summary>
        public string EndDate { get; set; }

        #endregion

        #region Constructor

        public DCPacketGetCoalIndexDataRequest(byte[] Data)
            : base(Data)
        {
            // this.Data is filled by base(Data) before this body runs.
            var data = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            Language = (DCLanguage) data[0];
            // 品种ID
            int pos = 1;
            // TakeWhile stops at the first zero byte; with no terminator it reads to the end of
            // the buffer.
            var bytes =
                data.Skip(pos).TakeWhile((value, index) => value != 0)
                    .ToArray();
            Id = Encoding.UTF8.GetString(bytes);

            // Skips the string and its terminator: an Id of "C1" moves pos from 1 to 4.
            pos += bytes.Length + 1;

            // 开始日期
            bytes =
                data.Skip(pos).TakeWhile((value, index) => value != 0)
                    .ToArray();
            StartDate = Encoding.UTF8.GetString(bytes);

            pos += bytes.Length + 1;

            // 结束日期
            bytes =
                data.Skip(pos).TakeWhile((value, index) => value != 0)
                    .ToArray();
            EndDate = Encoding.UTF8.GetString(bytes);

            pos += bytes.Length + 1;
        }

        public DCPacketGetCoalIndexDataRequest(DCLanguage Language, DCUserType userType, ulong userId, string id, string startDate, string endDate)
        {
            UserID = userId;
            UserType = userType;

            var data = new List<byte>();

            data.Add((byte) Language);

            // 品种ID
            data.AddRange(Encoding.UTF8.GetBytes(id));
            // The terminator means a value containing a zero byte would be cut short when parsed.
            data.Add(0x00);

            // 开始日期
            data.AddRange(Encoding.UTF8.GetBytes(startDate));
            data.Add(0x00);

            // 结束日期
            data.AddRange(Encoding.UTF8.GetBytes(endDate));
            data.Add(0x00);

            // The whole payload, including the language byte, is encrypted before Init wraps it.
            var cryptData = DESUtil.Encrypt(data.ToArray(), _EncryptKey);

            //组包
            Init(DCPacketRequest.GetIdentifer(), DCProtocolCommand.CoalIndexData, 1, 0, cryptData.ToArray());
        }

        #endregion
    }
}
