/*
 * Sends a prebuilt binary packet as the body of one HTTP POST to Consts.HttpServerIp and returns
 * the whole response body as a byte array. The request body is written first, then the response
 * stream is drained in 1 KB chunks. Any exception along the way turns into a null return.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using Communication.Packets.User;

namespace Protocol.Helpers
{
    /// <summary>
    /// Http请求代理管理
    /// </summary>
    public class HttpRequestAgentManger
    {
        /// <summary>
        /// 获取返回包
        /// </summary>
        /// <param name="PacketData">包体</param>
        /// <param name="TimeOut">超时时间</param>
        /// <returns></returns>
        public byte[] PostRequest(byte[] PacketData, int TimeOut)
        {
            try
            {
                List<byte> RetData = new List<byte>();

                var request = (HttpWebRequest)WebRequest.Create(Consts.HttpServerIp);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = PacketData.Length;
                // HttpWebRequest.Timeout is in milliseconds and bounds the wait for the request
                // and the response.
                request.Timeout = TimeOut;

                using (var stream = request.GetRequestStream())
                {
                    stream.Write(PacketData, 0, PacketData.Length);
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var reader = new BinaryReader(response.GetResponseStream());

                    byte[] buffData = new byte[1024];

                    while (true)
                    {
                        int len = reader.Read(buffData, 0, buffData.Length);

                        if (len <= 0)
                        {
                            break;
                        }

                        // Read may return fewer bytes than the buffer holds, so only the first len
                        // bytes are appended; a 2500-byte body arrives as 1024, 1024 and 452 and
                        // yields 2500 bytes. A return of 0 marks end of stream.
                        RetData.AddRange(buffData.Take(len));
                    }   
                }

                return RetData.ToArray();
            }
            catch
            {
                // Timeouts, connection failures and HTTP error statuses, which GetResponse raises
                // as WebException, all land here, so callers get null; an empty body gives an
                // empty array instead.
                return null;
            }
        }
    }
}
