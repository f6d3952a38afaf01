// Stand-in server: the collection server's TCP port for behaviour reports, and the TCP listening both TCP ports share.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Communication.Packets.Base;
using Communication.Protocol;
using Communication.Sockets;
using EvbeZo.Packets.UserBahavior;
using Pellato.Helper;

namespace DataServer
{
    public partial class Server
    {
        TcpListener reports;
        long connectionId;

        void StartReports(int port)
        {
            reports = Listen(port, (connection, frame) => Record(frame));
        }

        /// <summary>
        /// Listens on 127.0.0.1 and hands each frame that a connection brings, with its connection, to onFrame.
        /// </summary>
        TcpListener Listen(int port, Action<TCPConnection, byte[]> onFrame)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() => Accept(listener, onFrame)) { IsBackground = true }.Start();
            return listener;
        }

        void Accept(TcpListener listener, Action<TCPConnection, byte[]> onFrame)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                // TCPConnection starts reading in its constructor, before a handler can be attached, so it is handed
                // a loopback relay whose bytes start to flow only once the handler is attached.
                var relay = new TcpListener(IPAddress.Loopback, 0);
                relay.Start();
                var feed = new TcpClient();
                feed.Connect(IPAddress.Loopback, ((IPEndPoint)relay.LocalEndpoint).Port);
                var connection = new TCPConnection(relay.AcceptTcpClient(), (ulong)Interlocked.Increment(ref connectionId));
                relay.Stop();
                connection.PacketRecieved += (sender, e) => onFrame(connection, e.ReceivedData);
                // What the connection sends comes back through the feed. When either end hangs up, both are closed, and
                // closing the feed ends the connection's reading thread. Both copies start before either can end.
                NetworkStream fromClient = client.GetStream(), fromFeed = feed.GetStream();
                Task.WhenAny(fromClient.CopyToAsync(fromFeed), fromFeed.CopyToAsync(fromClient)).ContinueWith(copy => { feed.Close(); client.Close(); });
            }
        }

        /// <summary>
        /// Decodes a report with the EvbeZo request class its command names and records it as one line.
        /// </summary>
        public void Record(byte[] frame)
        {
            var packet = new DCPacket(frame);
            object fields;
            switch (packet.Command)
            {
                case DCProtocolCommand.SendWebInfo: fields = new BEWebPlateInfoRequest(frame).BEWebPlateInfo; break;
                case DCProtocolCommand.SendBELoginInfo: fields = new BEUserLoginInfoRequest(frame).LoginInfo; break;
                case DCProtocolCommand.SendBEClientOperInfo: fields = new BEClientOperateInfoRequest(frame).BEClientOperateInfo; break;
                case DCProtocolCommand.SendBESearchInfo: fields = new BEUserSearchInfoRequest(frame).BEUserSearchInfo; break;
                case DCProtocolCommand.SendBEIndexInfo:
                    var index = new BEIndexOperateInfoRequest(frame);
                    fields = new { index.BEIndexOperateInfo, index.BEIndexOperateDetails };
                    break;
                case DCProtocolCommand.SendBEIndexUpdate: fields = new { new BEIndexUpdateRequest(frame).Client_tag }; break;
                case DCProtocolCommand.SendBEErrorInfo: fields = new BEErrorInfoRequest(frame).BEErrorInfo; break;
                default: return;
            }
            string line = string.Format("{0} user={1} type={2} {3}", packet.Command, packet.UserID, packet.UserType, fields.ToJson());
            lock (reportLog)
            {
                File.AppendAllText(reportLog, line + Environment.NewLine);
            }
            Console.WriteLine(line);
        }
    }
}
