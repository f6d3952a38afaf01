/*
 * Sends packets over one TCP connection and blocks the caller until the matching multi-frame reply
 * has been reassembled. Each request registers a ManualResetEvent under the packet's Identifer
 * before sending. The receive handler stores every incoming frame in HighLevelCache and sets that
 * event once the cached frame count equals the FrameCount carried in the frame. Request then takes
 * the assembled bytes from the cache, removes the entry, and wraps them in a new DCPacket. An
 * optional ProgressBar is updated on its own dispatcher as frames arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Communication.Packets.Base;
using Communication.Sockets;
using System.Windows.Controls;
using log4net;

namespace Protocol.Managers
{
	public class RequestAgentManger
	{
        /// <summary>
        /// One connection per instance, opened by the constructor.
        /// </summary>
        ClientPeer client = new ClientPeer();
        ILog log = LogManager.GetLogger("Communication");

        /// <summary>
        /// This map is shared between the calling thread in Request and the receive thread in
        /// client_PacketRecieved, which is why both lock on it.
        /// </summary>
        Dictionary<uint, ManualResetEvent> ResetEvents = new Dictionary<uint, ManualResetEvent>();
        Dictionary<uint, DCPacket> PacketsDic = new Dictionary<uint, DCPacket>();
        /// <summary>
        /// Set at the start of each request and read by the receive handler, which updates whatever
        /// bar was current when each frame arrived.
        /// </summary>
        ProgressBar ProgressDisplay;
        /// <summary>
        /// Because this lock is static, requests run one at a time across all instances, not just
        /// within one.
        /// </summary>
        private static object _syncroot=new object();

        /// <summary>
        /// Connect runs synchronously, and the handlers are attached before it. When WithEvents is
        /// false nothing ever sets the events, so Request returns null once its timeout passes.
        /// </summary>
        public RequestAgentManger(string Host, int Port, bool WithEvents)
        {           
            if (WithEvents)
            {
                client.DataReceived += new SocketDataReceivedEventHandler(client_DataReceived);
                client.PacketRecieved += new SocketDataReceivedEventHandler(client_PacketRecieved);
            }
            log.Debug("Tcp Begin to connect. ");
            client.Connect(Host, Port);
            log.Debug("Tcp Success to connect. ");        
        }

        void client_DataReceived(object sender, SocketDataReceivedEventArgs e)
        {

        }

        void client_PacketRecieved(object sender, SocketDataReceivedEventArgs e)
        {
            DCPacket packet = new DCPacket(e.ReceivedData);            
            HighLevelCache.AddFrame(packet.Identifer, packet.FrameSeq, packet.Data);
            // The count is read from the cache after this frame is added. For example, with
            // FrameCount 3, the event fires only when the third distinct frame is stored.
            int fc = HighLevelCache.GetFrameCount(packet.Identifer);
            lock (ResetEvents)
            {
                // A reply to a request that was never sent here has no event and is left in the cache.
                if (fc == packet.FrameCount && ResetEvents.ContainsKey(packet.Identifer))
                {
                    ResetEvents[packet.Identifer].Set();
                }
            }
            // Copying the field to a local means a later request replacing ProgressDisplay cannot
            // change the bar between the null check and its use.
            ProgressBar progressDisplay = this.ProgressDisplay;
            if (progressDisplay != null)
            {
                // BeginInvoke queues the update on the bar's UI thread without blocking the
                // receive thread. The maximum becomes the total frame count and the value becomes
                // this frame's sequence number.
                progressDisplay.Dispatcher.BeginInvoke(new Action(()=>
                {
                    progressDisplay.Maximum = packet.FrameCount;
                    progressDisplay.Value = packet.FrameSeq;                
                }));                
            }                        
        }


        /// <summary>
        /// Same as the three-argument overload, but with no progress bar.
        /// </summary>
        public DCPacket Request(DCPacket Packet, int TimeoutMilliseconds)
        {
            try
            {
                return Request(Packet, TimeoutMilliseconds, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DCPacket Request(DCPacket Packet, int TimeoutMilliseconds, ProgressBar ProgressDisplay)
        {
            try
            {
                lock (_syncroot)
                {
                    this.ProgressDisplay = ProgressDisplay;
                    // The event is registered before Send so that a reply arriving quickly still
                    // finds it. Dictionary.Add throws ArgumentException if the identifier is
                    // already present.
                    lock (ResetEvents) ResetEvents.Add(Packet.Identifer, new ManualResetEvent(false));
                    log.Debug("Tcp Begin to send message. ");
                    client.Send(Packet.ToBinary());

                    // Waits up to TimeoutMilliseconds; if the event is not set in time, the method
                    // returns null.
                    bool signaled = ResetEvents[Packet.Identifer].WaitOne(TimeoutMilliseconds);
                    if (!signaled)
                    {
                        log.Error("Tcp Communication timeout.");
                        return null;
                    }
                    List<byte> packetData = HighLevelCache.GetPacketData(Packet.Identifer);
                    // The cache entry is removed right after reading so the reassembled frames for
                    // this identifier are not kept.
                    HighLevelCache.Remove(Packet.Identifer);
                    if (packetData == null)
                    {
                        log.Error("Tcp Get datas length error.");
                        return null;
                    }
                    log.Debug("Tcp Success to receive message");

                    // The reply is rebuilt with the request's Command and Identifer around the
                    // joined frame data.
                    DCPacket resultPacket = new DCPacket(Packet.Command, Packet.Identifer, packetData.ToArray());

                    return resultPacket;
                }
            }
            catch (Exception ex)
            {
                log.Error("Tcp Get datas length error.");
                throw ex;
            }
        }
	}
}
