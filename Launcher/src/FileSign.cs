/*
 * Wraps Signaturer.MD5File so callers get a file's signature string. MainWindow upper-cases that
 * string before comparing it with signatures from the version list.
 */
using Launcher.Tools;
using System.Security.Cryptography;

namespace Launcher
{
    /// <summary>
    /// 文件签名
    /// </summary>
    public class FileSign
    {
        

        /// <summary>
        /// 获取文件签名
        /// </summary>
        /// <param name="fileRootPath">文件路径</param>
        public static string GetFileSignature(string fileRootPath)
        {
            return Signaturer.MD5File(fileRootPath);
        }

        
    }
}
