/*
 * Shows a message box on the WPF UI thread, with at most one pending at a time. ShowDialog starts
 * a background task that checks and raises a counter under a lock, then posts MessageBox.Show to
 * the application dispatcher. The shared instance comes from Instance.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using System.Threading.Tasks;

namespace Protocol.Common
{
    /// <summary>
    /// 描述: 登录过期提示框
    /// </summary>
    public class SuperPopups
    {

        private static SuperPopups instance;
        private static string Lockobject = "lock";
        private static string Lockobject2 = "lock";
        private int windowCount = 0;//对话框个数
        public void ShowDialog(string message)
        {
            Task.Factory.StartNew(() =>
            {
                lock (lockObject3)
                {
                    // Calls made while a box is pending return without showing anything, so their
                    // message is dropped, not queued.
                    if (windowCount > 0)
                        return;

                    windowCount++;
                }
                try
                {
                    Dispatcher d = Application.Current.Dispatcher;
                    d.BeginInvoke(new Action(() =>
                    {
                        if (MessageBox.Show(Application.Current.MainWindow, message) == MessageBoxResult.OK)
                        {
                            // The counter is reset only when the box returns OK, which lets the
                            // next call show a new box.
                            windowCount = 0;
                        }
                    }));
                }
                catch
                {
                    // If getting the dispatcher or posting to it fails, the counter is reset so
                    // that later calls are not blocked.
                    windowCount = 0;
                }
            });
        }

        public static SuperPopups Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (Lockobject)
                    {
                        if (instance == null)
                        {
                            lock (Lockobject2)
                            {
                                instance = new SuperPopups();
                            }
                        }
                    }
                }
                return instance;
            }
        }

        private string lockObject3 = "lock3";
    }
}
