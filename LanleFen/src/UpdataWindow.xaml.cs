/*
 * Shows a modal progress window while the customs data is refreshed on a background task. Every UI
 * change is marshalled back through the Dispatcher. The window closes itself when the work ends or
 * throws, which releases the ShowDialog call in MainWindow.
 */
using LanleFen.Customs;
using Protocol.Caches;
using Protocol.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace LanleFen
{
    /// <summary>
    /// UpdataWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UpdataWindow : Window
    {
        /// <summary>
        /// Set by the constructor before Loaded can fire, and read by the background task.
        /// </summary>
        private bool _IsCustomUpdate = false;

        public UpdataWindow(bool isCustomsUpdate)
        {
            InitializeComponent();
            Loaded += UpdataWindow_Loaded;
            _IsCustomUpdate = isCustomsUpdate;
        }

        private void UpdataWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // 更新在后台线程进行，界面线程只负责显示进度
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    System.Threading.Thread.Sleep(500);
                    if (_IsCustomUpdate)
                        UpdateCustoms();

                    System.Threading.Thread.Sleep(1000);
                    // Close must run on the UI thread; the one-second pause lets the last progress
                    // animation show.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.Close();
                    }));
                }
                catch
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.Close();
                    }));
                }
            });
        }

        /// <summary>
        /// 更新海关信息
        /// </summary>
        private void UpdateCustoms()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                lbRemains.Text = "正在更新海关基础数据.......";
            }));
            // Fetches the server versions again rather than reusing the ones MainWindow checked.
            var customsDicModel = CustomsCaches.GetServiceTimeStamp();

            bool Flag = false;//是否需要重新save
            CustomsDicModel cdm = null;
            #region 判断是否需要更新海关品类编号  Scode
            if (!CustomCheckHelper.ValidateCustomsScodeVersion(customsDicModel.LastAccess.ToString()) ||
                    !Pellato.Data.Models.CustmosHelper.IsCustomsScodeExists())
            {
                // A stale or missing part is downloaded from the service and marks the cache for
                // saving.
                cdm = CustomsCaches.GetCustomsScode();
                customsDicModel.dicDCBreed = cdm.dicDCBreed;
                Flag = true;
            }
            else
            {
                // A current part is loaded from disk, so the model passed to SaveCustomsDic
                // carries both dictionaries. Saving rewrites both files even when only one
                // changed.
                cdm = CustomCheckHelper.InitCustomsScode();
                customsDicModel.dicDCBreed = cdm.dicDCBreed;
            }
            System.Threading.Thread.Sleep(200);
            ProgressAnimation(30);
            #endregion

            #region 判断是否需要更新海关品类类型 Class
            if (!CustomCheckHelper.ValidateCustomsClassVersion(customsDicModel.Field_1) ||
                    !Pellato.Data.Models.CustmosHelper.IsCustomsClassExists())
            {
                cdm = CustomsCaches.GetCustomsClass();
                customsDicModel.dicDCBreedClass = cdm.dicDCBreedClass;
                Flag = true;
            }
            else
            {
                cdm = CustomCheckHelper.InitCustomsClass();
                customsDicModel.dicDCBreedClass = cdm.dicDCBreedClass;
            }
            ProgressAnimation(60);
            #endregion

            #region 更新国家地区信息
            // The country, customs, province and trade lists are fetched on every run, whatever
            // the version checks found.
            var cusBase = CustomsCaches.GetCustomsBase();
            customsDicModel.listDCCountry = cusBase.listDCCountry;
            customsDicModel.listDCCustoms = cusBase.listDCCustoms;
            customsDicModel.listDCProvince = cusBase.listDCProvince;
            customsDicModel.listDCTrade = cusBase.listDCTrade;
            #endregion

            #region 保存海关Dic
            if (Flag)
            {
                CustomCheckHelper.SaveCustomsDic(customsDicModel);
            }
            #endregion

            System.Threading.Thread.Sleep(200);
            ProgressAnimation(100);
        }

        private void ProgressAnimation(double value)
        {
            // Invoke blocks the background task until the animation starts. Each call eases the
            // bar to the new value over half a second.
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.progressDown.BeginAnimation(
                        ProgressBar.ValueProperty,
                        new DoubleAnimation(value, TimeSpan.FromSeconds(0.5)));
            }));
        }
    }
}
