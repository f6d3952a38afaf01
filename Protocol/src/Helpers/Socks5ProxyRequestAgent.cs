using System;
using System.Windows.Controls;
using Communication.Packets.Base;
using Communication.Sockets;
using Protocol.Caches;
using Protocol.Managers;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Protocol.Helpers
{
    /// <summary>
    /// Sends one request through a SOCKS5 proxy: greeting, optional username/password step, CONNECT
    /// to the target, then the packet itself. Each handshake step waits for the proxy's reply, the
    /// packet for its reassembled frames on a per-identifier event.
    /// </summary>
    public class Socks5ProxyRequestAgent
    {
        private ProgressBar ProgressDisplay;

        private ClientPeer client = new ClientPeer();

        private string _destAddress;

        private int _destPort;



        private byte[] _receiveBytes;

        private AutoResetEvent _proxyReplied = new AutoResetEvent(false);

        private Dictionary<uint, ManualResetEvent> ResetEvents = new Dictionary<uint, ManualResetEvent>();

        private Dictionary<uint, DCPacket> PacketsDic = new Dictionary<uint, DCPacket>();

        /// <summary>
        /// The proxy endpoint comes from the login network settings. Host and Port are the final
        /// destination and go into the CONNECT request. ProxyPort must parse as an int or the
        /// constructor throws.
        /// </summary>
        public Socks5ProxyRequestAgent(string Host, int Port,bool WithEvents)
        {
            // Without events the handlers are not attached, so nothing sets the wait events and
            // every Request call waits out its timeout and returns null.
            if (WithEvents == true)
            {
                this.client.DataReceived += this.client_DataReceived;
                this.client.PacketRecieved += this.client_PacketRecieved;
            }
            _destAddress = Host;
            _destPort = Port;
            this._receiveBytes = new byte[257];
            this.client.Connect(CachesClass.LoginInfo.NetSetting.ProxyAddress, int.Parse(CachesClass.LoginInfo.NetSetting.ProxyPort));

        }


        private void client_DataReceived(object sender, SocketDataReceivedEventArgs e)
        {
            // Each raw chunk, the proxy's reply during the handshake, replaces the buffer.
            this._receiveBytes = e.ReceivedData;
            this._proxyReplied.Set();

        }

        private void client_PacketRecieved(object sender, SocketDataReceivedEventArgs e)
        {

            // Frames are collected in HighLevelCache under the packet identifier. The event fires
            // only once the stored frame count equals the count the packet declares.
            DCPacket packet = new DCPacket(e.ReceivedData);

            HighLevelCache.AddFrame(packet.Identifer, packet.FrameSeq, packet.Data);


            var frameCount = HighLevelCache.GetFrameCount(packet.Identifer);

            lock (ResetEvents)
            {
                // A frame for an identifier that has no registered event is left in the cache.
                if (frameCount == packet.FrameCount && ResetEvents.ContainsKey(packet.Identifer))
                {
                    ResetEvents[packet.Identifer].Set();
                }
            }

            ProgressBar progressDisplay = ProgressDisplay;
            if (progressDisplay != null)
            {
                // Progress is marshalled to the bar's UI thread because this handler runs on the
                // socket's thread.
                progressDisplay.Dispatcher.BeginInvoke(new Action(() =>
                {
                    progressDisplay.Maximum = packet.FrameCount;
                    progressDisplay.Value = packet.FrameSeq;
                }));
            }
        }



        /// <summary>
        /// Same as the three-argument overload, with no progress bar.
        /// </summary>
        public DCPacket Request(DCPacket Packet, int TimeoutMilliseconds)
        {
            try
            {
                return this.Request(Packet, TimeoutMilliseconds, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 请求  TimeoutMilliseconds:毫秒, -1 表示 不设定
        /// </summary>
        /// <param name="Packet"></param>
        /// <param name="TimeoutMilliseconds"></param>
        /// <returns></returns>
        public DCPacket Request(DCPacket Packet, int TimeoutMilliseconds, ProgressBar ProgressDisplay)
        {
            try
            {
                // _syncroot is static, so only one proxy request runs at a time across all
                // instances. This also guards the shared ProgressDisplay field.
                lock (_syncroot)
                {
                    this.ProgressDisplay = ProgressDisplay;

                    // Add throws if the same identifier is already registered. Nothing in this
                    // method removes the entry, so reusing an identifier fails on the second call.
                    lock (ResetEvents) ResetEvents.Add(Packet.Identifer, new ManualResetEvent(false));
                    //思想：1.先结合用户名，密码与代理服务器建立通讯
                    //      2.再将请求的IP与Port送到代理服务器
                    //      3.将要发送的信息转发到代理服务器
                    //基础数据包：
                    //      VERSION    CMD           RSV   ATYP      DST.ADDR      DST.PORT
                    //        1        1     0X00               1          Variable         2
                    //VERSION：SOCKS版本，这里为0x05；
                    //CMD：SOCKS命令，0x01表示CONNECT请求，0x02表示BIND请求，0x03表示UDP转发；
                    //RSV：保留字，值为0x00
                    //ATYPE：DST.ADDR类型，值为0x01（IPv4），0x03（域名），0x04（IPv6）
                    //DST.ADDR：目的地址
                    //DST.PORT：网络字节序表示的目的端口

                    /* 
            Username/Password authentication request

            +----+------------+------------+------------+------------+
            |VER | UNAME_LEN  |  UNAME     |  PASSWD_LEN|   PASSWD   |
            +----+------------+------------+------------+------------+
            |0x05|    1 byte  |  1~255byte |  1 byte    | 1~255 byte |
            +----+------------+------------+------------+------------+


            Socks5 Proxy Response

            +----+------------+------------+
            |VER |  ERR_CODE  |   RESERVED |
            +----+------------+------------+
            |0x05|   1 byte   |   1 byte   |
            +----+------------+------------+

            SOCKS5 greeting


            Client connects to server, and sends a version
            identifier/method selection message:

            +----+----------+----------+
            |VER | NMETHODS | METHODS  |
            +----+----------+----------+
            | 1  |    1     | 1 to 255 |
            +----+----------+----------+

            The VER field is set to X'05' for this version of the protocol.  The
            NMETHODS field contains the number of method identifier octets that
            appear in the METHODS field.

            The server selects from one of the methods given in METHODS, and
            sends a METHOD selection message:

            +----+--------+
            |VER | METHOD |
            +----+--------+
            | 1  |   1    |
            +----+--------+
                */

                    //1. auth
                    //1.1 request 


                    int pos = 0;
                    var username = CachesClass.LoginInfo.NetSetting.ProxyUserName;
                    var password = CachesClass.LoginInfo.NetSetting.ProxyPassword;
                    byte[] auth_bytes = new byte[257];    //The bytes to send to the proxy server.
                    byte[] response_bytes;

                    IPAddress hostIP = null;

                    pos = 0;

                    // Greeting bytes are VER=5, NMETHODS=2, then 0x00 and either 0x02 or 0x00.
                    auth_bytes[pos++] = 5;//1. VER 目前的版本0x05

                    auth_bytes[pos++] = 2;//2. NMETHODS 支持的验证方法数

                    auth_bytes[pos++] = 0;//3. A：X’00’  不需要验证，B：X'02' 需要验证

                    if (!string.IsNullOrWhiteSpace(username))
                    {
                        auth_bytes[pos++] = 2;//对应B
                    }
                    else
                    {
                        auth_bytes[pos++] = 0;//对应A
                    }

                    this.client.Send(auth_bytes.Take(pos).ToArray());

                    var result = this._proxyReplied.WaitOne(TimeoutMilliseconds);
                    if (result == false) { return null; }
                    response_bytes = this._receiveBytes;
                    HighLevelCache.Remove(0);

                    if (response_bytes.Length != 2) throw (new Exception("Bad response received from proxy server."));

                    if (response_bytes[1] == 2 && !string.IsNullOrWhiteSpace(username))
                    {

                        //若选择认证
                        pos = 0;

                        auth_bytes[pos++] = 1;     //子协商版本 (RFC 1929)


                        // Names longer than 255 bytes wrap when cast.
                        var fieldBytes = System.Text.Encoding.Default.GetBytes(username);
                        auth_bytes[pos++] = (byte)fieldBytes.Length;     //用户名长度

                        fieldBytes.CopyTo(auth_bytes, pos);
                        pos += fieldBytes.Length;



                        fieldBytes = System.Text.Encoding.Default.GetBytes(password);
                        auth_bytes[pos++] = (byte)fieldBytes.Length;//密码的长度

                        fieldBytes.CopyTo(auth_bytes, pos);
                        pos += fieldBytes.Length;


                        this.client.Send(auth_bytes.Take(pos).ToArray());

                        result = this._proxyReplied.WaitOne(TimeoutMilliseconds);
                        if (result == false) { return null; }

                        response_bytes = this._receiveBytes;
                        if (response_bytes.Length != 2) throw (new Exception("Bad response received from proxy server."));

                        //客户端认证请求的响应
                        if (response_bytes[1] != (byte)0)
                            throw (new Exception("Bad Usernaem/Password."));

                    }

                    //2.target
                    //2.1 request,目的服务器IP

                    /* 

            SOCKS5 connect request (after authentication)


            Client requests a connection:

            +----+-----+-------+------+----------+----------+
            |VER | CMD |  RSV  | ATYP | DST.ADDR | DST.PORT |
            +----+-----+-------+------+----------+----------+
            | 1  |  1  | X'00' |  1   | Variable |    2     |
            +----+-----+-------+------+----------+----------+

            DST.ADDR is a variable length address 
            DST.PORT is the requested port in Network Byte Order

            ATYP indicates the type of the soc5 server address that follows.

            o  0x01 for IPv4 address
            o  0x3 for DOMAINNAME
            o  0x04 for IPv6 address

            */

                    pos = 0;

                    auth_bytes[pos++] = 5;//目前版本，0x05

                    auth_bytes[pos++] = 1;////CMD字段 0x01标识CONNECT请求，0x02标识BIND请求，0x03标识UDP转发

                    auth_bytes[pos++] = 0;

                    try
                    {
                        // Parse fails for host names; hostIP then stays null and the address is
                        // sent as a domain (ATYP 3).
                        hostIP = IPAddress.Parse(_destAddress);
                    }
                    catch (FormatException) { }

                    if (hostIP != null)
                    {
                        switch (hostIP.AddressFamily)
                        {
                            case AddressFamily.InterNetwork:
                                {
                                    auth_bytes[pos++] = 1;

                                    byte[] ipaddressbytes = hostIP.GetAddressBytes();

                                    ipaddressbytes.CopyTo(auth_bytes, pos);

                                    pos += ipaddressbytes.Length;

                                    break;
                                }
                            case AddressFamily.InterNetworkV6:
                                {
                                    auth_bytes[pos++] = 4;               //ATYP字段，0x01标识IPv4地址，0x03标识域名，0x04标识IPv6地址

                                    byte[] ipaddressbytes = hostIP.GetAddressBytes();

                                    ipaddressbytes.CopyTo(auth_bytes, pos);

                                    pos += ipaddressbytes.Length;//DST.ADDR目的主机的Socks 的Address

                                    break;
                                }
                        }
                    }
                    else
                    {
                        auth_bytes[pos++] = 3;
                        // Convert.ToByte throws OverflowException for names over 255 characters.
                        auth_bytes[pos++] = Convert.ToByte(_destAddress.Length);

                        var fieldBytes = System.Text.Encoding.Default.GetBytes(_destAddress);//DST.ADDR目的主机的Socks 的Address

                        fieldBytes.CopyTo(auth_bytes, pos);

                        pos += fieldBytes.Length;
                    }

                    //2.2 port目的主机端口

                    byte[] portarray = BitConverter.GetBytes(_destPort);

                    // Two bytes, high byte first.
                    for (int i = 1; i >= 0; i--)
                        auth_bytes[pos++] = portarray[i];

                    this.client.Send(auth_bytes.Take(pos).ToArray());

                    result = this._proxyReplied.WaitOne(TimeoutMilliseconds);
                    if (result == false) { return null; }


                    this.client.Send(Packet.ToBinary());

                    result = this.ResetEvents[Packet.Identifer].WaitOne(TimeoutMilliseconds);
                    if (result == false) { return null; }

                    // The reassembled frames are removed once read, so a second read for the same
                    // identifier gets nothing.
                    var packetData = HighLevelCache.GetPacketData(Packet.Identifer);

                    HighLevelCache.Remove(Packet.Identifer);


                    if (packetData == null)
                    {
                        return null;
                    }
                    else
                    {
                        return new DCPacket(Packet.Command, Packet.Identifer, packetData.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // throw ex resets the stack trace to this line.
                throw ex;
            }

        }


        private static object _syncroot = new Object();


    }
}
