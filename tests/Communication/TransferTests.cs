using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Sockets;
using Communication.Utils;
using Xunit;

namespace Tests.Communication
{
    public class TransferTests
    {
        [Fact]
        public void AMultiFrameReplyArrivesWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;

            var frames = new List<DCPacket>();
            var done = new ManualResetEvent(false);
            var peer = new ClientPeer();
            peer.PacketRecieved += (s, e) =>
            {
                lock (frames)
                {
                    frames.Add(new DCPacket(e.ReceivedData));
                    if (frames.Count == frames[0].FrameCount) done.Set();
                }
            };
            Assert.True(peer.Connect("127.0.0.1", port));
            var connection = new TCPConnection(listener.AcceptTcpClient(), 1) { EnableKAPChecking = false };

            byte[] reply = Enumerable.Range(0, 2500).Select(i => (byte)i).ToArray();
            var request = new DCPacket(DCProtocolCommand.GetCategoryTree, 77, new byte[] { 1 });
            CacheManager.Add(request, reply.ToList());
            new DCProtocolTransferManager().Start(connection, request);

            Assert.True(done.WaitOne(5000));
            Assert.Equal(3, frames.Count);
            Assert.Equal(reply, frames.OrderBy(f => f.FrameSeq).SelectMany(f => f.Data).ToArray());
            peer.Disconnect();
            connection.Close();
            listener.Stop();
        }
    }
}
