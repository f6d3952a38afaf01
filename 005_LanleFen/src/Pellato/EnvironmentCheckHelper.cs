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
        /// 内嵌浏览器（CEF）及其依赖的 VC++ 2013 运行库
        /// </summary>
        static readonly string[] CefFiles = { "libcef.dll", "msvcp120.dll", "msvcr120.dll" };

        /// <summary>
        /// 内嵌浏览器能否加载：其文件都在程序目录下
        /// </summary>
        public static bool GetCefCanLoad()
        {
            return CefFiles.All(f => File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, f)));
        }
    }
}
