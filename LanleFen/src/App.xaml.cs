/*
 * Sets up the desktop application's process before any window opens. The constructor configures
 * log4net, and the dispatcher handler logs any UI-thread exception it catches. Startup then runs
 * in a fixed order: set the culture, attach the exception handler, enforce a single instance, and
 * check that the CEF runtime can load. If that check fails, the app shuts down. If it passes,
 * hardware rendering is switched on for capable graphics cards, and only then does base startup
 * run.
 */
using log4net;
using log4net.Config;
using Microsoft.Win32;
using Pellato.Data.Commons.CS;
using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace LanleFen
{
    public partial class App : Application
    {
        public App()
        {
            // Reads the log4net settings from the application's config file, so logging works
            // before any logger is used.
            XmlConfigurator.Configure(new FileInfo(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile));
        }
        /// <summary>
        /// Kept as a field so the named mutex stays referenced for the life of the process.
        /// </summary>
        Mutex mutex;
        protected override void OnStartup(StartupEventArgs e)
        {
            var ci = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            // Month and day are not zero-padded, and the year comes first.
            ci.DateTimeFormat.ShortDatePattern = "yyyy-M-d";
            // An empty long time pattern leaves the general date format with only its date part.
            ci.DateTimeFormat.LongTimePattern = "";
            Thread.CurrentThread.CurrentCulture = ci;
            DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(Application_DispatcherUnhandledException);
            ValidateInstance();
            // 如果组件不能加载退出系统
            if (!CheckVCEnvironment())
            {
                this.Shutdown();
            }
            else
            {
                //检测显卡硬件情况若支持硬件渲染
                int hwTier = RenderCapability.Tier >> 16;
                if (hwTier == 2)
                {
                    EnableHWAcceleration();
                    RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.Default;
                }
                base.OnStartup(e);
            }
        }

        /// <summary>
        /// 开启硬件加速
        /// </summary>
        public static void EnableHWAcceleration()
        {
            string registryPath = @"SOFTWARE\Microsoft\Avalon.Graphics\";

            // Opens the current user's WPF graphics key for writing, and creates it if it is
            // missing.
            RegistryKey hwAccelRegKey = Registry.CurrentUser.OpenSubKey(registryPath, true);
            if (hwAccelRegKey == null)
            {
                hwAccelRegKey = Registry.CurrentUser.CreateSubKey(registryPath);
            }

            //检测是否存在DWORD键"DisableHWAcceleration"
            if (hwAccelRegKey.GetValue("DisableHWAcceleration") == null)
            {
                //创建DWORD键
                hwAccelRegKey.SetValue("DisableHWAcceleration", 0, RegistryValueKind.DWord);
            }
            // A stored value of 1 disables hardware acceleration, so it is reset to 0.
            if (hwAccelRegKey != null && hwAccelRegKey.GetValue("DisableHWAcceleration").ToString() == "1")
            {
                //关闭硬件加速
                hwAccelRegKey.SetValue("DisableHWAcceleration", 0);
            }
            hwAccelRegKey.Dispose();
        }

        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            var exception = e.Exception;
            ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            log.Error(exception);
            // Marks the exception handled so the application keeps running instead of terminating.
            e.Handled = true;
        }

        //保证进程唯一
        private void ValidateInstance()
        {
            bool createNew;
            // If createNew is false, another process already holds this name, so this instance
            // shows a notice and exits at once.
            this.mutex = new Mutex(false, "LanleFen.exe", out createNew);
            if (!createNew)
            {
                MessageBox.Show("检测到程序已经运行!", "提示");
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// 检车VC组件
        /// </summary>
        /// <returns></returns>
        private bool CheckVCEnvironment()
        {
            try
            {
                // ExitApp always throws, so the loop body runs at most once. When the check fails,
                // either choice in the dialog reaches the catch block, and the method returns
                // false.
                while (!CanCefLoad())
                {
                    if (MessageBox.Show("检测到VC++2013环境未安装完全,点击确定下载并在安装完后重试", "环境检测", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                    {
                        InstallVCEnvironment();
                    }
                    this.ExitApp();
                }
                return true;
            }
            catch (Exception)
            {                
                return false;
            }
        }  

        private void ExitApp()
        {
            // The thrown exception is the signal CheckVCEnvironment catches to report failure.
            throw new Exception();
        }

        private void InstallVCEnvironment()
        {
            try
            {
                System.Diagnostics.Process.Start("http://data.vendor.example/register");// 引导用户 下载、执行安装程序。
                System.Diagnostics.Process.Start("http://dc.client.vendor.example/Update1/2017/download/setting.rar");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        private bool CanCefLoad()
        {
            try
            {
                // Any exception from the helper counts as the runtime being unable to load.
                return EnvironmentCheckHelper.GetCefCanLoad();
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
