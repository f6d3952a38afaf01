using System;
using Communication.Packets.Base;
using Communication.Sockets;

namespace BEProtocol.Managers
{
    /// <summary>
    /// Connects in the constructor, so each instance is bound to one host and port from creation;
    /// Request sends once and closes the connection.
    /// </summary>
    public class RequestManager
    {
        ClientPeer client = new ClientPeer();
        private static object _syncroot = new object();

        public RequestManager(string Host, int Port)
        {
            client.Connect(Host, Port);
        }

        /// <summary>
        /// TimeoutMilliseconds is accepted but not passed to the send.
        /// </summary>
        public void Request(DCPacket Packet, int TimeoutMilliseconds = 10000)
        {
            try
            {
                // The lock is static, so sends from all instances are serialized, not just sends
                // on this one connection.
                lock(_syncroot)
                {
                    var data = Packet.ToBinary();
                    client.Send(data);
                    client.Disconnect();
                }
            }
            catch(Exception e)
            {
                throw e;
            }

        }
    }
}
