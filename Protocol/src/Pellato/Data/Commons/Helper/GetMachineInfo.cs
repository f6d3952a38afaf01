/*
 * Fetches this machine's public IP address as plain text from a configurable HTTP service,
 * trimming surrounding whitespace. Any failure gives an empty string.
 */
using System;
using System.Net;

namespace Pellato.Data.Commons.Helper
{
    /// <summary>
    /// 本机信息
    /// </summary>
    public class GetMachineInfo
    {
        /// <summary>
        /// 查询公网地址的服务
        /// </summary>
        public static string IpServiceUrl = "http://icanhazip.com";

        /// <summary>
        /// 通过HTTP取本机公网地址，无响应时返回空串
        /// </summary>
        public static string GetPublicIpByHttp()
        {
            try
            {
                using (var client = new WebClient())
                {
                    return client.DownloadString(IpServiceUrl).Trim();
                }
            }
            catch (Exception)
            {
                // Network errors, timeouts and bad URLs all end here, so callers cannot tell them
                // apart from an empty reply.
                return "";
            }
        }
    }
}
