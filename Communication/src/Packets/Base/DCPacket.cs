/*
 * Builds and parses the frames exchanged over the link and hands out identifiers from one static
 * counter. A frame is start byte 104, the data length as a 4-byte int written twice, 104 again, a
 * 4-byte identifier, a command byte, 2-byte frame count and sequence, an 8-byte user ID, a
 * user-type byte, the data, a checksum byte and end byte 22, so 30 bytes plus the data. Subclasses
 * either pass received bytes to the parsing constructor, which locates and checks a frame with
 * VerifyFrame, or encode a payload and call the building Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Communication.Protocol;
using Communication.Utils.Security;

namespace Communication.Packets.Base
{
    /// <summary>
    /// api和MCServer之间传输的网络数据报
    /// </summary>
    public class DCPacket
    {
        /// <summary>
        /// Shared by every packet: CreateIdentifer returns the current value then advances it,
        /// GetIdentifer only reads it, and the building Init advances it after each frame. E.g. at
        /// 5, a response built with GetIdentifer gets 5 and the counter becomes 6.
        /// </summary>
        private static uint IdentiferHandler = 0;
        public static uint CreateIdentifer()
        {
            return IdentiferHandler++;
        }

        public static uint GetIdentifer()
        {
            return IdentiferHandler;
        }

        public static ulong GlobalUserID { get; set; }
        public static DCUserType GlobalUserType { get; set; }

        /// <summary>
        /// Holds the whole frame from start byte to end byte; Data and SetIdentifer index into it
        /// at fixed offsets.
        /// </summary>
        private List<Byte> Body = new List<byte>() { };

        private int DataLen = 0;

        public DCPacket()
        {
        }

        public List<Byte> Data
        {
            get
            {
                // The data region starts after the 28-byte header; each access builds a new list,
                // so callers should convert it once.
                return Body.Skip(28).Take(DataLen).ToList();
            }
        }
        public DCProtocolCommand Command { get; set; }
        public uint Identifer { get; private set; }
        public DCFrameVerifyResult VerifyResult { get; private set; }
        public UInt16 FrameCount { get; private set; }
        public UInt16 FrameSeq { get; private set; }


        /// <summary>
        /// 用户编号
        /// </summary>
        public ulong UserID { get; set; }
        /// <summary>
        /// 用户类型
        /// </summary>
        public DCUserType UserType { get; set; }

        /// <summary>
        /// 处理结果
        /// </summary>
        public DCResultCode ResultCode { get; set; }


        public byte[] ToBinary()
        {
            return Body.ToArray();
        }

        /// <summary>
        /// 构造函数，根据用户提供的数据帧构造一个实例
        /// </summary>
        /// <param name="SourceFrame">用户提供的数据，由帧起始符、帧长度、帧起始符、命令码、帧序号等信息和用户数据正文组成</param>
        public DCPacket(byte[] SourceFrame)
        {
            Init(SourceFrame);
        }

        /// <summary>
        /// 构造后初始化
        /// </summary>
        /// <param name="Data">数据帧</param>
        public void Init(byte[] Data)
        {

            int i;
            int j;

            // VerifyFrame can find the frame after leading bytes; i is its start and j its full
            // length. On any other result, Body and the fields stay unchanged and VerifyResult
            // tells why.
            VerifyResult = VerifyFrame(Data.ToList(), out i, out j);
            if (VerifyResult == DCFrameVerifyResult.OK)
            {
                byte[] SourceFrame = Data.Skip(i).Take(j).ToArray();
                Body.Clear();
                Body.AddRange(SourceFrame);
                //取得数据区长度
                DataLen = BitConverter.ToInt32(SourceFrame, 1);
                //取得Identifer
                Identifer = BitConverter.ToUInt32(SourceFrame, 10);
                //取得协议命令码
                this.Command = (DCProtocolCommand)SourceFrame[14];
                //取得协议帧个数
                this.FrameCount = BitConverter.ToUInt16(SourceFrame, 15);
                //取得协议帧序号
                this.FrameSeq = BitConverter.ToUInt16(SourceFrame, 17);

                // The user ID sits at offsets 19 to 26 and the user type at 27, the last header
                // byte before the data.
                UserID = BitConverter.ToUInt64(SourceFrame, 19);
                UserType = (DCUserType)SourceFrame[27];
            }
        }

        /// <summary>
        /// Replaces the whole frame bytes without updating DataLen or the parsed fields.
        /// </summary>
        protected void SetBody(byte[] BodyData)
        {
            Body.Clear();
            Body.AddRange(BodyData);
        }

        /// <summary>
        /// 构造一个新的数据帧
        /// </summary>
        /// <param name="CommandCode">协议命令码</param>
        /// <param name="FrameCount">数据帧总数</param>
        /// <param name="FrameSeq">数据帧序号</param>
        /// <param name="Data">数据正文</param>
        public DCPacket(uint Identifer, DCProtocolCommand Command, UInt16 FrameCount, UInt16 FrameSeq, byte[] Data)
        {
            Init(Identifer, Command, FrameCount, FrameSeq, Data);
        }

        /// <summary>
        /// 构造一个新的数据帧
        /// </summary>
        /// <param name="CommandCode">协议命令码</param>
        /// <param name="FrameCount">数据帧总数</param>
        /// <param name="FrameSeq">数据帧序号</param>
        /// <param name="Data">数据正文</param>
        public void Init(uint Identifer, DCProtocolCommand Command, UInt16 FrameCount, UInt16 FrameSeq, byte[] Data)
        {

            // Appends to Body, so it expects a freshly constructed packet; UserID and UserType are
            // read from the properties at this point and must be set beforehand.
            int iDataLen = Data.Length;
            DataLen = iDataLen;

            this.Identifer = Identifer;

            this.Command = Command;
            this.FrameCount = FrameCount;
            this.FrameSeq = FrameSeq;
            //构造协议帧

            //协议起始标志 1
            Body.Add((Byte)104);
            //数据长度 相加为 4 + 4 + 1 + 4 + 1 + 2 + 2 + 8 + 1
            Body.AddRange(BitConverter.GetBytes(iDataLen));
            Body.AddRange(BitConverter.GetBytes(iDataLen));
            Body.Add((Byte)104);
            Body.AddRange(BitConverter.GetBytes(Identifer));
            Body.Add((Byte)Command);
            Body.AddRange(BitConverter.GetBytes(FrameCount));
            Body.AddRange(BitConverter.GetBytes(FrameSeq));

            Body.AddRange(BitConverter.GetBytes(UserID));
            Body.Add((byte)UserType);
            Body.AddRange(Data);
            // The checksum is the sum of every preceding byte cut to its low 8 bits, e.g. a sum of
            // 300 stores 44.
            Byte fieldChecksumCal = (Byte)Body.Sum(o => (int)o);
            Body.Add(fieldChecksumCal);
            Body.Add((Byte)22);
            IdentiferHandler++;
        }

        /// <summary>
        /// Patches the identifier at offsets 10 to 13 of a built frame, then recomputes the
        /// checksum over all bytes except the last two, since changing those bytes changes the sum.
        /// </summary>
        public void SetIdentifer(UInt32 NewIdentifer)
        {
            Byte[] arr = BitConverter.GetBytes(NewIdentifer);
            Body[10] = arr[0];
            Body[11] = arr[1];
            Body[12] = arr[2];
            Body[13] = arr[3];
            this.Identifer = NewIdentifer;
            Byte fieldChecksumCal = (Byte)Body.Take(Body.Count - 2).Sum(o => (int)o);
            Body[Body.Count - 2] = fieldChecksumCal;
        }

        public DCPacket(DCProtocolCommand Command, byte[] Data)
            : this(0, Command, 1, 0, Data)
        {
        }

        public DCPacket(DCProtocolCommand Command, uint Identifer, byte[] Data)
            : this(Identifer, Command, 1, 0, Data)
        {
        }

        /// <summary>
        /// Scans each offset for a header candidate: 104 at k and at k + 9, with both copies of the
        /// length equal. The first candidate decides the result, because too few bytes, a missing
        /// end byte 22 or a checksum mismatch stop the scan without trying later offsets. Start and
        /// Count remain -1 unless the result is OK, and an empty list returns InvalidFrame.
        /// </summary>
        public static DCFrameVerifyResult VerifyFrame(List<byte> Data, out int Start, out int Count)
        {
            byte[] SourceFrame = Data.ToArray();
            int DataLen = 0;
            Count = -1;
            Start = -1;
            DCFrameVerifyResult rslt = DCFrameVerifyResult.InvalidFrame;

            for (int k = 0; k < Data.Count; k++)
            {
                if (SourceFrame.Length > k + 9 && SourceFrame[k] == 104
                    && SourceFrame[k + 9] == 104
                    && SourceFrame[k + 1] == SourceFrame[k + 5]
                    && SourceFrame[k + 2] == SourceFrame[k + 6]
                    && SourceFrame[k + 3] == SourceFrame[k + 7]
                    && SourceFrame[k + 4] == SourceFrame[k + 8])
                {
                    //验证帧的合法性
                    //验证帧起始符1、帧起始符2与帧结束符
                    DataLen = BitConverter.ToInt32(SourceFrame, k + sizeof(Byte));


                    // A complete frame needs 30 + DataLen bytes from k; e.g. DataLen 3 needs 33
                    // bytes, with the checksum at k + 31 and the end byte at k + 32.
                    if (SourceFrame.Length < k + sizeof(Byte) + sizeof(int) + sizeof(int) + sizeof(Byte) + sizeof(uint) + sizeof(Byte) + sizeof(ushort) + sizeof(ushort) + sizeof(ulong) + sizeof(Byte) + DataLen + sizeof(Byte) + sizeof(Byte))
                    {
                        rslt = DCFrameVerifyResult.InvalidFrame;
                        break;
                    }


                    if (SourceFrame[k + sizeof(Byte) + sizeof(int) + sizeof(int) + sizeof(Byte) + sizeof(uint) + sizeof(Byte) + sizeof(ushort) + sizeof(ushort) + sizeof(ulong) + sizeof(Byte) + DataLen + sizeof(Byte) + sizeof(Byte) - 1] != 22)
                    {
                        rslt = DCFrameVerifyResult.InvalidFrame;
                        break;
                    }
                    // The checksum covers the 28 header bytes plus the data, leaving out itself
                    // and the end byte.
                    List<byte> lstChecked = Data.Skip(k).Take(sizeof(Byte) + sizeof(int) + sizeof(int) + sizeof(Byte) + sizeof(uint) + sizeof(Byte) + sizeof(ushort) + sizeof(ushort) + sizeof(ulong) + sizeof(Byte) + DataLen /*除去校验和结束符*/).ToList();
                    Byte fieldChecksumCal = (Byte)lstChecked.Sum(o => (int)o);
                    Byte fieldChecksum = SourceFrame[k + sizeof(Byte) + sizeof(int) + sizeof(int) + sizeof(Byte) + sizeof(uint) + sizeof(Byte) + sizeof(ushort) + sizeof(ushort) + sizeof(ulong) + sizeof(Byte) + DataLen];
                    if (fieldChecksumCal != fieldChecksum)
                    {
                        rslt = DCFrameVerifyResult.ChecksumMismatch;
                        break;
                    }

                    Start = k;
                    Count = sizeof(Byte) + sizeof(int) + sizeof(int) + sizeof(Byte) + sizeof(uint) + sizeof(Byte) + sizeof(ushort) + sizeof(ushort) + sizeof(ulong) + sizeof(Byte) + DataLen + sizeof(Byte) + sizeof(Byte);
                    rslt = DCFrameVerifyResult.OK;

                    break;
                }
                else
                {
                    rslt = DCFrameVerifyResult.InvalidFrame;
                }
            }
            return rslt;
        }
    }

    /// <summary>
    /// Response base in which the result code is the first byte of the data.
    /// </summary>
    public class DCPacketResponse : DCPacket
    {
        public DCPacketResponse()
        {

        }

        /// <summary>
        /// Builds a frame whose data is only the result-code byte, under the current shared
        /// identifier.
        /// </summary>
        public DCPacketResponse(DCProtocolCommand Command, DCResultCode ResultCode)
        {
            this.Init(DCPacket.GetIdentifer(), Command, 1, 0, CreateBinaryData(ResultCode));
        }

        public byte[] CreateBinaryData(DCResultCode ResultCode)
        {
            return new List<byte> { (byte)ResultCode }.ToArray();
        }

        /// <summary>
        /// Reads ResultCode from the first data byte when there is data; subclasses with encrypted
        /// data overwrite it after decrypting.
        /// </summary>
        public DCPacketResponse(Byte[] Data)
            : base(Data)
        {
            //取得处理结果
            if (this.Data.Count > 0)
            {
                this.ResultCode = (DCResultCode)this.Data[0];
            }
        }

        protected void SetData(Byte[] BodyData)
        {
            SetBody(BodyData);
        }
    }


}
