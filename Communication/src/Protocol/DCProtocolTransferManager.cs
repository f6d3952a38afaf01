/*
 * Sends a cached payload back over a TCP connection as numbered frames on a background thread.
 * Start hands the packet and connection to TransferFileMultiFrame on a new thread named TCP_REPLY.
 * That method pops the payload stored under the packet's identifier and cuts it into chunks. It
 * sends each chunk as a DCPacket with the original identifier and command plus the frame count and
 * index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Communication.Packets.Base;
using Communication.Sockets;
using Communication.Utils;
using System.Diagnostics;
using System.Threading;
namespace Communication.Protocol
{
    public class DCProtocolTransferManager
    {
        public void Start(TCPConnection Connection, DCPacket Packet)
        {
            Thread thread = new Thread(TransferFileMultiFrame);
            thread.Name = "TCP_REPLY";
            List<object> parameters = new List<object>();
            parameters.Add(Packet);
            parameters.Add(Connection);
            thread.Start(parameters);
        }

        public void TransferFileMultiFrame(object Parameters)
        {
            // Positions must match Start: item 0 is the packet, item 1 the connection.
            List<object> parameters = Parameters as List<object>;
            TCPConnection Connection = parameters[1] as TCPConnection;
            DCPacket Packet = (DCPacket)parameters[0];

            List<byte> _data = CacheManager.Pop(Packet.Identifer);
            try
            {
                const ushort ALL_FRAME_LENGTH = 1024;
                const ushort FRAME_HEAD_LENGTH = 27;
                // Each frame carries 1024 - 27 = 997 payload bytes.
                ushort UF_FRAME_CONT = (ushort)(ALL_FRAME_LENGTH - FRAME_HEAD_LENGTH);

                ushort PACK_COUNT = (ushort)(_data.Count / UF_FRAME_CONT);
                // Ceiling division: 2000 bytes gives 2 full frames plus a 6-byte remainder, so 3
                // frames.
                if (_data.Count % UF_FRAME_CONT > 0) PACK_COUNT += 1;
                ushort PACK_INDEX = 0;
                while (true)
                {
                    byte[] _fileContent = _data.Skip(PACK_INDEX * UF_FRAME_CONT).Take(UF_FRAME_CONT).ToArray();
                    // The loop stops once the offset passes the data, so an empty payload sends no
                    // frame.
                    if (_fileContent.Length == 0)
                    {
                        break;
                    }
                    // The post-increment numbers frames 0 to PACK_COUNT - 1.
                    DCPacket sendPacket = new DCPacket(Packet.Identifer, Packet.Command, PACK_COUNT, PACK_INDEX++, _fileContent);
                    Connection.Send(sendPacket.ToBinary());
                }
                Debug.Print("结束：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff"));
            }
            catch
            { }
            // This runs after the catch, so the cache entry is removed even when sending throws.
            CacheManager.Remove(Packet.Identifer);
        }
    }
}
