/*
 * Repairs the Excel registration of an add-in in the registry, optionally reinstalling it first.
 * When the box is checked, the button handler uninstalls the installed product through msiexec,
 * using a product code found under the machine Uninstall key, then runs the installer and waits
 * for it. Next it removes matching entries from any Office DisabledItems key under the current
 * user and sets the add-in's LoadBehavior to 3, then exits.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using Microsoft.Win32;
using System.Text;

namespace ExcelRepair {
    /// <summary>
    /// Window1.xaml 的交互逻辑
    /// </summary>
    public partial class Window1 : Window {
        /// <summary>
        /// Installer path, copied from Consts in the constructor.
        /// </summary>
        private string path = "";
        /// <summary>
        /// Used as the Excel Addins subkey name, the display name matched when uninstalling, and
        /// the text searched for in disabled-item data.
        /// </summary>
        private string name = "PellaToExcelAddin3.0";

        public Window1() {
            InitializeComponent();
            this.path = Consts.ExcelSetUpPath;
        }

        private void Button_Click(object sender, RoutedEventArgs e) {

            // 判断是否要重新安装客户端
            if (checkbox.IsChecked == true) {
                // The path is only checked when reinstalling; with the box unchecked the installer
                // is never touched.
                if (!File.Exists(path)) {
                    MessageBox.Show("安装包不存在！（安装包需在同一目录下）");
                    return;
                }
                this.Install(path);
            }

            // Runs only after Install has returned, and Install waits for both the uninstall and
            // the installer processes to exit.
            this.ExcelRepair();
            MessageBox.Show("修复完成，请重新打开Excel！");
            Application.Current.Shutdown();
        }

        //excel修复
        public void ExcelRepair() {
            this.CheckDisabledItem();
            this.CheckRegister();
        }

        // 查找注册表禁用项
        private void CheckDisabledItem() {
            string keyStr = @"Software\Microsoft\Office";

            // 查找HKEY_Office项
            RegistryKey key = Registry.CurrentUser.OpenSubKey(keyStr, true);
            // Walks the keys below Office, looking for one whose full name contains DisabledItems.
            this.FindSubItem(key, "DisabledItems", this.name);
        }

        public void CheckRegister() {
            RegistryKey rk = Registry.CurrentUser;
            RegistryKey rkLocal = rk.CreateSubKey("Software\\Microsoft\\Office\\Excel\\Addins\\" + this.name);
            // A value of 3 makes Office load the add-in at startup.
            rkLocal.SetValue("LoadBehavior", "3", RegistryValueKind.DWord);
        }

        // 查找HKEY_Office及子项
        private void FindSubItem(RegistryKey key, string subkeyname, string deleteStr) {
            // Matches on the full key path, so once a key's path contains DisabledItems its values
            // are searched and its subkeys are not.
            if (key.Name.Contains(subkeyname)) {
                // Each pass deletes at most the first matching value, so repeated passes can
                // remove more than one entry.
                for (int i = 0; i < key.ValueCount; i++) {
                    try {
                        
                        string data = key.GetValueNames().ToList().Find((string v) => {
                            // The data is decoded as ASCII with NUL characters dropped, so UTF-16
                            // text stored as 41 00 62 00 becomes "Ab" before the case-insensitive
                            // comparison.
                            return Encoding.ASCII.GetString((Byte[])key.GetValue(v)).Replace("\0", "").ToUpper().Contains(deleteStr.ToUpper());
                        });

                        if (data.Count() > 0) {
                            key.DeleteValue(data);
                        }

                    } catch (Exception e) {

                    }
                }
            } else {
                if (key.SubKeyCount > 0) {
                    string[] strArr = key.GetSubKeyNames();
                    foreach(var s in strArr){
                        try {
                            // Subkeys are opened writable so a deeper DisabledItems key can have
                            // values deleted; a subkey that cannot be opened is skipped.
                            FindSubItem(key.OpenSubKey(s, true), subkeyname, deleteStr);
                        } catch (Exception e) {
                            
                        }
                    }
                }
            }
        }

        // 安装软件
        private void Install(string path) {
            // Removes any installed copy registered under the add-in name before the new installer
            // starts.
            this.Uninstall(name);
            Process process = Process.Start(path);
            process.WaitForExit();
        }

        private string GetProductCode(string displayName) {
            string reval = string.Empty;
            // On 64-bit Windows, the 32-bit view of the Uninstall key is searched.
            string registryKey = System.Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall" : @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            RegistryKey key = Registry.LocalMachine;
            RegistryKey software = key.OpenSubKey(registryKey, true); 

            foreach (string skName in software.GetSubKeyNames()) {
                RegistryKey skey = software.OpenSubKey(skName);
                try {
                    if (skey.GetValue("DisplayName").ToString() == displayName) {
                        string uninstallString= skey.GetValue("UninstallString").ToString();//获取卸载信息
                        string[] tmp;
                        tmp = uninstallString.Split(new Char[] { '{', '}' });
                        // The text between the first pair of braces: "MsiExec.exe /X{ABC}" splits
                        // into "MsiExec.exe /X", "ABC" and "", giving "ABC".
                        reval = tmp[1];
                        return reval;
                    }
                }
                catch { }
            }
            // Empty when no entry matches, which gives the arguments "/x {} /quiet /norestart".
            return reval;
        }

        /// <summary>
        /// 卸载MsiXXX文件
        /// </summary>
        private void Uninstall(string displayName) {
            Process p = new Process();
            p.StartInfo.FileName = "msiexec.exe";
            // A quiet uninstall with no reboot; the braces are put back around the product code.
            p.StartInfo.Arguments = "/x {" + this.GetProductCode(displayName) + "} /quiet /norestart"; //卸载
            p.Start();
            p.WaitForExit();
        }
    }
}
