/*
 * Encodes and decodes the payloads of four packet types: a paged keyword search request and its
 * response, an index-location lookup request and its response, and a password-change response.
 * Each type has two constructors. One parses received bytes, which it passes to the base class and
 * then reads back through Data. The other serializes its own fields and calls Init with a fresh
 * identifier and a command value. Integers are written and read with BitConverter, and strings are
 * UTF-8 ending in a zero byte. The search and location responses are compressed before DES
 * encryption and decompressed after decryption, while the requests and the password response are
 * only encrypted, so both sides must apply these steps in mirrored order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Utils.Security;
using Communication.Utils;
using Communication.DataModels;
using Pellato.Helper;

namespace Communication.Packets.Abroad
{

    /// <summary>
    ///   英文指标/搜索/自定义指标 数据结构：最新备案指标
    /// </summary>
    public class DCPacketEnSearchIndexesRequest : DCPacketRequest
    {
        #region Variables
        /// <summary>
        /// Eight-byte DES key used both to encrypt in the parameter constructor and to decrypt in
        /// the parsing constructor, so a peer must hold the same bytes for the payload to
        /// round-trip.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        #region Structure Of Request Packet
        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;

        /// <summary>
        /// 页标
        /// </summary>
        public int Page = 0;

        /// <summary>
        /// 每页大小 如果0则获取全部
        /// </summary>
        public int Size = 0;

        /// <summary>
        /// 关键字数组
        /// </summary>
        public string[] Keywords = null;

        /// <summary>
        /// 排除字数组
        /// </summary>
        public string[] Excepts = null;

        /// <summary>
        /// 范围词数组
        /// </summary>
        public string[] Ranges = null;

        /// <summary>
        /// 来源(queryPosion,keywordResult,keywordAddPublish),为空时无意义。
        /// </summary>
        public string Source = null;

        #endregion Structure Of Request Packet

        #endregion Variables

        #region Constructors

        /// <summary>
        /// 从数据流中构建，解析请求包数据
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketEnSearchIndexesRequest(byte[] Data)
            : base(Data)
        {
            // The payload arrives through the base class's Data member and is decrypted whole
            // before any field is read.
            byte[] DecryptedData = Communication.Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // Decrypted layout: byte 0 is the language, bytes 1-4 the page, bytes 5-8 the size,
            // then three counted string lists and a trailing source string, in the order the other
            // constructor writes them.
            this.Language = (DCLanguage)DecryptedData[0];

            this.Page = BitConverter.ToInt32(DecryptedData, 1);

            this.Size = BitConverter.ToInt32(DecryptedData, 5);

            // offset is the running read position; it starts at 9, just past the language byte and
            // the two ints.
            int Count = 0;
            int offset = 9;

            // A list is read only when more than four bytes remain past offset; otherwise the
            // array stays null. For example, a 13-byte payload fails 9 + 4 < 13, so Keywords stays
            // null rather than becoming an empty array.
            if (offset + 4 < DecryptedData.Length)
            {
                List<string> list = new List<string>();

                // The four count bytes are copied into their own array so BitConverter can read
                // them from index 0.
                byte[] data = DecryptedData.Skip(offset).Take(4).ToArray();

                Count = BitConverter.ToInt32(data, 0);

                offset += 4;
                // A count of zero skips the loop and yields an empty array instead of null.
                for (int i = 0; i < Count; i++)
                {
                    // TakeWhile stops at the first zero byte, so the terminator is not part of
                    // data.
                    data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();

                    list.Add(System.Text.Encoding.UTF8.GetString(data));

                    // Moves past the string and its one-byte terminator; for "gdp" the offset
                    // advances by 4.
                    offset += data.Length + 1;
                }

                this.Keywords = list.ToArray();
            }

            // Same framing as the keyword block, starting from the offset that block left behind,
            // so the lists must stay in keyword, except, range order.
            if (offset + 4 < DecryptedData.Length)
            {
                List<string> list = new List<string>();

                byte[] data = DecryptedData.Skip(offset).Take(4).ToArray();

                Count = BitConverter.ToInt32(data, 0);

                offset += 4;
                for (int i = 0; i < Count; i++)
                {
                    data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();

                    list.Add(System.Text.Encoding.UTF8.GetString(data));

                    offset += data.Length + 1;
                }

                this.Excepts = list.ToArray();
            }

            // Ranges follow the excepts with identical framing.
            if (offset + 4 < DecryptedData.Length)
            {
                List<string> list = new List<string>();

                byte[] data = DecryptedData.Skip(offset).Take(4).ToArray();

                Count = BitConverter.ToInt32(data, 0);

                offset += 4;
                for (int i = 0; i < Count; i++)
                {
                    data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();

                    list.Add(System.Text.Encoding.UTF8.GetString(data));

                    offset += data.Length + 1;
                }

                this.Ranges = list.ToArray();
            }

            // Source is the zero-terminated text after the three lists; when no bytes remain, Skip
            // yields nothing and Source decodes to an empty result rather than null.
            byte[] bSource = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
            this.Source = System.Text.Encoding.UTF8.GetString(bSource);
            offset += bSource.Length + 1;
        }


        /// <summary>
        /// 使用参数构建请求包
        /// </summary>
        public DCPacketEnSearchIndexesRequest(DCLanguage Language, int Page, int Size, string[] Keywords, string[] Excepts, string[] Ranges, string Source, DCUserType userType, ulong userId)
        {
            #region 将请求信息存入子类对象中

            // The user identity is kept on the packet object and is not part of the encrypted
            // payload.
            this.UserType = userType;
            this.UserID = userId;

            #endregion 将请求信息存入子类对象中

            #region 构建请求数据

            // Bytes are appended in exactly the order the parsing constructor reads them.
            List<byte> bytes = new List<byte>();

            bytes.Add((byte)Language);

            // Each int takes four bytes, which gives the fixed read offsets 1 and 5 used when
            // parsing.
            bytes.AddRange(BitConverter.GetBytes(Page));
            bytes.AddRange(BitConverter.GetBytes(Size));

            // A null or empty array is still written as a zero count, so the reader finds a
            // four-byte count at this position either way.
            if (Keywords != null && Keywords.Length > 0)
            {
                bytes.AddRange(BitConverter.GetBytes(Keywords.Length));
                foreach (var item in Keywords)
                {
                    bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(item));
                    // The zero byte ends each item, so items must not contain a zero character;
                    // the reader would stop there and misalign every later field.
                    bytes.Add(0x00);
                }
            }
            else
            {
                bytes.AddRange(BitConverter.GetBytes(0));
            }


            // Excepts use the same count-then-terminated-strings framing as keywords.
            if (Excepts != null && Excepts.Length > 0)
            {
                bytes.AddRange(BitConverter.GetBytes(Excepts.Length));
                foreach (var item in Excepts)
                {
                    bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(item));
                    bytes.Add(0x00);
                }
            }
            else
            {
                bytes.AddRange(BitConverter.GetBytes(0));
            }

            // Ranges are written last of the three lists, matching the read order.
            if (Ranges != null && Ranges.Length > 0)
            {
                bytes.AddRange(BitConverter.GetBytes(Ranges.Length));
                foreach (var item in Ranges)
                {
                    bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(item));
                    bytes.Add(0x00);
                }
            }
            else
            {
                bytes.AddRange(BitConverter.GetBytes(0));
            }


            // A null Source is sent as just the terminator, which the reader turns back into an
            // empty string, not null.
            bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(Source ?? ""));
            bytes.Add(0x00);


            // Requests are only encrypted; no compression step precedes this, unlike the responses
            // below.
            byte[] newData = DESUtil.Encrypt(bytes.ToArray(), _EncryptKey);

            #endregion 构建请求数据

            // Init receives a fresh identifier and the EnSearchIndexes command, the same command
            // value the response passes to Init.
            this.Init(
                DCPacket.GetIdentifer(),
                DCProtocolCommand.EnSearchIndexes,
                1,
                0x00,
                newData.ToArray());
        }

        #endregion Constructors
    }

    /// <summary>
    /// 英文最新备案指标：主要应用于搜索结果。
    /// </summary>
    public class DCPacketEnSearchIndexesResponse : DCPacketResponse
    {
        #region Variables

        /// <summary>
        /// Same key role as in the request: it is used for both building and parsing this response.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        #region Structure Of Response Packet

        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;

        /// <summary>
        /// 页标
        /// </summary>
        public int Page = 0;

        /// <summary>
        /// 每页大小
        /// </summary>
        public int Size = 0;

        /// <summary>
        /// 总页数
        /// </summary>
        public int Pages = 0;

        /// <summary>
        /// 总行数
        /// </summary>
        public int TotalRows = 0;

        /// <summary>
        /// 指标数组
        /// </summary>
        public List<DCNewIndexInfo> DCNewIndexInfoList;

        #endregion Structure Of Response Packet

        #endregion Variables

        #region Constructors

        /// <summary>
        /// 从数据流中构建，解析响应包数据
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketEnSearchIndexesResponse(byte[] Data)
            : base(Data)
        {
            // The list is created before parsing, so a zero item count still leaves an empty list,
            // never null.
            DCNewIndexInfoList = new List<DCNewIndexInfo>();
            // Decryption comes first and decompression second, the reverse of the building
            // constructor, which compresses and then encrypts.
            byte[] DecryptedData = Communication.Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            DecryptedData = CompressionUtil.Decompress(DecryptedData);
            #region 解析响应数据
            // Byte 0 is the result code, followed by five ints: page, size, pages, total rows and
            // item count.
            ResultCode = (DCResultCode)DecryptedData[0];

            // Each int advances offset by 4, so after the five header ints the first item starts
            // at offset 21.
            int offset = 1;
            byte[] data = DecryptedData.Skip(offset).Take(4).ToArray();
            this.Page = BitConverter.ToInt32(data, 0);
            offset += 4;

            data = DecryptedData.Skip(offset).Take(4).ToArray();
            this.Size = BitConverter.ToInt32(data, 0);
            offset += 4;

            data = DecryptedData.Skip(offset).Take(4).ToArray();
            this.Pages = BitConverter.ToInt32(data, 0);
            offset += 4;

            data = DecryptedData.Skip(offset).Take(4).ToArray();
            this.TotalRows = BitConverter.ToInt32(data, 0);
            offset += 4;

            data = DecryptedData.Skip(offset).Take(4).ToArray();
            int count = BitConverter.ToInt32(data, 0);
            offset += 4;

            DCNewIndexInfo DCWYCIItem;
            // Each item is three ints followed by twelve zero-terminated strings, in the order the
            // building constructor writes them; parsing relies on count matching the items
            // actually present.
            for (int i = 0; i < count; ++i)
            {
                // A new instance for each iteration keeps every list entry separate.
                DCWYCIItem = new DCNewIndexInfo();

                data = DecryptedData.Skip(offset).Take(4).ToArray();
                DCWYCIItem.DataType = BitConverter.ToInt32(data, 0);
                offset += 4;

                data = DecryptedData.Skip(offset).Take(4).ToArray();
                DCWYCIItem.UpdateStatus = BitConverter.ToInt32(data, 0);
                offset += 4;

                data = DecryptedData.Skip(offset).Take(4).ToArray();
                DCWYCIItem.ReleaseCycle = BitConverter.ToInt32(data, 0);
                offset += 4;

                // From here on each string is read up to its zero byte and offset skips that byte
                // too, so an empty field takes exactly one byte.
                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.EnDescription = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.IndexCode = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.EnKeywords = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.EnName = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.EnShowName = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.SourceName = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.EnUpdateDesc = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                // The start and end dates travel as plain text and are stored without any date
                // parsing.
                DCWYCIItem.DataStartDate = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.DataEndDate = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.Unit = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                // LastValue is also carried as text, not as a number.
                DCWYCIItem.LastValue = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                data = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
                DCWYCIItem.Plate = System.Text.Encoding.UTF8.GetString(data);
                offset += data.Length + 1;

                // The item is added only after all fifteen fields are read, so every entry in the
                // list is complete.
                DCNewIndexInfoList.Add(DCWYCIItem);
            }
            #endregion 解析响应数据
        }

        /// <summary>
        /// 从指定参数构建响应包
        /// </summary>
        public DCPacketEnSearchIndexesResponse(DCResultCode ResultCode, int Page, int Size, int Pages, int TotalRows, List<DCNewIndexInfo> DCNewIndexInfoList)
        {
            // The caller's list reference is stored as given, not a copy.
            this.ResultCode = ResultCode;
            this.DCNewIndexInfoList = DCNewIndexInfoList;
            this.Page = Page;
            this.Size = Size;
            this.Pages = Pages;
            this.TotalRows = TotalRows;
            // A null list is encoded as a count of zero, which the parser turns into an empty
            // list.
            int Count = 0;
            if (DCNewIndexInfoList != null)
                Count = DCNewIndexInfoList.Count;

            #region 构建响应数据

            List<byte> dataList = new List<byte>();

            // Written first because the parser reads byte 0 as the result code.
            dataList.Add((byte)this.ResultCode);

            dataList.AddRange(BitConverter.GetBytes(Page));
            dataList.AddRange(BitConverter.GetBytes(Size));
            dataList.AddRange(BitConverter.GetBytes(Pages));
            dataList.AddRange(BitConverter.GetBytes(TotalRows));

            dataList.AddRange(BitConverter.GetBytes(Count));

            // Items are written only when present; the count already written tells the reader how
            // many to expect.
            if (Count > 0)
            {
                foreach (DCNewIndexInfo item in DCNewIndexInfoList)
                {
                    // Three ints come first, then each string with ?? "" so a null field becomes
                    // an empty string plus terminator, since Encoding.GetBytes throws on null.
                    dataList.AddRange(BitConverter.GetBytes(item.DataType));
                    dataList.AddRange(BitConverter.GetBytes(item.UpdateStatus));
                    dataList.AddRange(BitConverter.GetBytes(item.ReleaseCycle));
                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.EnDescription ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.IndexCode ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.EnKeywords ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.EnName ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.EnShowName ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.SourceName ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.EnUpdateDesc ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.DataStartDate ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.DataEndDate ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.Unit ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.LastValue ?? ""));
                    dataList.Add(0x00);

                    dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(item.Plate ?? ""));
                    dataList.Add(0x00);
                }
            }

            // Compresses first and then encrypts; the parsing constructor decrypts and then
            // decompresses.
            byte[] newData = CompressionUtil.Compress(dataList.ToArray());
            byte[] encryptionData = DESUtil.Encrypt(newData, _EncryptKey);
            #endregion 构建响应数据

            // Uses the same EnSearchIndexes command as the request.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnSearchIndexes, 1, 0x00, encryptionData);
        }

        #endregion Constructors
    }

    /// <summary>
    ///   英文指标/搜索/自定义指标 数据结构：指标同名检测 定位
    /// </summary>
    public class DCPacketEnSearchPositionRequest : DCPacketRequest
    {
        #region Variables
        /// <summary>
        /// Key shared by this request's encode and decode paths.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        #region Structure Of Request Packet
        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;
        /// <summary>
        /// 要查询的指标CODE
        /// </summary>
        public string IndexCode;
        #endregion Structure Of Request Packet
        #endregion Variables

        #region Constructors
        /// <summary>
        /// 从数据流中构建，解析请求包数据
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketEnSearchPositionRequest(byte[] Data)
            : base(Data)
        {
            // The payload is one language byte followed by the index code, with no length or
            // terminator.
            byte[] DecryptedData = Communication.Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            this.Language = (DCLanguage)DecryptedData[0];
            // Everything after byte 0 is decoded as the code, so the code runs to the end of the
            // decrypted bytes; a one-byte payload yields an empty code.
            this.IndexCode = System.Text.Encoding.UTF8.GetString(DecryptedData, 1, DecryptedData.Length - 1);

        }
        /// <summary>
        /// 使用参数构建请求包
        /// </summary>
        public DCPacketEnSearchPositionRequest(DCLanguage Language, string IndexCode, DCUserType userType, ulong userId)
        {
            #region 将请求信息存入子类对象中
            // The identity is kept on the packet, outside the encrypted bytes.
            this.UserType = userType;
            this.UserID = userId;
            #endregion 将请求信息存入子类对象中

            #region 构建请求数据

            List<byte> bytes = new List<byte>();
            bytes.Add((byte)Language);
            // IndexCode must not be null, because Encoding.GetBytes throws on null; no terminator
            // is added, since the reader takes the remainder.
            bytes.AddRange(System.Text.Encoding.UTF8.GetBytes(IndexCode));

            byte[] newData = DESUtil.Encrypt(bytes.ToArray(), _EncryptKey);
            #endregion 构建请求数据

            // EnGetIndexLocation is the command the matching response also passes to Init.
            this.Init(
                DCPacket.GetIdentifer(), 
                DCProtocolCommand.EnGetIndexLocation,
                1, 
                0x00,
                newData.ToArray());
        }
        #endregion Constructors
    }

    /// <summary>
    /// 英文指标/搜索/自定义指标 数据结构：指标同名检测 定位
    /// </summary>
    public class DCPacketEnSearchPositionResponse : DCPacketResponse
    {
        #region Variables
        /// <summary>
        /// Key used both to build and to parse this response.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        #region Structure Of Response Packet
        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;
        private DCCategoryAndIndex _CategoryAndIndex;
        /// <summary>
        /// 分类指标结果集
        /// </summary>
        public DCCategoryAndIndex CategoryAndIndex
        {
            get { return _CategoryAndIndex; }
            set { _CategoryAndIndex = value; }
        }

        #endregion Structure Of Response Packet
        #endregion Variables
        #region Constructors
        /// <summary>
        /// 从数据流中构建，解析响应包数据
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketEnSearchPositionResponse(byte[] Data)
            : base(Data)
        {
            // Decrypt and then decompress, mirroring the compress-then-encrypt order of the
            // building constructor.
            byte[] DecryptedData = Communication.Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);
            DecryptedData = CompressionUtil.Decompress(DecryptedData);
            #region 解析响应数据
            // Byte 0 is the result code, and the rest is JSON ending in a zero byte.
            this.ResultCode = (DCResultCode)DecryptedData[0];
            int offset = 1;
            // Reads the JSON up to the first zero byte; when the builder had no result object,
            // nothing follows the code and this is empty.
            byte[] bJson = DecryptedData.Skip(offset).TakeWhile((value, index) => value != 0x00).ToArray();
           string json = System.Text.Encoding.UTF8.GetString(bJson);
            // Deserialized with FromJsonTo, while the builder serializes with ToJson, so the two
            // must agree on the format.
            CategoryAndIndex = json.FromJsonTo<DCCategoryAndIndex>();
            #endregion 解析响应数据
        }
        /// <summary>
        /// 从指定参数构建响应包
        /// </summary>
        public DCPacketEnSearchPositionResponse(DCResultCode ResultCode, DCCategoryAndIndex dccategoryandindex)
        {
            // The result object is stored as given before being serialized.
            this.ResultCode = ResultCode;
            this.CategoryAndIndex = dccategoryandindex;
            #region 构建响应数据
            
            List<byte> dataList = new List<byte>();

            dataList.Add((byte)this.ResultCode);
            // With a null result only the result-code byte is sent, with no JSON and no
            // terminator.
            if (dccategoryandindex != null)
            {
                string json = dccategoryandindex.ToJson();
                dataList.AddRange(System.Text.Encoding.UTF8.GetBytes(json));
                dataList.Add(0x00);
            }

            // Compresses and then encrypts, the order the parsing constructor undoes.
            byte[] newData = CompressionUtil.Compress(dataList.ToArray());
            byte[] encryptionData = DESUtil.Encrypt(newData, _EncryptKey);
            #endregion 构建响应数据

            this.Init(
                DCPacket.GetIdentifer(), 
                DCProtocolCommand.EnGetIndexLocation,
                1, 
                0x00, 
                encryptionData);
        }
        #endregion Constructors
    }


    /// <summary>
    /// 修改密码
    /// </summary>
    public class DCPacketEnChangePasswordResponse : DCPacketResponse
    {
        #region Variables
        /// <summary>
        /// Key used both to build and to parse this response.
        /// </summary>
        private byte[] _EncryptKey = new byte[8] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        #region Structure Of Response Packet

        /// <summary>
        /// 语言
        /// </summary>
        public DCLanguage Language = DCLanguage.ENU;

        #endregion Structure Of Response Packet
        #endregion Variables
        #region Constructors
        /// <summary>
        /// 从数据流中构建，解析响应包数据
        /// </summary>
        /// <param name="Data"></param>
        public DCPacketEnChangePasswordResponse(byte[] Data)
            : base(Data)
        {
            // Only decrypted: this payload is not compressed, unlike the search and location
            // responses.
            byte[] DecryptedData = Communication.Utils.Security.DESUtil.Decrypt(this.Data.ToArray(), _EncryptKey);

            // Exactly two bytes are read, the result code and then the language, the order the
            // building constructor writes them.
            this.ResultCode = (DCResultCode)DecryptedData[0];
            this.Language = (DCLanguage)DecryptedData[1];
        }

        /// <summary>
        /// 从指定参数构建响应包
        /// </summary>
        public DCPacketEnChangePasswordResponse(DCResultCode ResultCode, DCLanguage Language)
        {
            this.ResultCode = ResultCode;
            this.Language = Language;

            #region 构建响应数据

            // The payload is just two bytes, matching the two reads in the parsing constructor.
            List<byte> dataList = new List<byte>();

            dataList.Add((byte)this.ResultCode);
            dataList.Add((byte)this.Language);

            // Encrypted without compression, consistent with the parsing constructor.
            byte[] encryptionData = DESUtil.Encrypt(dataList.ToArray(), _EncryptKey);

            #endregion 构建响应数据

            // Tagged with the EnChangePassword command and a fresh identifier.
            this.Init(DCPacket.GetIdentifer(), DCProtocolCommand.EnChangePassword, 1, 0x00, encryptionData);
        }
        #endregion Constructors
    }
}
