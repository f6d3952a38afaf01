/*
 * Reports whether both listed runtime DLLs are present. All returns true only when every file is
 * found either beside the program or in the system folder.
 */
using System;
using System.IO;
using System.Linq;

namespace Pellato.Data.Commons.CS
{
    /// <summary>
    /// 运行环境检测
    /// </summary>
    public class EnvironmentCheckHelper
    {
        /// <summary>
        /// VC++ 2013 运行库
        /// </summary>
        static readonly string[] VCFiles = { "msvcp120.dll", "msvcr120.dll" };

        /// <summary>
        /// VC++ 2013 运行库是否已安装：其文件在程序目录或系统目录下
        /// </summary>
        public static bool GetCefCanLoad()
        {
            return VCFiles.All(f => File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f)) || File.Exists(Path.Combine(Environment.SystemDirectory, f)));
        }
    }
}
