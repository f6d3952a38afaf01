/*
 * Enforces a single running launcher at startup. OnStartup calls ValidateInstance, which first
 * ends this process if any running process name contains a fixed substring. It then claims a named
 * mutex and exits if another instance already created that mutex.
 */
using System;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using System.Threading;

namespace Launcher
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            ValidateInstance();
        }
        void ValidateInstance()
        {
            bool isProcess = Process.GetProcesses().ToList().Where(l => l.ProcessName.Contains("LanleFen")).ToList().Count > 0;
            if (isProcess)
            {
                MessageBox.Show("检测到程序已运行,请关闭后重试!","警告");
                Process.GetCurrentProcess().Kill();
            }

            bool createNew = false;
            mutex = new Mutex(false, "Launcher.exe", out createNew);
            if (!createNew)
            {
                MessageBox.Show("检测到程序已经运行!","提示");
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Held in a field so the named mutex stays referenced for as long as the application runs.
        /// </summary>
        Mutex mutex;
    }
}
