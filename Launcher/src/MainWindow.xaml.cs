/*
 * Runs the launcher's update check once an intro storyboard finishes. It downloads a version list
 * and decrypts each listed file name. If an entry whose name contains updater differs from the
 * local copy, it downloads that file asynchronously and checks the file's signature before
 * starting Updater.exe. When nothing needs replacing it starts Updater.exe at once, and failures
 * fall back to RunStart, which launches the main program and ends the process. NodeInfo carries
 * the chosen entry from the check to the download and completion handlers, and static counters
 * feed the progress label.
 */
using Launcher.Helper;
using Launcher.Model;
using Launcher.Tools;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace Launcher
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        string _Domain = "http://updates.example/update1/2017/";
        /// <summary>
        /// DES key, also used as the IV, with which GetDESDecrypt decodes file names taken from the
        /// version list.
        /// </summary>
        const string _Key = "PLACEHLD";
        /// <summary>
        /// Encrypted proxy-settings file under the roaming application-data folder; GetProxyInfo
        /// reads it.
        /// </summary>
        string UserInfoPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LanleFen", "UserLogin.Config");

        /// <summary>
        /// IsUpdaterUpdate fills this with the selected version entry and its decrypted relative
        /// file name. DownloadUpdater and webClient_DownloadFileCompleted read it directly, so they
        /// require IsUpdaterUpdate to have returned true first.
        /// </summary>
        Tuple<FileVerNode, string> NodeInfo = null;

        public MainWindow()
        {
            InitializeComponent();
            this.Loaded += MainWindow_Loaded;
        }
        /// <summary>
        /// Optional preset proxy. Both SetProxy overloads apply it before any user-configured
        /// proxy, and only when it is non-null.
        /// </summary>
        IWebProxy Proxy = null;

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The update check is tied to Storyboard1 finishing, so the animation plays before any
            // network access.
            Storyboard sb = this.Resources["Storyboard1"] as Storyboard;
            sb.Completed += sb_Completed;
            sb.Begin();
        }

        void sb_Completed(object sender, EventArgs e)
        {
            // IsUpdaterUpdate returns true only after it has filled NodeInfo, which
            // DownloadUpdater needs.
            if (IsUpdaterUpdate())
                DownloadUpdater();
            else
                StartUpdaterProcess();

        }

        /// <summary>
        /// Returns true for the first entry that meets all of these: its sign does not start with
        /// an underscore, its decrypted name contains updater in any case, its resolved path stays
        /// inside the working directory, and the local file is missing or has a different
        /// signature.
        /// </summary>
        bool IsUpdaterUpdate()
        {
            try
            {
                var UpdaterInfo = GetVersionInfo();
                if (UpdaterInfo == null)
                    return false;
                string fileName = string.Empty;
                string localupdater = string.Empty;
                foreach (var node in UpdaterInfo.Nodes)//从服务器获取文件签名信息
                {
                    fileName = GetFileNameFromPNode(node.FilePath);
                    if (node.FileSign.IndexOf("_") != 0 && fileName.ToLower().Contains("updater"))
                    {
                        localupdater = GetCurrentPath() + "\\" + fileName;
                        // GetFullPath resolves segments such as ... Requiring the result to start
                        // with the working directory plus a separator skips names that point
                        // elsewhere, for example ..\Updater.exe.
                        if (Path.GetFullPath(localupdater).StartsWith(GetCurrentPath() + "\\") && LocalFileIsNewest(localupdater, node.FileSign.ToUpper()))
                        {
                            

                            NodeInfo = new Tuple<FileVerNode, string>(node, fileName);




                            return true;

                        }
                    }

                }
                return false;
            }
            catch (Exception ee)
            {
                // Any error here, such as a null FileSign, shows the message and closes the
                // window. The false return still makes sb_Completed call StartUpdaterProcess.
                MessageBox.Show(ee.Message + "&&" + ee.StackTrace);
                this.Close();
                return false;
            }
        }

        void DownloadUpdater()
        {
            FileVerNode node = NodeInfo.Item1;
            string fileName = NodeInfo.Item2;

            string localpath = GetCurrentPath() + "\\" + fileName;
            // The download URL is FileUrl, then \result\, then the server-side FilePath with
            // forward slashes, then .dll. For example, base and sub\AB give
            // base\result\sub/AB.dll. The file is saved under its decrypted name.
            string downpath = node.FileUrl + "\\result\\" + node.FilePath.Replace("\\", "/") + ".dll";


            // FileSize becomes _CurSize, the limit that progress reports are checked against.
            DownFiles(downpath, localpath, node.FileSize);

        }

        void StartUpdaterProcess()
        {
            try
            {
                // Updater.exe is looked up in the working directory, and the launcher shuts down
                // right after starting it.
                Process.Start(Path.Combine(GetCurrentPath(), "Updater.exe"));
                Application.Current.Shutdown();
            }
            catch
            {
                // If the start fails, RunExe launches the main program only while _TotalSize is
                // still 0. Shutdown follows either way.
                MessageBox.Show("更新失败！启动原始版本");
                RunExe();
                Application.Current.Shutdown();
            }

        }

        string GetFileNameFromPNode(string filepath)
        {
            // relativePath keeps everything up to and including the last backslash, and only the
            // name after it is decrypted. Example: a\b\XY gives relativePath a\b\ and decrypts XY.
            // A path with no backslash is decrypted whole.
            string relativePath = -1 == filepath.IndexOf("\\") ? "" : filepath.Substring(0, filepath.LastIndexOf("\\")) + "\\";
            string fileNameTemp = GetDESDecrypt(string.IsNullOrEmpty(relativePath) ? filepath : filepath.Replace(relativePath, ""), _Key);


            string node_Path = string.Format("{0}{1}", relativePath, fileNameTemp);
            return node_Path;

        }

        /// <summary>
        /// Returns true when the local copy needs replacing: the file is missing, or its
        /// upper-cased signature differs from sign.
        /// </summary>
        bool LocalFileIsNewest(string filepath, string sign)
        {
            if (!File.Exists(filepath))
                return true;

            string localsign = FileSign.GetFileSignature(filepath).ToUpper();

            if (sign != localsign)
                return true;
            else
                return false;


        }

        /// <summary>
        /// Downloads VersionInfo.xml from _Domain into the working directory, replacing any earlier
        /// copy, then parses it. Returns null when DownLoad reports an access refusal or when
        /// LoadXmlFile fails to parse the file.
        /// </summary>
        FileVerList GetVersionInfo()
        {
            try
            {
                Uri downUri = new Uri(string.Format("{0}/VersionInfo.xml", _Domain));
                string filepath = GetCurrentPath() + "\\VersionInfo.xml";

                if (!DownLoad(downUri, filepath))
                    return null;

                return XmlHelper.LoadXmlFile<FileVerList>(GetCurrentPath() + "\\VersionInfo.xml");
            }
            catch (Exception ee)
            {
                // Network errors, including the 10-second timeout, end up here. RunStart then
                // launches the main program and exits the process, so the null return is not
                // reached.
                MessageBox.Show("当前网络状况较差,点击确定继续！" );
                RunStart();

                return null;
            }
        }

        void RunExe()
        {
            // Acts only while _TotalSize is 0. It shows the up-to-date text, hides the progress
            // bar and runs RunStart on a new thread, so the sleep there does not block the UI
            // thread.
            if (_TotalSize == 0)
            {
                lbRemains.Visibility = Visibility.Hidden;
                lbNew.Visibility = Visibility.Visible;
                lbNew.Text = "当前已经是最新版本.....";
                progressDown.Visibility = Visibility.Hidden;
                Thread td = new Thread(RunStart);
                td.Start();
            }
        }
        /// <summary>
        /// Waits 100 ms, then starts the main program from the working directory with the argument
        /// Start. It always ends the process with Environment.Exit(0), even when the start fails.
        /// </summary>
        void RunStart()
        {
            try
            {
                Thread.Sleep(100);
                Process.Start(GetCurrentPath() + "\\LanleFen.exe", "Start");
            }
            catch
            {
                MessageBox.Show("启动失败！未找到主程序系统自动退出");
            }
            Environment.Exit(0);
        }

        void Close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Applies Proxy first, then replaces it with the saved proxy when IsHttp is set and
        /// NetConnectType equals the HTTP-proxy label. Explicit credentials are used if either the
        /// user name or the password is non-blank; otherwise the default credentials apply. A
        /// non-numeric port or other error only shows a message, and the client keeps whatever was
        /// set before it.
        /// </summary>
        void SetProxy(WebClient webclient)
        {
            try
            {
                if (Proxy != null)
                    webclient.Proxy = Proxy;
                UserCacheModel userCache = GetProxyInfo();
                if (userCache == null)
                    return;
                if (userCache.IsHttp && userCache.NetSetting != null && userCache.NetSetting.NetConnectType == "HTTP代理")
                {
                    webclient.Proxy = new WebProxy(userCache.NetSetting.ProxyAddress, Convert.ToInt32(userCache.NetSetting.ProxyPort));
                    if (!string.IsNullOrWhiteSpace(userCache.NetSetting.ProxyUserName) || !string.IsNullOrWhiteSpace(userCache.NetSetting.ProxyPassword))
                    {
                        webclient.Proxy.Credentials = new NetworkCredential(userCache.NetSetting.ProxyUserName, userCache.NetSetting.ProxyPassword);
                    }
                    else
                        webclient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }


        }

        /// <summary>
        /// Same rules as the WebClient overload, applied to the synchronous request that DownLoad
        /// makes.
        /// </summary>
        void SetProxy(HttpWebRequest webclient)
        {
            try
            {
                if (Proxy != null)
                    webclient.Proxy = Proxy;
                UserCacheModel userCache = GetProxyInfo();
                if (userCache == null)
                    return;
                if (userCache.IsHttp && userCache.NetSetting != null && userCache.NetSetting.NetConnectType == "HTTP代理")
                {
                    webclient.Proxy = new WebProxy(userCache.NetSetting.ProxyAddress, Convert.ToInt32(userCache.NetSetting.ProxyPort));
                    if (!string.IsNullOrWhiteSpace(userCache.NetSetting.ProxyUserName) || !string.IsNullOrWhiteSpace(userCache.NetSetting.ProxyPassword))
                    {
                        webclient.Proxy.Credentials = new NetworkCredential(userCache.NetSetting.ProxyUserName, userCache.NetSetting.ProxyPassword);
                    }
                    else
                        webclient.Proxy.Credentials = CredentialCache.DefaultCredentials;
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }


        }


        /// <summary>
        /// 从配置文件里面获取代理设置
        /// </summary>
        /// <returns></returns>
        UserCacheModel GetProxyInfo()
        {
            // Any read, decryption or parse failure gives null, which SetProxy treats as no saved
            // proxy.
            if (File.Exists(UserInfoPath))
            {
                try
                {
                    string content = File.ReadAllText(UserInfoPath);

                    content = XmlHelper.DESDecrypt(content, XmlHelper.desKey);

                    UserCacheModel model = XmlHelper.StringToObject<UserCacheModel>(content);

                    return model;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
                return null;
        }

        /// <summary>
        /// Encrypts with single DES in its default CBC mode, using the 8-character key as both key
        /// and IV. Returns upper-case hex, two digits per byte. Text bytes come from
        /// Encoding.Default, so results depend on the system code page.
        /// </summary>
        public static string GetDESEncrypt(string stringToEncrypt, string key8String)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.Default.GetBytes(stringToEncrypt);
            des.Key = Encoding.ASCII.GetBytes(key8String);
            des.IV = Encoding.ASCII.GetBytes(key8String);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }

        /// <summary>
        /// Inverse of GetDESEncrypt. It reads the hex two characters at a time, so 0A1F becomes the
        /// bytes 0x0A and 0x1F, and a trailing odd character is ignored. Invalid hex or bad padding
        /// throws.
        /// </summary>
        public static string GetDESDecrypt(string stringToDecrypt, string key8String)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] inputByteArray = new byte[stringToDecrypt.Length / 2];
            for (int x = 0; x < stringToDecrypt.Length / 2; x++)
            {
                int i = (Convert.ToInt32(stringToDecrypt.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            des.Key = Encoding.ASCII.GetBytes(key8String);
            des.IV = Encoding.ASCII.GetBytes(key8String);
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();
            return Encoding.Default.GetString(ms.ToArray());
        }


        /// <summary>
        /// Returns the process working directory, which may differ from the launcher's own folder;
        /// every local path in this class is built on it.
        /// </summary>
        string GetCurrentPath()
        {
            return System.IO.Directory.GetCurrentDirectory();
        }

        #region 下载

        #region 全局变量
        /// <summary>
        /// Static progress state that DownSize reads: _TotalCount is the files remaining,
        /// _TotalSize the total bytes, and _DownSize the bytes finished before the current file.
        /// </summary>
        static long _TotalCount = 0;
        static long _TotalSize = 0;
        static long _DownSize = 0;
        #endregion

        /// <summary>
        /// Expected size of the file now downloading, which DownFiles sets from the entry's
        /// FileSize.
        /// </summary>
        static long _CurSize = 0;
        /// <summary>
        /// Adds size, the bytes received for the current file, to _DownSize and updates the label
        /// and progress bar. Example: _DownSize 0, size 51200 and _TotalSize 204800 give 50 KB
        /// downloaded and 25 percent. Nothing changes once the sum reaches _TotalSize or while
        /// _TotalCount is 0, and the bar never moves backwards.
        /// </summary>
        void DownSize(long size)
        {


            try
            {
                if (_DownSize + size >= _TotalSize || _TotalCount == 0)
                {
                    return;
                }


                int downloadedSize = (int)((_DownSize + size) / 1024);
                lbRemains.Text = "总共：" + (_TotalSize / 1024) + "KB，已下载：" + downloadedSize +
               "KB，剩余：" + _TotalCount + "个文件";

                int downPercent = (int)Math.Floor((((double)(_DownSize + size) / (double)_TotalSize) * 100));

                int pvalue = downPercent > 100 ? 100 : downPercent;
                if (pvalue > progressDown.Value)
                {
                    progressDown.Value = pvalue;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("计算下载时出错\n" + ex.Message + "启动原始版本");
                RunStart();
            }

        }




        /// <summary>
        /// Starts an asynchronous WebClient download, so progress and completion arrive through the
        /// handlers. Only errors raised while starting the download are caught here.
        /// </summary>
        void DownFiles(string url, string file, long size)
        {
            try
            {
                WebClient webClient = new WebClient();
                SetProxy(webClient);
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);
                webClient.DownloadFileCompleted += webClient_DownloadFileCompleted;

                //进行下载
                _CurSize = size;
                webClient.DownloadFileAsync(new Uri(url), file);
            }
            catch (Exception)
            {
                MessageBox.Show("更新失败，启动原先版本！");
                RunStart();
            }
        }
        /// <summary>
        /// Synchronous download with a 10-second timeout. It deletes any existing target, copies
        /// the response in 10 KB chunks until Read returns 0, reports each chunk size to progress,
        /// then calls complete. Only UnauthorizedAccessException gives false; network and other IO
        /// errors go to the caller.
        /// </summary>
        bool DownLoad(Uri downUri, string filepath, Action<int> progress = null, Action complete = null)
        {

            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(downUri);
            SetProxy(request);
            request.Timeout = 10000;
            //获取指定URL的响应流
            using (Stream stream = request.GetResponse().GetResponseStream())
            {
                try
                {
                    //在指定目录创建该对象并写入数据
                    if (File.Exists(filepath))
                        File.Delete(filepath);
                    using (FileStream fileStream = new FileStream(filepath, FileMode.OpenOrCreate, System.Security.AccessControl.FileSystemRights.FullControl, FileShare.None, 1024 * 10, FileOptions.None))
                    {
                        byte[] btContent = new byte[1024 * 10];
                        int intSize = 1;
                        while (intSize > 0)
                        {
                            intSize = stream.Read(btContent, 0, 1024 * 10);
                            fileStream.Write(btContent, 0, intSize);

                            if (progress != null)
                                progress(intSize);
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    return false;
                }
            }
            if (complete != null)
                complete();
            return true;
        }

        void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {

            // Progress is passed on only while the received count stays within the expected
            // _CurSize.
            if (_CurSize >= e.BytesReceived)
            {
                DownSize(e.BytesReceived);
            }
        }
        /// <summary>
        /// Runs when the DownFiles download ends and depends on NodeInfo still holding the entry
        /// that IsUpdaterUpdate chose.
        /// </summary>
        void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // 下载的更新程序与版本信息中的签名一致时才启动
            if (e.Error != null || LocalFileIsNewest(GetCurrentPath() + "\\" + NodeInfo.Item2, NodeInfo.Item1.FileSign.ToUpper()))
            {
                // A failed or mismatched download falls back to the main program. RunStart ends
                // the process, so the return below is only a guard.
                MessageBox.Show("更新失败，启动原先版本！");
                RunStart();
                return;
            }
            StartUpdaterProcess();
        }
        #endregion
    }
}
