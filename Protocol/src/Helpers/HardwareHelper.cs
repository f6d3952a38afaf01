/*
 * Builds a machine fingerprint from the machine name, the physical addresses of all network
 * interfaces and the processor count. It returns the MD5 of that text as 32 upper-case hex digits.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace Protocol.Helpers
{
    /// <summary>
    /// 硬件信息
    /// </summary>
    public class HardwareHelper
    {
        /// <summary>
        /// 本机标识（机器名、网卡地址、处理器数）的MD5
        /// </summary>
        public static string GetHWSignatureMD5()
        {
            // Sorting makes the text independent of the order in which interfaces are listed.
            // Adding or removing an adapter still changes the result.
            string macs = string.Join(",", NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().ToString()).OrderBy(m => m));
            string identity = Environment.MachineName + "|" + macs + "|" + Environment.ProcessorCount;
            using (var md5 = MD5.Create())
            {
                // Unlike Signaturer, the hex here stays upper-case.
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(identity))).Replace("-", "");
            }
        }
    }
}
