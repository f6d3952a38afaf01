/*
 * Sends a cached byte buffer over a TCP connection as numbered frames on a background thread.
 * Start puts the packet and the connection into a list and starts a thread on
 * TransferFileMultiFrame. That method pops the bytes cached under the packet's Identifer from
 * CacheManager and cuts them into chunks of at most 997 bytes. It sends each chunk as a DCPacket
 * carrying the total frame count and the chunk's index, then removes the cache entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Communication.Packets.Base;
using Communication.Sockets;
using Communication.Utils;

namespace EvbeZo.Protocol
{
    /// <summary>
    /// DCProtocol协议传送管理器
    /// </summary>
    public class DCProtocolTransferManager
    {
        /// <summary>
        /// 开始进行传送
        /// </summary>
        /// <param name="Connection"></param>
        /// <param name="Packet"></param>
        public void Start(TCPConnection Connection, DCPacket Packet)
        {
            // Each call starts a separate thread, so Start returns at once and several transfers
            // can run at the same time.
            Thread thread = new Thread(new ParameterizedThreadStart(TransferFileMultiFrame));
            thread.Name = "TCP_REPLY";

            // Order matters here: TransferFileMultiFrame reads the packet from position 0 and the
            // connection from position 1.
            List<object> Parameters = new List<object>();
            Parameters.Add(Packet);
            Parameters.Add(Connection);

            thread.Start(Parameters);
        }
       
        /// <summary>
        /// 分批次数据传输
        /// </summary>
        /// <param name="Parameters"></param>
        public void TransferFileMultiFrame(object Parameters)
        {
            List<object> Receive = Parameters as List<object>;

            TCPConnection Connection = Receive[1] as TCPConnection;
            DCPacket Packet = (DCPacket)Receive[0];
            // The data must already be cached under Packet.Identifer before Start is called.
            List<byte> dataBytes = CacheManager.Pop(Packet.Identifer);

            try
            {
                //一帧一帧的发送数据
                ushort i = 0;
                // Subtracting 27 from 1024 leaves 997 data bytes per frame.
                ushort BYTE_BUFF = 1024;
                //每次发送数据的最大字节个数应和 BYTE_BUFF有所区分（本来是正好对应的，但是为了避免完整的帧个数正好是发送的帧，增加最后一帧，所以会产生定义错误的情况，因此有所区分）
                ushort BytePerTime = Convert.ToUInt16(BYTE_BUFF - 27);//一次读取一帧的大小，
                ushort FrameNum = (ushort)(dataBytes.Count / BytePerTime);//发送数据的总帧数,当没有多余数据的时候正好对的上，但是当存在多余数据的时候就会比实际存在的帧数少一帧
                // For example, 2500 bytes gives 2500 / 997 = 2 with remainder 506, so FrameNum
                // becomes 3 and the frames carry 997, 997 and 506 bytes.
                if ((dataBytes.Count % BytePerTime) > 0)
                {
                    //如果能被整除表示恰好是整数个帧，如果不能被整除就会存在一个比较小的包，就会产生这个包少一帧
                    FrameNum++;
                }
                // The loop ends when Skip passes the end of the data and returns nothing; empty
                // data therefore sends no frames, with FrameNum 0.
                while (true)
                {
                    var temp = (dataBytes).Skip(i * BytePerTime).Take(BytePerTime).ToArray();
                    if (temp.Length == 0)
                    {
                        break;
                    }

                    // i++ gives this frame the current index and then advances it, so indexes run
                    // from 0 to FrameNum - 1, and every frame repeats the same FrameNum.
                    DCPacket sendPacket = new DCPacket(Packet.Identifer, Packet.Command, FrameNum, i++, temp.ToArray());

                    Connection.Send(sendPacket.ToBinary());
                    
                }
                Debug.Print("结束：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            }
            catch
            {
            }

            // This runs after a normal finish and also after an exception, because the catch
            // swallows errors; either way the cache entry is removed, and the frames after a
            // failed send are not sent.
            CacheManager.Remove(Packet.Identifer);    
        }
    }
}
