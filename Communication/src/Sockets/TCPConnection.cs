/*
 * Server-side handler for one accepted TcpClient. The constructor records the remote endpoint and
 * id, starts a named worker thread and starts a timer that ticks every 50 ms. The worker reads
 * blocks and raises DataReceived with the raw bytes. It then strips bytes before 0x68 and raises
 * PacketRecieved for each frame DCPacket.VerifyFrame accepts, removing that frame afterward. Every
 * read resets timeDetectStart. When checking is enabled, the timer closes the stream once no data
 * has arrived for longer than KAPCheckingTimeOut seconds. That makes the worker's read fail, so it
 * closes the connection and raises Disconnected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Diagnostics;
using Communication.Protocol;
using Communication.Packets.Base;

namespace Communication.Sockets
{
    /// <summary>
    /// TCP通信连接
    /// </summary>
    public class TCPConnection : IDisposable
    {
        #region Events
        /// <summary>
        /// 客户连接时的事件
        /// </summary>
        public event SocketConenctedEventHandler Connected;
        /// <summary>
        /// 客户连接断开时的事件
        /// </summary>
        public event SocketDisconnectedEventHandler Disconnected;
        /// <summary>
        /// 数据接收时的事件
        /// </summary>
        public event SocketDataReceivedEventHandler DataReceived;
        /// <summary>
        /// 包接收时的事件
        /// </summary>
        public event SocketPacketReceivedEventHandler PacketRecieved;
        #endregion
        #region Public Members
        /// <summary>
        /// 设置是否监控该连接是否还在正常通信；
        /// 监控手段，包括计算连续时间内通信的次数、持续的发送与接受缓冲区长度、KAP报学等
        /// 如果超时，则自动断开连接
        /// 默认为打开
        /// </summary>
        public bool EnableKAPChecking
        {
            get
            {
                return _EnableKAPChecking;
            }
            // Setting the value restarts _StopWatch. The timeout in _Timer_Tick, however, measures
            // from timeDetectStart, which only a received block resets.
            set
            {
                _EnableKAPChecking = value;
                _StopWatch.Reset();
                _StopWatch.Start();
            }
        }
        /// <summary>
        /// KAP检测计数器超时时长（单位：秒），默认为60秒
        /// </summary>
        public uint KAPCheckingTimeOut { get; set; } = 60;
        /// <summary>
        /// 获取当前连接连带的编号
        /// </summary>
        public UInt64 ConnectionID
        {
            get
            {
                return _ConnectionID;
            }
        }
        /// <summary>
        /// 获取当前连接是否已经完成连接
        /// </summary>
        public bool ConnectComplete { get; private set; }
        /// <summary>
        /// 获取客户机的远程断点信息
        /// </summary>
        public IPEndPoint RemoteEndPoint
        {
            get
            {
                return _RemoteEndPoint;
            }
        }
        #endregion
        #region Private Members
        /// <summary>
        /// 是否需要退出
        /// </summary>
        private bool _WantExit = false;
        /// <summary>
        /// 下次KAP启动的时间
        /// </summary>
        private Stopwatch _StopWatch = new Stopwatch();
        /// <summary>
        /// 持续收发数据的计时器
        /// </summary>
        DateTime timeDetectStart = DateTime.Now;
        /// <summary>
        /// 输入队列，当该队列内数据足够多时，进行解包操作
        /// </summary>
        private List<byte> InputQuene = new List<byte>();
        /// <summary>
        /// 是否启用KAP检测
        /// </summary>
        private bool _EnableKAPChecking = true;
        /// <summary>
        /// 连接编号
        /// </summary>
        private UInt64 _ConnectionID = 0;
        /// <summary>
        /// 客户机的远程端点
        /// </summary>
        private IPEndPoint _RemoteEndPoint = null;
        #endregion
        #region 构造函数
/// <summary>
/// 初始化连接
/// </summary>
/// <param name="Client">Socket.Client对象</param>
/// <param name="ConnectionId">ConnectionID</param>
        public TCPConnection(TcpClient Client, UInt64 ConnectionId)
        {
            // The endpoint is read before the thread starts because the thread name uses it.
            _RemoteEndPoint = (IPEndPoint)Client.Client.RemoteEndPoint;
            this._Client = Client;
            _ConnectionID = ConnectionId;
            if (Connected != null)
            {
                SocketConnectedEventArgs event_args = new SocketConnectedEventArgs();
                event_args.Connection = this;
                Connected(this, event_args);
            }
            MainThread = new Thread(MainThreadProc);
            MainThread.Name = "DC_SERVER_CONNECTION_TO_" + _RemoteEndPoint.ToString();
            // The thread name includes the remote endpoint text so each connection's thread can be
            // told apart.
            MainThread.Start();
            // First tick after 50 ms, then every 50 ms.
            _Timer = new System.Threading.Timer(_Timer_Tick, null, 50, 50);
        }//end constructor
        #region KAP监控计数器
        /// <summary>
        /// KAP监控计数器
        /// </summary>
        private void _Timer_Tick(Object State)
        {
            // Time since the last received block, or since construction if nothing has arrived.
            // With the default 60 the limit is 60 × 1000 = 60000 ms.
            TimeSpan SpendTime = DateTime.Now - timeDetectStart;
            if (EnableKAPChecking && SpendTime.TotalMilliseconds > KAPCheckingTimeOut * 1000)
            {
                //中止线程
                if (_NS != null) _NS.Close();
                // Closing the stream breaks the worker's blocked Read, which ends the connection.
                // The timer disposes itself so it stops ticking.
                _Timer.Dispose();
            }
        }//end function
        #endregion
        #endregion
        #region 关闭并析构连接
        /// <summary>
        /// 关闭并析构连接
        /// </summary>
        public void Close()
        {
            // The exit flag and _Closed are set so the worker neither loops again nor calls Close
            // a second time.
            _WantExit = true;
            if (_NS != null) _NS.Close();
            if (_Client != null) _Client.Close();
            _Closed = true;
        }//end function
        #endregion
        #region 服务器连接工作
        private bool _Closed = false;
        /// <summary>
        /// 工作线程
        /// </summary>
        private Thread MainThread;
        /// <summary>
        /// Socket客户端
        /// </summary>
        private TcpClient _Client;
        /// <summary>
        /// 数据流
        /// </summary>
        private NetworkStream _NS;
        /// <summary>
        /// KAP监控定时器
        /// </summary>
        private System.Threading.Timer _Timer;
        #region 主线程
        /// <summary>
        /// 连接的主线程
        /// </summary>
        private void MainThreadProc()//Function
        {
            //1 初始化
            _NS = _Client.GetStream();
            int read_count = -1;
            byte[] buffer = new byte[1024];
            // The exit flag is cleared when the worker starts.
            _WantExit = false;
            _StopWatch.Reset();
            _StopWatch.Start();
            //2 循环处理
            while (_WantExit == false)
            {
                try
                {
                    /* 1 读取 */

                    read_count = _NS.Read(buffer, 0, 1024);
                    // 0 bytes means the peer closed; the loop ends and Disconnected follows.
                    if (read_count <= 0) break;
                //持续收发计数器
                    _StopWatch.Stop();
                    _StopWatch.Reset();
                    _StopWatch.Start();
                    // Every received block restarts the idle measurement used by the timeout
                    // check.
                    timeDetectStart = DateTime.Now;

                    InputQuene.AddRange(buffer.Take(read_count));
                    /* 1 触发data recieved 事件 */
                    if (DataReceived != null)
                    {
                        SocketDataReceivedEventArgs event_args = new SocketDataReceivedEventArgs();
                        event_args.Connection = this;
                        // Only the bytes of this read, before framing.
                        event_args.ReceivedData = buffer.Take(read_count).ToArray();
                        DataReceived(this, event_args);
                    }
                    /* 2 查看是否可以解包 */
                    while (InputQuene.Count > 0 && InputQuene[0] != 0x68)
                    {
                        // Discards leading bytes until the 0x68 start byte.
                        InputQuene.RemoveAt(0);
                    }
                    // With fewer than 6 bytes, no frame is attempted and the next read adds more.
                    if (InputQuene.Count < 6) continue;
                    int PacketOffset = -1;
                    int PacketSize = -1;
                    // Keeps extracting while the queue starts with a complete valid frame, so
                    // several frames in one read each raise PacketRecieved.
                    while (DCPacket.VerifyFrame(InputQuene, out PacketOffset, out PacketSize) == DCFrameVerifyResult.OK)
                    {
                        if (PacketRecieved != null)
                        {
                            SocketDataReceivedEventArgs event_args = new SocketDataReceivedEventArgs();
                            event_args.Connection = this;
                            // ReceivedData is the whole queue, which begins with the frame and may
                            // contain following bytes.
                            event_args.ReceivedData = InputQuene.ToArray();
                            PacketRecieved(this, event_args);
                        }
                        // Removes everything up to the end of the frame; for example offset 0 and
                        // size 20 drops the first 20 bytes.
                        InputQuene.RemoveRange(0, PacketOffset + PacketSize);
                    }

                }
                catch (Exception ex)
                {
                    // Any exception from reading or from handlers ends the loop.
                    ProcessNetworkStreamException(ex);
                    break;
                }
            }
            // Close is skipped if it already ran; Disconnected is raised in both cases.
            if (!_Closed) Close();
            // 事件：关闭
            if (Disconnected != null)
            {
                SocketDisconnectedEventArgs event_args = new SocketDisconnectedEventArgs();
                event_args.Connection = this;
                Disconnected(this, event_args);
            }
        }//End Function
        #endregion
        #region CalcSum
        /// <summary>
        /// 计算校验和，为节约效率，实现与DCBuilder内完全相同
        /// </summary>
        private byte CalcSum(byte[] bytes, int offset, int length)
        {
            byte CheckSum = 0x00;
            if (bytes == null) return 0;
            // Adds bytes from offset up to, but not including, index length, so length acts as an
            // end index. The sum wraps modulo 256; for example F0 + 20 gives 10 (hex).
            for (Int32 i = offset; i < length; i++)
            {
                CheckSum = (byte)(CheckSum + bytes[i]);
            }
            return CheckSum;
        }//end function
        #endregion
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="DataToSend">需要发送的数据</param>
        public void Send(byte[] DataToSend)
        {
            try
            {
                // Send errors are swallowed.
                _Client.Client.Send(DataToSend);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="TextToSend">需要发送的数据</param>
        public void Send(string TextToSend)
        {
            byte[] byte_arr = Encoding.UTF8.GetBytes(TextToSend);
            // Encodes as UTF-8 and sends through the byte overload.
            this.Send(byte_arr);
        }

        /// <summary>
        /// Returns the exception unchanged for both IOException and SocketException.
        /// </summary>
        private Exception ProcessNetworkStreamException(Exception ex)
        {
            if (ex is IOException)
            {

            }
            else if (ex is SocketException)
            {

            }
            //end if
            return ex;
        }//end function
        #endregion
        #region Dispose
        /// <summary>
        /// 析构对象
        /// </summary>
        public void Dispose()
        {
            // 不再处理线程
            MainThread = null;
            // 清除缓存
            if (InputQuene != null) InputQuene.Clear();
            InputQuene = null;
            // 关闭网络流
            if (_NS != null) _NS.Dispose();
            // Disposes only the stream and drops the queue; the TcpClient and timer are closed by
            // Close and _Timer_Tick.
            _NS = null;
        }//end function
        #endregion
    }//end class
}
