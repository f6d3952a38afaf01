/*
 * Builds and parses an encrypted search request made of a language byte, page, size, three string
 * arrays and a source string. Unlike the response, this payload is encrypted with DESUtil but not
 * compressed. The encoder always writes a 4-byte count for each array, zero when the array is null
 * or empty, then each element followed by a zero byte, and finally the source string with its
 * terminator. The decoder reads the same layout and reads an array only when more than four bytes
 * remain, so a short payload leaves later arrays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Communication.Protocol;
using Communication.Utils.Security;
using Communication.Packets.Base;

namespace Communication.Packets.Data
{
    public class DCPacketSearchNewIndexesRequest : DCPacketRequest
    {
        public int Page;
        public int Size;
        /// <summary>
        /// Each array travels as a count followed by that many zero-terminated UTF-8 strings.
        /// </summary>
        public string[] Keywords;
        public string[] Excepts;
        public string[] Ranges;
        public string Source;

        /// <summary>
        /// Same fixed 8-byte key as the response class. Both ends must use it.
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// Unlike in the response, Language is carried here as the first payload byte.
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        #region Decoder

        public DCPacketSearchNewIndexesRequest(byte[] Data) : base(Data)
        {
            // There is no decompression step, because the encoder encrypts the raw bytes directly.
            byte[] bResult = DESUtil.Decrypt(this.Data.ToArray(), this._EncryptKey);

            Language = (DCLanguage)bResult[0];
            // Fixed header: Language at offset 0, Page at 1–4 and Size at 5–8, so the variable
            // part starts at 9. A decrypted payload shorter than 9 bytes makes ToInt32 throw.
            Page = BitConverter.ToInt32(bResult, 1);
            Size = BitConverter.ToInt32(bResult, 5);

            int keywordCount = 0;
            int index = 9;
            byte[] bTemp = null;
            // The count is read only when more than four bytes remain after index. With 13 bytes
            // in total and index 9, the test 13 < 13 fails and Keywords stays null.
            if (index + 4 < bResult.Length)
            {
                List<string> list = new List<string>();
                //-------Keywords数组初始化
                bTemp = bResult.Skip(index).Take(4).ToArray();
                keywordCount = BitConverter.ToInt32(bTemp, 0);
                index += 4;

                // The loop also ends when index reaches the end of the buffer, so a count larger
                // than the strings present yields fewer elements.
                for (int i = 0; i < keywordCount && index < bResult.Length; i++)
                {
                    bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();

                    list.Add(Encoding.UTF8.GetString(bTemp));

                    index += bTemp.Length + 1;
                }

                Keywords = list.ToArray();
            }

            if (index + 4 < bResult.Length)
            {
                List<string> list = new List<string>();
                //-------Excepts数组初始化
                bTemp = bResult.Skip(index).Take(4).ToArray();
                // keywordCount is reused here to hold the Excepts count.
                keywordCount = BitConverter.ToInt32(bTemp, 0);
                index += 4;

                for (int i = 0; i < keywordCount && index < bResult.Length; i++)
                {
                    bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();

                    list.Add(Encoding.UTF8.GetString(bTemp));

                    index += bTemp.Length + 1;
                }

                Excepts = list.ToArray();
            }

            if (index + 4 < bResult.Length)
            {
                List<string> list = new List<string>();
                //-------Ranges数组初始化
                bTemp = bResult.Skip(index).Take(4).ToArray();
                // Reused once more, now for the Ranges count.
                keywordCount = BitConverter.ToInt32(bTemp, 0);
                index += 4;

                for (int i = 0; i < keywordCount && index < bResult.Length; i++)
                {
                    bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();

                    list.Add(Encoding.UTF8.GetString(bTemp));

                    index += bTemp.Length + 1;
                }

                Ranges = list.ToArray();
            }

            // Source is the last zero-terminated string. If no bytes remain, Skip yields nothing
            // and Source becomes empty.
            bTemp = bResult.Skip(index).TakeWhile(value => value != 0x00).ToArray();
            Source = Encoding.UTF8.GetString(bTemp);
            index += bTemp.Length + 1;
        }

        #endregion
        #region Encoder

        /// <summary>
        /// UserType and UserID are set on the packet, outside the encrypted payload.
        /// </summary>
        public DCPacketSearchNewIndexesRequest(DCLanguage Language, int Page, int Size, string[] Keywords, string[] Excepts, string[] Ranges, string Source, DCUserType userType, UInt64 userId)
        {
            this.UserType = userType;
            this.UserID = userId;

            List<byte> bResult = new List<byte>();

            bResult.Add((byte)Language);

            bResult.AddRange(BitConverter.GetBytes(Page));

            bResult.AddRange(BitConverter.GetBytes(Size));
            // A null or empty array is written as count zero. The decoder turns it into an empty
            // array, not null.
            if (Keywords != null && Keywords.Length > 0)
            {
                //-------Keywords数组
                bResult.AddRange(BitConverter.GetBytes(Keywords.Length));
                foreach (string s in Keywords)
                {
                    // Elements must not be null, since Encoding.UTF8.GetBytes throws on a null
                    // string. Only Source gets a null substitute.
                    bResult.AddRange(Encoding.UTF8.GetBytes(s));
                    bResult.Add(0x00);
                }
            }
            else
            {
                bResult.AddRange(BitConverter.GetBytes(0));
            }

            if (Excepts != null && Excepts.Length > 0)
            {
                //-------Excepts数组
                bResult.AddRange(BitConverter.GetBytes(Excepts.Length));
                foreach (string s in Excepts)
                {
                    bResult.AddRange(Encoding.UTF8.GetBytes(s));
                    bResult.Add(0x00);
                }
            }
            else
            {
                bResult.AddRange(BitConverter.GetBytes(0));
            }

            if (Ranges != null && Ranges.Length > 0)
            {
                //-------Ranges数组
                bResult.AddRange(BitConverter.GetBytes(Ranges.Length));
                foreach (string s in Ranges)
                {
                    bResult.AddRange(Encoding.UTF8.GetBytes(s));
                    bResult.Add(0x00);
                }
            }
            else
            {
                bResult.AddRange(BitConverter.GetBytes(0));
            }

            // A null Source is written as an empty string, so the payload always ends with a zero
            // byte.
            bResult.AddRange(Encoding.UTF8.GetBytes(Source == null ? string.Empty : Source));
            bResult.Add(0x00);

            //加密
            byte[] bTemp = DESUtil.Encrypt(bResult.ToArray(), this._EncryptKey);

            // Init receives the SearchNewIndexes command and the encrypted bytes.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.SearchNewIndexes, 1, 0, bTemp.ToArray());
        }

        #endregion
    }
}
