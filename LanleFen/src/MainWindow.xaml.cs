/*
 * Builds the main window. During construction it restores the saved login and makes sure the local
 * customs cache matches the server version. If either the code data or the class data is stale or
 * missing, the update window is shown modally, and construction continues only after it closes.
 */
using Pellato.Data.Commons.CS;
using Pellato.Data.Help;
using Protocol.Caches;
using Protocol.Models;
using System;
using System.IO;
using System.Windows;

namespace LanleFen
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent(); 
            try
            {
                // The main window is registered as the shared owner before any dialog can be
                // opened.
                Pellato.Data.Help.Const.OwnerWindow = this;
                this.GetAutoLoginFile();
                //校验海关 同时必须下载完成
                var customsDicModel = CustomsCaches.GetServiceTimeStamp();
               
                bool UpdateFlag = false;
                #region 判断是否需要更新海关品类编号  Scode
                // The class check runs only when the code data is current. Either failure sets the
                // same flag, and UpdataWindow rechecks both itself.
                if (!LanleFen.Customs.CustomCheckHelper.ValidateCustomsScodeVersion(customsDicModel.LastAccess.ToString()) ||
                        !Pellato.Data.Models.CustmosHelper.IsCustomsScodeExists())
                {
                   UpdateFlag = true;
                }
                #endregion

                #region 判断是否需要更新海关品类类型 Class
                else if(!LanleFen.Customs.CustomCheckHelper.ValidateCustomsClassVersion(customsDicModel.Field_1) ||
                        !Pellato.Data.Models.CustmosHelper.IsCustomsClassExists())
                {
                    UpdateFlag = true;
                }
                #endregion
                if (UpdateFlag)
                {
                    var updateForm = new UpdataWindow(UpdateFlag);
                    // ShowDialog blocks until UpdataWindow closes itself, which it does on both
                    // success and error.
                    updateForm.ShowDialog();
                } 
            }
            catch
            {
            }
            // The full-screen repair is attached after the try block, so it is hooked up even when
            // the customs check throws.
            Loaded += (sender, args) => { FullScreenManager.RepairWpfWindowFullScreenBehavior(this); };
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
        }

        private void GetAutoLoginFile()
        {
            // With no saved file, LoginInfo is left as it was. An unreadable or corrupt file
            // replaces it with an empty model.
            if (File.Exists(Const.UserInfoPath))
            {
                try
                {
                    var s = File.ReadAllText(Const.UserInfoPath);
                    var keyHelper= new AutoLoginKeyHelper();
                    // The file holds the XML-serialized login, DES-encrypted with the helper's own
                    // key, so it must be decrypted before parsing.
                    s=keyHelper.DESDecrypt(s, keyHelper.desKey);
                    CachesClass.LoginInfo = XmlHelper.StringToObject<UserCacheModel>(s);
                }
                catch (Exception)
                {
                    CachesClass.LoginInfo = new UserCacheModel();
                }
            }
        }
    }
}
