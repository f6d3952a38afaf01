/*
 * Converts a directory listing to and from the encrypted payload of a GetDirectory response
 * packet. The byte-array constructor first decrypts the body with the class key and then
 * decompresses it. It then moves one running offset through the bytes to rebuild each directory
 * and its categories. The list constructor writes the same fields in the same order, compresses
 * and encrypts the bytes, and passes them to Init. A change to field order, width or terminators
 * has to be made in both constructors together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.DataModels;
using Communication.Utils.Security;
using Communication.Utils;

namespace Communication.Packets.Data
{
    public class DCPacketGetDirectoryResponse : DCPacketResponse
    {
        /// <summary>
        /// 加密密钥
        /// </summary>
        private byte[] _EncryptKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 目录信息
        /// </summary>
        public List<DCDirectory> Directorys;

        /// <summary>
        /// 获取目录 响应
        /// </summary>
        public DCPacketGetDirectoryResponse(byte[] Data)
            : base(Data)
        {
            // The list exists before decoding starts, so a count of zero still leaves an empty,
            // non-null list.
            Directorys = new List<DCDirectory>();
            // The sender's steps are undone in reverse order: decrypt first, then decompress. The
            // result starts with a one-byte result code.
            var reallydata = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            var binflate = CompressionUtil.Decompress(reallydata);
            this.ResultCode = (DCResultCode)binflate[0];
            int offset = 1;
            // Offset 1 skips the result code. The next four bytes are the directory count, in the
            // machine byte order BitConverter wrote them in. If the payload is shorter than this,
            // ToInt32 throws.
            byte[] lBytes = binflate.Skip(offset).Take(4).ToArray();
            int lCounts = BitConverter.ToInt32(lBytes, 0);
            offset = offset + 4;

            for (int i = 0; i < lCounts; i++)
            {
                DCDirectory tDirectory = new DCDirectory();
                // Each directory starts with a fixed 21-byte block: Id (8 bytes), ParentId (8),
                // Priority (4) and Published (1).
                lBytes = binflate.Skip(offset).Take(8).ToArray();
                tDirectory.Id = BitConverter.ToInt64(lBytes, 0);
                offset = offset + 8;


                lBytes = binflate.Skip(offset).Take(8).ToArray();
                tDirectory.ParentId = BitConverter.ToInt64(lBytes, 0);
                offset = offset + 8;

                lBytes = binflate.Skip(offset).Take(4).ToArray();
                tDirectory.Priority = BitConverter.ToInt32(lBytes, 0);
                offset = offset + 4;

                lBytes = binflate.Skip(offset).Take(1).ToArray();
                // Any nonzero byte reads as true.
                tDirectory.Published = BitConverter.ToBoolean(lBytes, 0);
                offset = offset + 1;

                // Names end at a zero byte. The offset moves past the text and that terminator, so
                // the name "ab" moves it by 3. If no terminator is present, the read runs to the
                // end of the buffer.
                lBytes = binflate.Skip(offset).TakeWhile((value, index) => value != 0).ToArray();
                tDirectory.Name = Encoding.UTF8.GetString(lBytes);
                offset = offset + lBytes.Length + 1;

                // The category count follows the name. For example, a directory named "ab" with no
                // categories takes 21 + 3 + 4 = 28 bytes.
                lBytes = binflate.Skip(offset).Take(4).ToArray();
                int lCategoryCounts = BitConverter.ToInt32(lBytes, 0);
                offset = offset + 4;

                tDirectory.CategoryInfoList = new List<DCCategoryInfo>();
                for (int j = 0; j < lCategoryCounts; j++)
                {
                    DCCategoryInfo info = new DCCategoryInfo();

                    // Each category is Id (8 bytes) and Priority (4), then three zero-terminated
                    // strings: Description, Name and ShowName, in the order the writer emits them.
                    lBytes = binflate.Skip(offset).Take(8).ToArray();
                    info.Id = BitConverter.ToInt64(lBytes, 0);
                    offset = offset + 8;

                    lBytes = binflate.Skip(offset).Take(4).ToArray();
                    info.Priority = BitConverter.ToInt32(lBytes, 0);
                    offset = offset + 4;


                    lBytes = binflate.Skip(offset).TakeWhile((value, index) => value != 0).ToArray();
                    info.Description = Encoding.UTF8.GetString(lBytes);
                    offset = offset + lBytes.Length + 1;

                    lBytes = binflate.Skip(offset).TakeWhile((value, index) => value != 0).ToArray();
                    info.Name = Encoding.UTF8.GetString(lBytes);
                    offset = offset + lBytes.Length + 1;

                    lBytes = binflate.Skip(offset).TakeWhile((value, index) => value != 0).ToArray();
                    info.ShowName = Encoding.UTF8.GetString(lBytes);
                    offset = offset + lBytes.Length + 1;

                    tDirectory.CategoryInfoList.Add(info);
                }
                Directorys.Add(tDirectory);
            }
        }

        /// <summary>
        /// 获取目录 响应
        /// </summary>
        /// <param name="ResultCode"></param>
        /// <param name="Directorys"></param>
        public DCPacketGetDirectoryResponse(DCResultCode ResultCode, List<DCDirectory> Directorys)
        {
            this.ResultCode = ResultCode;
            this.Directorys = Directorys;

            // A null list is sent as count 0, so the reader builds an empty list rather than null.
            int len = Directorys == null ? 0 : Directorys.Count;
            List<byte> data = new List<byte>();
            data.Add((byte)ResultCode);
            data.AddRange(BitConverter.GetBytes(len));

            if (len > 0)
            {
                foreach (DCDirectory directory in Directorys)
                {
                    data.AddRange(BitConverter.GetBytes(directory.Id));
                    data.AddRange(BitConverter.GetBytes(directory.ParentId));
                    data.AddRange(BitConverter.GetBytes(directory.Priority));
                    // A bool is written as one byte, which matches the single byte the reader
                    // takes for Published.
                    data.AddRange(BitConverter.GetBytes(directory.Published));

                    // A null string is written as empty, leaving only the zero terminator the
                    // reader looks for.
                    data.AddRange(Encoding.UTF8.GetBytes(directory.Name ?? ""));
                    data.Add(0);

                    // A null category list is also written as count 0, and the inner loop is
                    // skipped.
                    int lCategoryCounts = directory.CategoryInfoList == null ? 0 : directory.CategoryInfoList.Count;

                    data.AddRange(BitConverter.GetBytes(lCategoryCounts));

                    if (lCategoryCounts > 0)
                    {
                        foreach (DCCategoryInfo info in directory.CategoryInfoList)
                        {
                            data.AddRange(BitConverter.GetBytes(info.Id));
                            data.AddRange(BitConverter.GetBytes(info.Priority));

                            data.AddRange(Encoding.UTF8.GetBytes(info.Description ?? ""));
                            data.Add(0);

                            data.AddRange(Encoding.UTF8.GetBytes(info.Name ?? ""));
                            data.Add(0);

                            data.AddRange(Encoding.UTF8.GetBytes(info.ShowName ?? ""));
                            data.Add(0);
                        }
                    }
                }
            }
            // The bytes are compressed before they are encrypted. The reader depends on this order
            // when it decrypts and then decompresses.
            byte[] binflate = CompressionUtil.Compress(data.ToArray());
            byte[] reallydata = DESUtil.Encrypt(binflate, _EncryptKey);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetDirectory, 1, 0, reallydata);
        }
    }
}
