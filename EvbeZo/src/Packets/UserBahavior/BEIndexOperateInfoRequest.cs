/*
 * Packs a BEIndexOperateInfo and its list of detail records into one encrypted packet body, and
 * unpacks such a body back into the same objects. The sending constructor builds the plaintext in
 * this order: a language byte, the info object's JSON followed by a zero byte, a 4-byte detail
 * count, then each detail's fields. Strings are written zero-terminated, and numbers are
 * fixed-width with a zero byte after each. It encrypts this with DESUtil under _EncryptKey and
 * passes it to Init with command SendBEIndexInfo. The receiving constructor decrypts the base
 * packet's Data with the same key and walks the plaintext with a running offset in that same
 * order, so any field added or reordered on one side must change on the other too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvbeZo.DataModels;
using Communication.Packets.Base;
using EvbeZo.Protocol;
using Communication.Protocol;
using Communication.Utils.Security;
using Pellato.Helper;
namespace EvbeZo.Packets.UserBahavior
{
    /// <summary>
    /// 请求上传BEIndexOperateInfo包
    /// </summary>
    public class BEIndexOperateInfoRequest : DCPacketRequest
    {
        /// <summary>
        /// 传入对象BEIndexOperateInfo
        /// </summary>
        public BEIndexOperateInfo BEIndexOperateInfo { get; set; }

        /// <summary>
        /// 传入Detail列表对象
        /// </summary>
        public List<BEIndexOperateDetail> BEIndexOperateDetails { get; set; }
        /// <summary>
        /// The 8-byte key used by both constructors; the bytes one side encrypts only decode on the
        /// other while this array is the same for both.
        /// </summary>
        private byte[] _EncryptKey = { 0x01, 0x23, 0x45, 0x67, 0x89, 0xab, 0xcd, 0xef };

        /// <summary>
        /// 客户端语言
        /// </summary>
        public DCLanguage Language = DCLanguage.CHS;

        /// <summary>
        /// 接收时构建BEIndexOperateInfoRequest
        /// </summary>
        /// <param name="Data"></param>
        public BEIndexOperateInfoRequest(Byte[] Data)
            : base(Data)
        {
            //指标操作详情列表
            BEIndexOperateDetails = new List<BEIndexOperateDetail>();
            //解密
            Byte[] decryptByte = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // Byte 0 of the plaintext is the language, written by the sender's first list.Add.
            Language = (DCLanguage)decryptByte[0];
            int index = 1;
            // Reads the JSON text from offset 1 up to, but not including, the first zero byte; if
            // there is no zero byte, the whole rest of the plaintext is taken.
            Byte[] bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
            var str = Encoding.UTF8.GetString(bytes);
            //BEIndexOperateInfo
            BEIndexOperateInfo = JsonHelper.FromJsonTo<BEIndexOperateInfo>(str);
           
            // Skips the JSON bytes plus their zero terminator, so index lands on the 4-byte count;
            // for example, 20 JSON bytes give index 1 + 20 + 1 = 22.
            index += bytes.Length + 1;
            // Read in the machine's byte order to match BitConverter.GetBytes(count) on the
            // sender; a count of 0 skips the loop and leaves the list empty.
            var Num = BitConverter.ToInt32(decryptByte.Skip(index).Take(4).ToArray(), 0);
            index += 4;
            //解码每个详情
            for (int i = 0; i < Num; i++)
            {
                // Each detail's fields are read in the same order the sending constructor writes
                // them, and each string's zero terminator is skipped by adding 1 to its length.
                BEIndexOperateDetail indexOperateDetail = new BEIndexOperateDetail();
                bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
                indexOperateDetail.Index_serial_number = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
                indexOperateDetail.Index_operate_type = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
                indexOperateDetail.Index_code = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
                indexOperateDetail.Index_source = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
                indexOperateDetail.Category_id = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                // Is_derivative is read as a fixed 4-byte int rather than with TakeWhile, because
                // its bytes may contain zeros; the 5-byte step covers the 4 bytes plus the
                // sender's zero separator.
                indexOperateDetail.Is_derivative = BitConverter.ToInt32(decryptByte.Skip(index).Take(4).ToArray(), 0);
                index += 5;

                bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
                indexOperateDetail.Operational_formula = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
                indexOperateDetail.Relation_Index = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                // Start_time takes 8 bytes plus one separator, hence the step of 9; reading it as
                // UInt64 and casting to long keeps the bit pattern the sender wrote with
                // GetBytes(long).
                indexOperateDetail.Start_time = (long)BitConverter.ToUInt64(decryptByte, index);
                index += 9;

                // End_time uses the same 8-byte-plus-separator layout as Start_time.
                indexOperateDetail.End_time = (long)BitConverter.ToUInt64(decryptByte, index);
                index += 9;

                bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
                indexOperateDetail.Note1 = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                bytes = decryptByte.Skip(index).TakeWhile((value, index2) => value != 0).ToArray();
                indexOperateDetail.Note2 = Encoding.UTF8.GetString(bytes);
                index += bytes.Length + 1;

                // A detail is added only after all of its fields are read, so the list holds
                // complete records in wire order.
                BEIndexOperateDetails.Add(indexOperateDetail);
            }
        }

        /// <summary>
        /// 发送时构建BEIndexOperateInfoRequest
        /// </summary>
        /// <param name="Language"></param>
        /// <param name="bEIndexOperateInfo"></param>
        /// <param name="bEIndexOperateDetails"></param>
        /// <param name="userType"></param>
        /// <param name="userId"></param>
        public BEIndexOperateInfoRequest(DCLanguage Language, BEIndexOperateInfo bEIndexOperateInfo, List<BEIndexOperateDetail> bEIndexOperateDetails, DCUserType userType, ulong userId)
        {
            // UserType and UserID are set on the base packet before Init builds it.
            UserType = userType;
            UserID = userId;

            this.BEIndexOperateInfo = bEIndexOperateInfo;
            this.BEIndexOperateDetails = bEIndexOperateDetails;

            List<byte> list = new List<byte>();
            list.Add((byte)Language);
            // A null info writes no JSON, only the terminator below, so the receiver gets an empty
            // string in that spot.
            if (bEIndexOperateInfo != null)
            {
                string json = JsonHelper.ToJson(bEIndexOperateInfo);
                list.AddRange(Encoding.UTF8.GetBytes(json));
            }
            // This terminator is written even when the info is null, which keeps the count
            // directly after it where the receiver expects it.
            list.Add(0);
            // A null detail list is encoded as count 0 with no records following.
            var count = bEIndexOperateDetails == null ? 0 : bEIndexOperateDetails.Count;
            list.AddRange(BitConverter.GetBytes(count));

            if (bEIndexOperateDetails != null && bEIndexOperateDetails.Count > 0)
            {
                foreach (var indexOperateDetail in bEIndexOperateDetails)
                {
                    // Null strings are written as empty, so every field still leaves its zero
                    // terminator and the receiver's offsets stay aligned.
                    list.AddRange(Encoding.UTF8.GetBytes((indexOperateDetail.Index_serial_number) ?? ""));
                    list.Add(0);

                    list.AddRange(Encoding.UTF8.GetBytes((indexOperateDetail.Index_operate_type) ?? ""));
                    list.Add(0);

                    list.AddRange(Encoding.UTF8.GetBytes((indexOperateDetail.Index_code) ?? ""));
                    list.Add(0);

                    list.AddRange(Encoding.UTF8.GetBytes((indexOperateDetail.Index_source) ?? ""));
                    list.Add(0);

                    list.AddRange(Encoding.UTF8.GetBytes((indexOperateDetail.Category_id) ?? ""));
                    list.Add(0);

                    // The int's raw 4 bytes are written here, and the zero byte after them is the
                    // separator the receiver steps over with index += 5.
                    list.AddRange(BitConverter.GetBytes(indexOperateDetail.Is_derivative));

                    list.Add(0);

                    list.AddRange(Encoding.UTF8.GetBytes((indexOperateDetail.Operational_formula) ?? ""));
                    list.Add(0);

                    list.AddRange(Encoding.UTF8.GetBytes((indexOperateDetail.Relation_Index) ?? ""));
                    list.Add(0);

                    // Start_time and End_time each take 8 bytes plus a zero separator, matching
                    // the receiver's steps of 9.
                    list.AddRange(BitConverter.GetBytes(indexOperateDetail.Start_time));
                    list.Add(0);

                    list.AddRange(BitConverter.GetBytes(indexOperateDetail.End_time));
                    list.Add(0);

                    list.AddRange(Encoding.UTF8.GetBytes((indexOperateDetail.Note1) ?? ""));
                    list.Add(0);

                    list.AddRange(Encoding.UTF8.GetBytes((indexOperateDetail.Note2) ?? ""));
                    list.Add(0);
                }
            }
            //加密
            Byte[] crypterBytes = DESUtil.Encrypt(list.ToArray(), _EncryptKey);
            // Init gets a new identifier, the SendBEIndexInfo command, the literal arguments 1 and
            // 0, and the encrypted body.
            Init(DCPacket.GetIdentifer(), DCProtocolCommand.SendBEIndexInfo, 1, 0, crypterBytes.ToArray());
        }
    }
}
