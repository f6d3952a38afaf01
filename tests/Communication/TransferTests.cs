/*
 * Runs the socket layer over loopback: ClientPeer on one side and TCPConnection on the other. It
 * checks that a cached reply sent by DCProtocolTransferManager arrives as several frames that join
 * back into the original bytes. It also checks that a connection hands on each frame of a single
 * read once, that it accepts an IPv6 client, and that ClientPeer.RecievePacket returns the next
 * incoming frame.
 */
using System.Collections.Generic;
using System.Diagnostics;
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
        /// <summary>
        /// A ClientPeer connected to a TCPConnection through a loopback listener.
        /// </summary>
        static TCPConnection Connected(out TcpListener listener, out ClientPeer peer)
        {
            // Port 0 lets the system choose a free port; the listener only lives long enough to
            // accept this one connection.
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            peer = new ClientPeer();
            Assert.True(peer.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            // Connect has already succeeded, so AcceptTcpClient takes the pending connection at
            // once instead of blocking.
            return new TCPConnection(listener.AcceptTcpClient(), 1);
        }

        [Fact]
        public void AMultiFrameReplyArrivesWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;

            var frames = new List<DCPacket>();
            var done = new ManualResetEvent(false);
            var peer = new ClientPeer();
            // The handler is attached before Connect, so no frame can arrive unseen.
            peer.PacketRecieved += (s, e) =>
            {
                // The list is locked because the handler can run on the peer's reading thread
                // while the test thread waits.
                lock (frames)
                {
                    frames.Add(new DCPacket(e.ReceivedData));
                    // Every frame of one reply carries the total frame count, so the first frame
                    // received says how many to wait for.
                    if (frames.Count == frames[0].FrameCount) done.Set();
                }
            };
            Assert.True(peer.Connect("127.0.0.1", port));
            // EnableKAPChecking is off only in this test; the next test keeps the default
            // settings.
            var connection = new TCPConnection(listener.AcceptTcpClient(), 1) { EnableKAPChecking = false };

            // The byte values wrap, so byte 256 is 0 again, which makes frames joined in the wrong
            // order show up as different data.
            byte[] reply = Enumerable.Range(0, 2500).Select(i => (byte)i).ToArray();
            var request = new DCPacket(DCProtocolCommand.GetCategoryTree, 77, new byte[] { 1 });
            // The reply is stored in CacheManager under the request before Start, and the transfer
            // manager sends those bytes back for that request.
            CacheManager.Add(request, reply.ToList());
            new DCProtocolTransferManager().Start(connection, request);

            Assert.True(done.WaitOne(5000));
            // 2500 data bytes come back as exactly 3 frames; joined in FrameSeq order, their data
            // must equal the reply byte for byte.
            Assert.Equal(3, frames.Count);
            Assert.Equal(reply, frames.OrderBy(f => f.FrameSeq).SelectMany(f => f.Data).ToArray());
            peer.Disconnect();
            connection.Close();
            listener.Stop();
        }

        /// <summary>
        /// With its default settings a connection outlives a short silence, drops a frame that came while no handler was
        /// attached, and hands on each frame of one read.
        /// </summary>
        [Fact]
        public void AConnectionHandsOnEachFrameOnce()
        {
            TcpListener listener;
            ClientPeer peer;
            var connection = Connected(out listener, out peer);
            // This frame, identifier 1, arrives while no handler is attached; the 300 ms wait lets
            // it be read and dropped before the handler is added.
            peer.Send(new DCPacket(DCProtocolCommand.GetHotSearchList, 1, new byte[] { 1 }).ToBinary());
            Thread.Sleep(300);

            var received = new List<uint>();
            var done = new ManualResetEvent(false);
            connection.PacketRecieved += (s, e) =>
            {
                lock (received)
                {
                    received.Add(new DCPacket(e.ReceivedData).Identifer);
                    if (received.Count == 2) done.Set();
                }
            };
            // Two frames are joined into one send, so the connection probably receives them in one
            // read and must split them.
            peer.Send(new DCPacket(DCProtocolCommand.GetHotSearchList, 2, new byte[] { 2 }).ToBinary()
                .Concat(new DCPacket(DCProtocolCommand.GetHotSearchList, 3, new byte[] { 3 }).ToBinary()).ToArray());

            Assert.True(done.WaitOne(5000));
            // Only identifiers 2 and 3 appear, in order, so the early frame 1 was not kept and
            // handed on later.
            Assert.Equal(new uint[] { 2, 3 }, received);
            peer.Disconnect();
            connection.Close();
            listener.Stop();
        }

        [Fact]
        public void AClientOverIPv6()
        {
            var listener = new TcpListener(IPAddress.IPv6Loopback, 0);
            listener.Start();
            var client = new TcpClient(AddressFamily.InterNetworkV6);
            client.Connect(IPAddress.IPv6Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            var connection = new TCPConnection(listener.AcceptTcpClient(), 1);
            Assert.Equal(IPAddress.IPv6Loopback, connection.RemoteEndPoint.Address);
            connection.Close();
            client.Close();
            listener.Stop();
        }

        /// <summary>
        /// RecievePacket answers with the next frame that the peer's own reading thread receives, as soon as it comes.
        /// </summary>
        [Fact]
        public void RecievePacketWaitsForTheNextFrame()
        {
            TcpListener listener;
            ClientPeer peer;
            var connection = Connected(out listener, out peer);
            // The frame is sent 200 ms later from another thread, so RecievePacket is already
            // waiting when it arrives.
            new Thread(() => { Thread.Sleep(200); connection.Send(new DCPacket(DCProtocolCommand.GetHotSearchList, 5, new byte[] { 5 }).ToBinary()); }).Start();

            var watch = Stopwatch.StartNew();
            byte[] frame = peer.RecievePacket(5000);
            // The call returns well within its 5000 ms limit, which shows it answers when the
            // frame arrives instead of waiting out the timeout.
            Assert.True(watch.ElapsedMilliseconds < 3000);
            Assert.Equal(5u, new DCPacket(frame).Identifer);
            peer.Disconnect();
            connection.Close();
            listener.Stop();
        }
    }
}
