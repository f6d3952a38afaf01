/*
 * Encodes and decodes the reply to the EnGetCategoryTree command. The reply holds a result code, a
 * parent id, a counted list of category records and a counted list of indicator records. The
 * sending constructor writes these into a byte list, compresses it and DES-encrypts it with the
 * class key before passing it to Init. The receiving constructor undoes those steps in reverse
 * order and reads each field at a running offset. Each field is found only by its position after
 * the one before it, so both constructors must keep the same field order, sizes and zero
 * terminators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;
using Communication.Packets.Base;
using Communication.DataModels;
using Communication.Utils.Security;
using Communication.Utils;

namespace Communication.Packets.Abroad
{
    /// <summary>
    /// 获取栏目树响应
    /// </summary>
    public class DCPacketEnGetCategoryTreeResponse : DCPacketResponse
    {
        /// <summary>
        /// 栏目列表
        /// </summary>
        public List<DCCategoryInfo> DCCategoryInfoList;
        /// <summary>
        /// 指标列表
        /// </summary>
        public List<DCNewIndexInfo> DCIndexInfoList;

        /// <summary>
        /// Backing field for ParentId, which travels as 8 bytes directly after the one-byte result
        /// code.
        /// </summary>
        private ulong parentId;
        /// <summary>
        /// 父节点Id
        /// </summary>
        public ulong ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }
        /// <summary>
        /// 加密KEY
        /// </summary>
        private byte[] _EncryptKey = new byte[] { 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };
        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Data">数据包</param>
        public DCPacketEnGetCategoryTreeResponse(byte[] Data)
            : base(Data)
        {
            // The lists are created before parsing, so a count of zero leaves them empty instead
            // of null.
            DCCategoryInfoList = new List<DCCategoryInfo>();
            DCIndexInfoList = new List<DCNewIndexInfo>();
            // 解密数据
            byte[] buf = DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            // The sender compresses and then encrypts, so decryption must come first and
            // decompression second.
            buf = CompressionUtil.Decompress(buf);
            //由数据写入成员列表
            ResultCode = (DCResultCode)buf[0];
            // bodyIndex is the running read offset; byte 0 is the result code, so body fields
            // start at offset 1.
            int bodyIndex = 1;
            byte[] bytes;
            //父节点Id
            bytes = buf.Skip(bodyIndex).Take(8).ToArray();
            // BitConverter reads in the machine's byte order, which matches the writer's GetBytes
            // only when both ends use the same byte order.
            ParentId = BitConverter.ToUInt64(bytes, 0);
            bodyIndex += 8;
            //栏目列表个数
            bytes = buf.Skip(bodyIndex).Take(4).ToArray();
            // A zero or negative count skips the loop entirely.
            int count = BitConverter.ToInt32(bytes, 0);
            bodyIndex += 4;
            //栏目列表
            for (int i = 0; i < count; i++)
            {
                // Each category record has a fixed 13-byte head (1 flag byte, 8-byte id, 4-byte
                // priority) followed by three zero-terminated UTF-8 strings.
                DCCategoryInfo CategoryInfo = new DCCategoryInfo();
                //是否最后一级节点
                bytes = buf.Skip(bodyIndex).Take(1).ToArray();
                // ToBoolean treats any non-zero byte as true.
                CategoryInfo.IsLastNode = BitConverter.ToBoolean(bytes, 0);
                bodyIndex++;
                //栏目ID
                bytes = buf.Skip(bodyIndex).Take(8).ToArray();
                CategoryInfo.Id = BitConverter.ToInt64(bytes, 0);
                bodyIndex += 8;
                //权重
                bytes = buf.Skip(bodyIndex).Take(4).ToArray();
                CategoryInfo.Priority = BitConverter.ToInt32(bytes, 0);
                bodyIndex += 4;
                //英文描述名
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                CategoryInfo.EnDescription = Encoding.UTF8.GetString(bytes);
                // The offset also skips the terminator; for example, "GDP" takes 3 bytes plus 1,
                // so bodyIndex moves forward 4.
                bodyIndex += bytes.Length + 1;
                //英文名称
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                CategoryInfo.EnName = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //英文显示名称
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                CategoryInfo.EnShowName = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                // Records are added in wire order, so list order matches the sender's order.
                DCCategoryInfoList.Add(CategoryInfo);
            }
            //指标列表个数
            bytes = buf.Skip(bodyIndex).Take(4).ToArray();
            // The indicator count starts right after the last category record, so any offset slip
            // in the category loop shifts this read.
            int count2 = BitConverter.ToInt32(bytes, 0);
            bodyIndex += 4;
            //指标列表
            for (int i = 0; i < count2; i++)
            {
                // Each indicator record has a fixed 14-byte head (two flag bytes and three 4-byte
                // ints) followed by eleven zero-terminated strings in the same order the writer
                // emits them.
                DCNewIndexInfo IndexInfo = new DCNewIndexInfo();
                //相关资讯
                bytes = buf.Skip(bodyIndex).Take(1).ToArray();
                IndexInfo.RelatedInfo = BitConverter.ToBoolean(bytes, 0);
                bodyIndex += 1;
                //相关报告
                bytes = buf.Skip(bodyIndex).Take(1).ToArray();
                IndexInfo.RelatedReport = BitConverter.ToBoolean(bytes, 0);
                bodyIndex += 1;
                //指标属性
                bytes = buf.Skip(bodyIndex).Take(4).ToArray();
                IndexInfo.DataType = BitConverter.ToInt32(bytes, 0);
                bodyIndex += 4;
                //价格标志
                bytes = buf.Skip(bodyIndex).Take(4).ToArray();
                IndexInfo.UpdateStatus = BitConverter.ToInt32(bytes, 0);
                bodyIndex += 4;
                //发布周期
                bytes = buf.Skip(bodyIndex).Take(4).ToArray();
                IndexInfo.ReleaseCycle = BitConverter.ToInt32(bytes, 0);
                bodyIndex += 4;
                //英文描述名
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                IndexInfo.EnDescription = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //指标代码
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                IndexInfo.IndexCode = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //英文关键词
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                IndexInfo.EnKeywords = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //英文英文名
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                IndexInfo.EnName = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //英文显示名称
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                IndexInfo.EnShowName = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //英文数据来源
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                IndexInfo.EnSourceName = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //货币/单位
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                IndexInfo.EnUpdateDesc = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //数据开始日期
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                // Start and end dates travel as text, not as numbers, and are kept as strings.
                IndexInfo.DataStartDate = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //数据结束日期
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                IndexInfo.DataEndDate = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //英文单位
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                IndexInfo.EnUnit = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                //最新值
                bytes = buf.Skip(bodyIndex).TakeWhile(value => value != 0).ToArray();
                // LastValue is also carried as text and is never parsed into a number here.
                IndexInfo.LastValue = Encoding.UTF8.GetString(bytes);
                bodyIndex += bytes.Length + 1;
                DCIndexInfoList.Add(IndexInfo);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public DCPacketEnGetCategoryTreeResponse(DCResultCode ResultCode, List<DCCategoryInfo> DCCategoryInfoList, List<DCNewIndexInfo> DCIndexInfoList, ulong ParentId)
        {
            // The caller's lists are stored as given, and the body is built from them straight
            // away.
            this.ResultCode = ResultCode;
            this.DCCategoryInfoList = DCCategoryInfoList;
            this.DCIndexInfoList = DCIndexInfoList;
            this.ParentId = ParentId;
            // A null list is written as count 0, so the reading side gets an empty list instead of
            // null.
            int categoryInfoCount = (DCCategoryInfoList == null) ? 0 : DCCategoryInfoList.Count;
            int indexInfoCount = (DCIndexInfoList == null) ? 0 : DCIndexInfoList.Count;
            List<byte> lstData = new List<byte>();
            //填充包体
            lstData.Add((byte)ResultCode);
            // The order here (result byte, 8-byte parent id, 4-byte count) must match the offsets
            // the parsing constructor reads.
            lstData.AddRange(BitConverter.GetBytes(ParentId));
            lstData.AddRange(BitConverter.GetBytes(categoryInfoCount));
            if (categoryInfoCount > 0)
            {
                foreach (DCCategoryInfo value in DCCategoryInfoList)
                {
                    // GetBytes(bool) yields one byte; with Id and Priority the head is 13 bytes,
                    // so a record with EnDescription "ab", EnName "" and EnShowName "x" takes 13 +
                    // 3 + 1 + 2 = 19 bytes.
                    lstData.AddRange(BitConverter.GetBytes(value.IsLastNode));
                    lstData.AddRange(BitConverter.GetBytes(value.Id));
                    lstData.AddRange(BitConverter.GetBytes(value.Priority));
                    // A null string is written as an empty one, which is just its terminator, so
                    // the reader gets "" back rather than null.
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnDescription ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnName ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnShowName ?? ""));
                    lstData.Add(0);
                }
            }
            // The indicator count is written even when it is zero, because the reader always
            // expects these 4 bytes.
            lstData.AddRange(BitConverter.GetBytes(indexInfoCount));
            if (indexInfoCount > 0)
            {
                foreach (DCNewIndexInfo value in DCIndexInfoList)
                {
                    // Two one-byte flags followed by three 4-byte ints give the 14-byte head the
                    // reader skips through.
                    lstData.AddRange(BitConverter.GetBytes(value.RelatedInfo));
                    lstData.AddRange(BitConverter.GetBytes(value.RelatedReport));
                    lstData.AddRange(BitConverter.GetBytes(value.DataType));
                    lstData.AddRange(BitConverter.GetBytes(value.UpdateStatus));
                    lstData.AddRange(BitConverter.GetBytes(value.ReleaseCycle));
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnDescription ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.IndexCode ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnKeywords ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnName ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnShowName ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnSourceName ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnUpdateDesc ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.DataStartDate ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.DataEndDate ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.EnUnit ?? ""));
                    lstData.Add(0);
                    lstData.AddRange(Encoding.UTF8.GetBytes(value.LastValue ?? ""));
                    lstData.Add(0);
                }
            }
            // The whole body, including the result code, is compressed before encryption, and the
            // reader reverses both steps.
            lstData = CompressionUtil.Compress(lstData.ToArray()).ToList<byte>();
            // 加密数据
            byte[] encryptData=DESUtil.Encrypt(lstData.ToArray(),_EncryptKey);
            // The encrypted body becomes the packet payload under the EnGetCategoryTree command;
            // on receipt, the base constructor exposes it as this.Data for the parsing
            // constructor.
            Init(GetIdentifer(),
                 DCProtocolCommand.EnGetCategoryTree,
                 (UInt16)DCDataFormat.Include,
                 0,
                 encryptData);
        }
    }
}
