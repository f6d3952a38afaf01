/*
 * Carries the bulk-commodity listing: a result code, a main title with its ARGB color, and up to
 * 255 entries, each with four colors and four display strings. CreateBinaryData builds the body:
 * the result byte, the uint32 title color, the zero-terminated title and a one-byte entry count.
 * Each entry then adds four uint32 colors followed by title, current value, raisement and ratio as
 * zero-terminated UTF-8. CreateBinaryData compresses and DES-encrypts this, and the packing
 * constructor passes the result straight to Init. The unpacking constructor decrypts, decompresses
 * and reads the same layout with a running offset into ARGBColor, MainTitle and BCList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;

namespace Communication.Packets.Data
{
    /// <summary>
    /// 主力矿数据的响应包
    /// </summary>
    public class DCPacketGetBulkCommodityResponse : DCPacketResponse
    {
        /// <summary>
        /// Same key bytes as the bulk-commodity request.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x10, 0x32, 0x54, 0x76, 0x98, 0xBA, 0xDC, 0xFE };
        public DCLanguage Language = DCLanguage.CHS;
        public List<DCBulkCommodityInfo> BCList = new List<DCBulkCommodityInfo>();
        private string mainTitle;
        /// <summary>
        /// 标题
        /// </summary>
        public string MainTitle
        {
            get { return mainTitle; }
            set { mainTitle = value; }
        }
        private UInt32 aRGBColor;
        /// <summary>
        /// 颜色
        /// </summary>
        public UInt32 ARGBColor
        {
            get { return aRGBColor; }
            set { aRGBColor = value; }
        }
        /// <summary>
        /// 构造函数（解包）
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public DCPacketGetBulkCommodityResponse(byte[] Data)
            : base(Data)
        {
            //1.解密
            byte[] decryptedData = Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // Decompression must follow decryption, because CreateBinaryData compressed and then
            // encrypted.
            decryptedData = Utils.CompressionUtil.Decompress(decryptedData);
            this.ResultCode = (DCResultCode)decryptedData[0];
            //===============基本信息==================
            int index = 1;
            // Read straight from bytes 1 to 4 with an offset, not copied out first.
            this.ARGBColor = BitConverter.ToUInt32(decryptedData, index);
            index += 4;
            // The title starts at offset 5. For title "T" the terminator sits at 6, the count byte
            // at 7, and the first entry at 8.
            var titleByte = decryptedData.Skip(index).TakeWhile(o => o != 0).ToArray();
            index += titleByte.Length + 1;
            this.MainTitle = Encoding.UTF8.GetString(titleByte);
            // A single byte, so at most 255 entries can be described.
            byte Num = decryptedData[index];
            index++;

            // Clears the list so it holds only the entries decoded from this body.
            BCList.Clear();
            for (int i = 0; i < Num; i++)
            {
                DCBulkCommodityInfo info = new DCBulkCommodityInfo();
                // The four 4-byte colors take 16 bytes, so for a first entry at offset 8 its
                // strings begin at 24.
                info.TitleColor = BitConverter.ToUInt32(decryptedData, index);
                index += 4;
                info.CV_Color = BitConverter.ToUInt32(decryptedData, index);
                index += 4;
                info.RV_Color = BitConverter.ToUInt32(decryptedData, index);
                index += 4;
                info.Ratio_Color = BitConverter.ToUInt32(decryptedData, index);
                index += 4;


                // Each of the four strings moves the offset by its length plus one for the
                // terminator.
                titleByte = decryptedData.Skip(index).TakeWhile(o => o != 0).ToArray();
                index += titleByte.Length + 1;
                info.Title = Encoding.UTF8.GetString(titleByte);


                var CVByte = decryptedData.Skip(index).TakeWhile(o => o != 0).ToArray();
                index += CVByte.Length + 1;
                info.CurrentValue = Encoding.UTF8.GetString(CVByte);

                var raiseByte = decryptedData.Skip(index).TakeWhile(o => o != 0).ToArray();
                index += raiseByte.Length + 1;
                info.Raisement = Encoding.UTF8.GetString(raiseByte);

                var ratioByte = decryptedData.Skip(index).TakeWhile(o => o != 0).ToArray();
                index += ratioByte.Length + 1;
                info.Ratio = Encoding.UTF8.GetString(ratioByte);

                BCList.Add(info);
            }

        }

        /// <summary>
        /// 构造函数（打包）
        /// </summary>
        /// <param name="ResultCode"></param>
        /// <param name="MainTitle"></param>
        /// <param name="ARGBColor"></param>
        /// <param name="BulkCommodityList"></param>
        public DCPacketGetBulkCommodityResponse(DCResultCode ResultCode, string MainTitle, UInt32 ARGBColor, List<DCBulkCommodityInfo> BulkCommodityList)
        {
          // CreateBinaryData already returns the compressed, encrypted body, so nothing more is
          // encoded here.
          byte[] result =  CreateBinaryData(ResultCode, MainTitle,  ARGBColor,BulkCommodityList);
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.GetBulkCommodityInfo, 1, 0, result.ToArray());
        }

        /// <summary>
        /// Returns the finished payload. The constructor's ARGBColor arrives here as
        /// MainTitleColor, and the parser reads it back into ARGBColor.
        /// </summary>
        public byte[] CreateBinaryData(DCResultCode ResultCode, string MainTitle, UInt32 MainTitleColor, List<DCBulkCommodityInfo> BulkCommodityList)
        {
            List<byte> dataBytes = new List<byte>();
            // 现将标题和颜色打包
            dataBytes.Add((byte)ResultCode);
            dataBytes.AddRange(BitConverter.GetBytes(MainTitleColor));
            // MainTitle has no null fallback, unlike the entry strings, and Encoding.GetBytes
            // throws on null, so it must be set.
            dataBytes.AddRange(Encoding.UTF8.GetBytes(MainTitle));
            dataBytes.Add(0);
            //打包数组结构：先是主力矿个数  1byte
            dataBytes.Add((byte)BulkCommodityList.Count);
            for (int i = 0; i < (byte)BulkCommodityList.Count; i++)
            {
                DCBulkCommodityInfo item = BulkCommodityList[i];

                dataBytes.AddRange(BitConverter.GetBytes(item.TitleColor));
                dataBytes.AddRange(BitConverter.GetBytes(item.CV_Color));
                dataBytes.AddRange(BitConverter.GetBytes(item.RV_Color));
                dataBytes.AddRange(BitConverter.GetBytes(item.Ratio_Color));
                //====================

                dataBytes.AddRange(Encoding.UTF8.GetBytes(item.Title ?? ""));
                dataBytes.Add(0);

                dataBytes.AddRange(Encoding.UTF8.GetBytes(item.CurrentValue ?? ""));
                dataBytes.Add(0);

                dataBytes.AddRange(Encoding.UTF8.GetBytes(item.Raisement ?? ""));
                dataBytes.Add(0);

                dataBytes.AddRange(Encoding.UTF8.GetBytes(item.Ratio ?? ""));
                dataBytes.Add(0);
            }
            // Compression comes before encryption; the unpacking constructor reverses the order.
            byte[] compressedData = Utils.CompressionUtil.Compress(dataBytes.ToArray());
            byte[] encryptedData = Utils.Security.DESUtil.Encrypt(compressedData, _EncryptKey);
            return encryptedData;
        }
    }
}
