/*
 * Posts a packet's bytes over HTTP and returns the whole response body, or null on any failure.
 * The target is the current server address from the cached login info. If that address is blank or
 * cannot be read, a fixed constant is used instead. The request goes through the system proxy with
 * the caller's timeout, and the body is read in 1024-byte chunks until the stream ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Protocol.Caches;

namespace Protocol.Helpers
{
    public  class WebDefaultRequestAgent
    {
        public byte[] PostRequest(byte[] PacketData,int TimeOut)
        {
            try
            {
                List<byte> list = new List<byte>();
                string address;
                // An empty or whitespace address, or any exception while reading the cached login
                // info, lands in the catch and selects the fallback constant.
                try
                {
                    address = CachesClass.LoginInfo.CurrentServer.Address;
                    if (string.IsNullOrWhiteSpace(address))
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    address = Consts.HttpServerIp;
                }

                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(address);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = PacketData.Length;
                // HttpWebRequest.Timeout is in milliseconds.
                request.Timeout = TimeOut;
                request.Proxy = WebRequest.GetSystemWebProxy();
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(PacketData, 0, PacketData.Length);
                }

                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    var rStream = new BinaryReader(response.GetResponseStream());
                    byte[] buffer = new byte[1024];
                    // Read returns 0 at end of stream, which ends the loop. For example, a
                    // 2500-byte body arrives as 1024, 1024 and 452 bytes, then 0.
                    while (true)
                    {
                        var length = rStream.Read(buffer, 0, buffer.Length);
                        if (length > 0)
                        {
                            list.AddRange(buffer.Take(length));
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                return list.ToArray();
            }
            catch
            {
                return null;
            }

        }
    }
}
