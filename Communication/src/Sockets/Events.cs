using System;
using System.Net;
using System.Net.Sockets;
namespace Communication.Sockets
{
    /// <summary>
    /// Socket侦听事件参数
    /// </summary>
    public class SocketServerStartListenEventArgs : EventArgs
    {
        /// <summary>
        /// 服务器的监听地址
        /// </summary>
        private IPEndPoint _localEndPoint;
        /// <summary>
        /// 服务器的监听地址
        /// </summary>
        public IPEndPoint LocalIPEndPoint
        {
            get { return _localEndPoint; }
            set { _localEndPoint = value; }
        }//end prop
    }//end class
    /// <summary>
    /// Socket停止侦听事件参数
    /// </summary>
    public class SocketServerStopListenEventArgs : EventArgs
    {
        /// <summary>
        /// 服务器停止的监听地址
        /// </summary>
        private IPEndPoint _localEndPoint;
        /// <summary>
        /// 服务器的监听地址
        /// </summary>
        public IPEndPoint LocalIPEndPoint
        {
            get { return _localEndPoint; }
            set { _localEndPoint = value; }
        }//end prop
    }//end class
    /// <summary>
    /// Socket 连接时的事件参数
    /// </summary>
    public class SocketConnectedEventArgs : EventArgs
    {
        /// <summary>
        /// 连接对象
        /// </summary>
        private TCPConnection _Connection;
        /// <summary>
        /// 连接对象
        /// </summary>
        public TCPConnection Connection
        {
            // TCPConnection always sets this to the connection that raises the event, which is
            // also the sender.
            get { return _Connection; }
            set { _Connection = value; }
        }//end prop
    }//end class
    /// <summary>
    /// 客户连接断开时的事件参数
    /// </summary>
    public class SocketDisconnectedEventArgs : EventArgs
    {
        /// <summary>
        /// 连接对象
        /// </summary>
        private TCPConnection _Connection;
        /// <summary>
        /// 连接对象
        /// </summary>
        public TCPConnection Connection
        {
            get { return _Connection; }
            set { _Connection = value; }
        }//end prop
    }//end class            
    /// <summary>
    /// 数据接收时的事件参数
    /// </summary>
    public class SocketDataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// 连接对象
        /// </summary>
        private TCPConnection _Connection;
        /// <summary>
        /// 连接对象
        /// </summary>
        public TCPConnection Connection
        {
            get { return _Connection; }
            set { _Connection = value; }
        }//end prop

        /// <summary>
        /// 接受了的数据
        /// </summary>
        private byte[] _DataReceived;
        /// <summary>
        /// 接受了的数据
        /// </summary>
        public byte[] ReceivedData
        {
            // TCPConnection assigns a new array for every event, so a handler may keep the
            // reference after it returns.
            get { return _DataReceived; }
            set { _DataReceived = value; }
        }//end prop
    }//end class
    /// <summary>
    /// 数据发送时的事件参数
    /// </summary>
    public class SocketDataSentEventArgs : EventArgs
    {
        /// <summary>
        /// 连接对象
        /// </summary>
        private TCPConnection _Connection;
        /// <summary>
        /// 连接对象
        /// </summary>
        public TCPConnection Connection
        {
            get { return _Connection; }
            set { _Connection = value; }
        }//end prop

        /// <summary>
        /// 接受了的数据
        /// </summary>
        private byte[] _DataReceived;
        /// <summary>
        /// 接受了的数据
        /// </summary>
        public byte[] ReceivedSent
        {
            // ReceivedSent reads and writes the field _DataReceived, which is the only byte field
            // in this class.
            get { return _DataReceived; }
            set { _DataReceived = value; }
        }//end prop
    }//end class
    /// <summary>
    /// TCPConnection.Connected is declared with this exact spelling, so renaming the delegate means
    /// changing that event as well.
    /// </summary>
    public delegate void SocketConenctedEventHandler(object sender, SocketConnectedEventArgs e);
    public delegate void SocketDisconnectedEventHandler(object sender, SocketDisconnectedEventArgs e);
    public delegate void SocketDataReceivedEventHandler(object sender, SocketDataReceivedEventArgs e);
    /// <summary>
    /// Packet handlers use the same argument type as raw data handlers. For packets TCPConnection
    /// fills ReceivedData with a copy of its whole input queue, and for raw data with only the
    /// bytes of one read.
    /// </summary>
    public delegate void SocketPacketReceivedEventHandler(object sender, SocketDataReceivedEventArgs e);
    public delegate void SocketDataSentEventHandler(object sender, SocketDataSentEventArgs e);
}
