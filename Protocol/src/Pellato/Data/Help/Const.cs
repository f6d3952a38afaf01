using System;
using System.IO;

namespace Pellato.Data.Help
{
    /// <summary>
    /// 客户端常量
    /// </summary>
    public class Const
    {
        /// <summary>
        /// 主窗口（WPF Window），弹窗的所有者；声明为 object，使本类在没有 WPF 的运行时（Mono）也能加载
        /// </summary>
        public static object OwnerWindow;
        /// <summary>
        /// 自动登录文件（与 Launcher 读取的位置相同）
        /// </summary>
        public static string UserInfoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanleFen", "UserLogin.Config");
        /// <summary>
        /// 海关字典目录
        /// </summary>
        public static string CustomsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanleFen", "Customs");
        public const string CustomsScode = "CustomsScode.dat";
        public const string CustomsClass = "CustomsClass.dat";
        public const string CustomsVersion = "CustomsVersion.txt";
    }
}
