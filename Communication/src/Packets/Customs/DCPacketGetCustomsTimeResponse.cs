/*
 * Carries the reply to NewCustomTime: a result-code byte, optionally followed by a DCScManager
 * serialized as UTF-8 JSON. The payload is compressed and then encrypted with DESUtil. The sending
 * constructor leaves out the JSON when scManager is null. The byte-array constructor fills
 * ScodeManager only when bytes follow the result code, so a null manager is sent as one byte and
 * parsed back as null.
 */
using Communication.DataModels;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils;
using Communication.Utils.Security;
using Pellato.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Communication.Packets.Customs
{
    /// <summary>
    /// 海关数据更新时间返回
    /// </summary>
    public class DCPacketGetCustomsTimeResponse : DCPacketResponse 
    {
        /// <summary>
        /// 签名key
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 获取或设置 scManager
        /// </summary>
        public DCScManager ScodeManager { get; set; }


        /// <summary>
        /// 查询返回初始化
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketGetCustomsTimeResponse(byte[] Data) : base(Data)
        {
            byte[] DecodeData = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            DecodeData = CompressionUtil.Decompress(DecodeData);
            // The result code is always the first byte after decryption and decompression.
            this.ResultCode = (DCResultCode)DecodeData[0];

            // If only the result code is present, ScodeManager stays null.
            if (DecodeData.Length > 1)
            {
                // Everything after byte 0 is parsed as one JSON document, with no terminator.
                this.ScodeManager = JsonHelper.FromJsonTo<DCScManager>(Encoding.UTF8.GetString(DecodeData.Skip(1).ToArray()));
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="ResultCode"></param>
        public DCPacketGetCustomsTimeResponse(DCResultCode ResultCode, DCScManager scManager)
        {
            this.ResultCode = ResultCode;
            this.ScodeManager = scManager;

            List<byte> dataList = new List<byte>();
            dataList.Add((byte)ResultCode);

            // Skipping the JSON for a null manager keeps the payload at one byte, which the
            // parsing constructor treats as having no manager.
            if (scManager != null)
            {
                var scManagerStr=JsonHelper.ToJson(scManager);
                dataList.AddRange(Encoding.UTF8.GetBytes(scManagerStr));
            }

            // The result code is compressed and encrypted together with any JSON that follows it.
            byte[] zipedData = CompressionUtil.Compress(dataList.ToArray());
            byte[] resultData = DESUtil.Encrypt(zipedData, _EncryptKey);

            Init(DCPacket.GetIdentifer(), DCProtocolCommand.NewCustomTime, 1, 0, resultData);
        }
    }
}
