/*
 * A TCP client that connects to a host and port, then starts a worker thread that reads the socket
 * into an input queue and cuts it into frames that begin with byte 0x68 and that
 * DCPacket.VerifyFrame accepts. Each frame found is stored as the last packet, and a
 * ManualResetEvent is set, so RecievePacket can block until the worker receives the next one.
 * Events report connection, disconnection, raw data, sends and packets. Connect must succeed
 * before sending or receiving. Disconnect sets the exit flag and closes the stream so the worker's
 * blocking read ends. ReceiveFrame and myReadCallBack form an asynchronous read path that fills
 * the same queue and sets the same event when a frame verifies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Communication.Protocol;
using Communication.Packets.Base;

namespace Communication.Sockets
{
    /// <summary>
    /// TCP/IP 通信的客户端
    /// </summary>
    public class ClientPeer
    {
        /// <summary>
        /// 当客户端成功连接时
        /// </summary>
        public event SocketConenctedEventHandler Connected;
        /// <summary>
        /// 当客户端已经断开连接时
        /// </summary>
        public event SocketDisconnectedEventHandler Disonnected;
        /// <summary>
        /// 当数据接收时
        /// </summary>
        public event SocketDataReceivedEventHandler DataReceived;
        /// <summary>
        /// 当数据发送时
        /// </summary>
        public event SocketDataSentEventHandler DataSent;
        /// <summary>
        /// 当接收到数据包时
        /// </summary>
        public event SocketDataReceivedEventHandler PacketRecieved;
        #region Private Members
        /// <summary>
        /// .Net Socket Client类对象
        /// </summary>
        private System.Net.Sockets.TcpClient _Client = new TcpClient();
        /// <summary>
        /// 是否希望退出
        /// </summary>
        private bool _WantExit = false;
        #endregion
        #region Public Members
        /// <summary>
        /// 远程主机Hostname，默认为127.0.0.1
        /// </summary>
        public string Host = "127.0.0.1";
        /// <summary>
        /// 远程主机通信端口，默认为6666
        /// </summary>
        public int Port = 6666;
        #endregion
        #region Private Members
        /// <summary>
        /// 输入队列
        /// </summary>
        private List<byte> InputQuene = new List<byte>();
        /// <summary>
        /// Worker thread running MainThreadProc; each successful Connect creates and starts a new
        /// one.
        /// </summary>
        private Thread MainThread;
        /// <summary>
        /// 128-byte buffer used by the asynchronous path (ReceiveFrame and myReadCallBack); the
        /// worker reads into its own 1024-byte buffer.
        /// </summary>
        private byte[] _InBuffer = new byte[128];
        /// <summary>
        /// Stream of the current client. The worker and ReceiveFrame both assign it, and Disconnect
        /// closes it to stop the pending read.
        /// </summary>
        private NetworkStream ns;
        /// <summary>
        /// Starts unsignaled. The worker or myReadCallBack sets it when a frame verifies, and
        /// RecievePacket resets it and then waits on it.
        /// </summary>
        ManualResetEvent mre = new ManualResetEvent(false);
        /// <summary>
        /// 工作线程最近收到的分组
        /// </summary>
        private byte[] _LastPacket = new byte[0];
        #endregion
        #region Construct and Destruct
        /// <summary>
        /// 初始化TCP/IP客户端
        /// </summary>
        public ClientPeer(){}
        #endregion
        /// <summary>
        /// 判断是否连接到服务器
        /// </summary>
        public bool IsConnected
        {
            get
            {
                try
                {
                    // Any exception raised while reading the state is reported as not connected.
                    if (_Client == null) return false;
                    return _Client.Connected;
                }
                catch { return false; }
            }
        }
        /// <summary>
        /// 连接到指定的主机
        /// </summary>
        /// <returns>是否成功，否则抛出异常</returns>
        public bool Connect()
        {
            return Connect(Host, Port);
        }//end connect
        /// <summary>
        /// 连接到指定的主机
        /// </summary>
        /// <returns>是否成功，否则抛出异常</returns>
        public bool Connect(string Host,int Port)
        {
            // 1. 重置退出标志位
            _WantExit = false;
            // 2. 重建Socket
            _Client.Close();
            // A closed TcpClient cannot connect again, so every call starts from a fresh instance.
            _Client = new TcpClient();
            // 3. 开始连接
            try
            {
                // On failure the exception is discarded and false is returned; Host and Port keep
                // their previous values and no worker is started.
                _Client.Connect(Host, Port);
            }
            catch(Exception ex)
            {
                return false;
            }

            // The endpoint is stored only after success, so a later parameterless Connect reuses
            // the last endpoint that worked.
            this.Host = Host;
            this.Port = Port;
            // 4. 开启工作线程
            MainThread = new Thread(MainThreadProc);
            // The worker starts before Connected is raised, so data may already be processed while
            // the handlers run on the caller's thread.
            MainThread.Start();
            // 5. 激发事件并离开
            if (Connected != null)
            {
                // The Connection property is left null here.
                SocketConnectedEventArgs event_args = new SocketConnectedEventArgs();
                try
                {
                    // Exceptions from handlers are swallowed so that Connect still returns true.
                    Connected(this, event_args);
                }
                catch { }
            }
            return true;
        }//End
        /// <summary>
        /// 断开同远程主机的连接
        /// </summary>
        public void Disconnect()
        {
            _WantExit = true;
            if (_Client.Connected)
            {
                // Closing the stream makes a blocked ns.Read in the worker throw or return 0. The
                // worker then leaves its loop, closes the client and raises Disonnected.
                if (ns != null) ns.Close();
                _Client.Client.Close();
                _Client.Close();
            }
        }//End
        /// <summary>
        /// 向远程主机发送数据
        /// </summary>        
        public void Send(byte[] DataToSend)
        {
            // 1. 发送数据
            try
            {
                // Any exception is swallowed, and DataSent is raised only after Send returns
                // without throwing; its arguments carry no data.
                _Client.Client.Send(DataToSend);
                if (DataSent != null)
                {
                    SocketDataSentEventArgs event_args = new SocketDataSentEventArgs();
                    DataSent(this, event_args);
                }
            }
            catch (Exception ex) { }
        }//End
        /// <summary>
        /// 向远程主机发送数据
        /// </summary>        
        public void Send(string TextToSend)
        {
            byte[] byte_arr = Encoding.UTF8.GetBytes(TextToSend);
            // Encodes as UTF-8 and sends outside any try block, so exceptions reach the caller,
            // and DataSent is not raised.
            _Client.Client.Send(byte_arr);
        }//End
   
        /// <summary>
        /// 接收分组：等待工作线程收到的下一个分组
        /// </summary>
        public byte[] RecievePacket(int MillisecondsTimeout)
        {
            // The last packet is cleared and the event reset before waiting, so only a frame
            // completed during the wait is returned. If no frame arrives within
            // MillisecondsTimeout, for example 1000 ms, an empty array comes back.
            _LastPacket = new byte[0];
            mre.Reset();
            mre.WaitOne(MillisecondsTimeout);
            return _LastPacket;
        }

        /// <summary>
        /// Starts an asynchronous read of up to 128 bytes; myReadCallBack completes it.
        /// </summary>
        public void ReceiveFrame()
        {
            ns = _Client.GetStream();
            IAsyncResult ar= ns.BeginRead(_InBuffer, 0, _InBuffer.Length, new AsyncCallback(myReadCallBack), ns);
        }

        public void myReadCallBack(IAsyncResult ar)
        {
            NetworkStream lpNs = (NetworkStream)ar.AsyncState;
            // A count of 0 means the peer closed the connection; setting the event wakes any
            // RecievePacket waiter.
            int count = lpNs.EndRead(ar);
            if (count <= 0) { mre.Set(); return; }
            InputQuene.AddRange(_InBuffer.Take(count));
            int offset = -1;
            int size = -1;
            // Verifies the whole queue. If the result is OK it signals; otherwise it starts
            // another read to gather more bytes.
            DCFrameVerifyResult res = DCPacket.VerifyFrame(InputQuene, out offset, out size);
            if (res == DCFrameVerifyResult.OK)
            {
                mre.Set();
            }
            else
            {
                ReceiveFrame();
            }
        }
        /// <summary>
        /// 工作线程的主程序
        /// </summary>
        private void MainThreadProc()//End Sub
        {
            // Any exception outside the loop, including from GetStream, ends the thread silently.
            try
            {
                // 1. 初始化
                ns = _Client.GetStream();
                int read_count = -1;
                byte[] buffer = new byte[1024];
                // 2. 循环
                while (_WantExit == false)
                {
                    try
                    {
                        // 2.1 延迟
                        Thread.Sleep(10);
                        // Starts true so that each pass of the outer loop reads at least once.
                        bool read_again = true;
                        while (read_again)
                        {
                            // 2.2 读取数据
                            read_count = ns.Read(buffer, 0, 1024);
                            // Read returns 0 when the peer has closed; the check at the end of the
                            // outer loop then ends the thread.
                            if (read_count <= 0) break;
                            // 2.3 加入输入缓冲区，查看是否可以解包
                            InputQuene.AddRange(buffer.Take(read_count));                        
                            /* 1 触发data recieved 事件 */
                            if (DataReceived != null)
                            {
                                SocketDataReceivedEventArgs event_args = new SocketDataReceivedEventArgs();
                                // DataReceived carries only the bytes of this read, before any
                                // framing.
                                event_args.ReceivedData = buffer.Take(read_count).ToArray();
                                DataReceived(this, event_args);
                            }
                            /* 2 查看是否可以解包 */
                            read_again = false;
                            // Repeats so that every complete frame already in the queue is
                            // extracted before reading again.
                            while (true)
                            {
                                /* 1 调整输入 */
                                while (InputQuene.Count > 0 && InputQuene[0] != 0x68)
                                {
                                    // Drops bytes until the 0x68 start byte; for example a queue
                                    // of 01 02 68 … becomes 68 ….
                                    InputQuene.RemoveAt(0);
                                }
                                // Fewer than 6 bytes are not checked. read_again stays false, so
                                // the worker sleeps 10 ms before the next read.
                                if (InputQuene.Count < 6) break;
                                /* 2 开始解包 */
                                int PacketOffset = -1;
                                int PacketSize = -1;
                                DCFrameVerifyResult dcfvr = DCPacket.VerifyFrame(InputQuene, out PacketOffset, out PacketSize);
                                // An incomplete or rejected frame sets read_again so that more
                                // bytes are read at once, without the sleep.
                                if (dcfvr != DCFrameVerifyResult.OK)
                                {
                                    read_again = true;
                                    break;
                                }
                                SocketDataReceivedEventArgs event_args = new SocketDataReceivedEventArgs();
                                // ReceivedData is a copy of the whole queue at this point: the
                                // frame plus any bytes that follow it.
                                event_args.ReceivedData = new byte[InputQuene.Count];
                                Array.Copy(InputQuene.ToArray(), event_args.ReceivedData, InputQuene.Count);
                                // Removes PacketSize bytes starting at PacketOffset, as reported
                                // by VerifyFrame.
                                InputQuene.RemoveRange(PacketOffset, PacketSize);
                                // The packet is published before the event is set, so a waiting
                                // RecievePacket returns it.
                                _LastPacket = event_args.ReceivedData;
                                mre.Set();
                                if (PacketRecieved != null) PacketRecieved(this, event_args);
                            }
                        }
                        // Carries a peer close (read count 0) from the inner loop out of the outer
                        // loop.
                        if (read_count <= 0) break;
                    }
                    catch
                    {
                        // 已经退出
                        break;
                    }
                }
                // Reached after the exit flag, a peer close or a read exception. It closes the
                // client and raises Disonnected, ignoring handler exceptions.
                _Client.Close();
                if (Disonnected != null)
                {
                    SocketDisconnectedEventArgs event_args = new SocketDisconnectedEventArgs();
                    try
                    {
                        Disonnected(this, event_args);
                    }
                    catch { }
                }
            }
            catch { }
        }//End Sub
    }
}
