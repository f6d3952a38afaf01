/*
 * Hashes a file's contents with MD5, reading them as a stream, and returns the digest as hex. A
 * missing file throws.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Launcher.Tools
{
    /// <summary>
    /// 文件签名计算
    /// </summary>
    public static class Signaturer
    {
        /// <summary>
        /// 文件内容的MD5（十六进制）
        /// </summary>
        public static string MD5File(string path)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(path))
            {
                // BitConverter gives dash-separated pairs; dropping the dashes leaves 32
                // lower-case hex digits.
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
            }
        }
    }
}
