using Pellato.Data.Commons.Helper;
using Pellato.Data.Help;
using Pellato.Data.Models;
using Protocol.Caches;
using Protocol.Models;
using System;
using System.IO;
using System.Text;
using System.Windows;

namespace LanleFen.Customs
{
    public class CustomCheckHelper
    {
        /// <summary>
        /// 初始化 海关-品类海关编码字典 品类-海关类别字典
        /// </summary>
        /// <returns></returns>
        public static CustomsDicModel InitCustomsClass()
        {
            string filePath = string.Empty;
            CustomsDicModel customsDicModel = new CustomsDicModel();
            filePath = Path.Combine(Const.CustomsPath, Const.CustomsClass);
            // When the file is missing, the new, unfilled model is returned unchanged.
            if (File.Exists(filePath))
            {
                var bytes = File.ReadAllBytes(filePath);
                var source = ObjectSerializationService.DeserializeToObject<CustomsClass>(bytes);
                customsDicModel = CustmosHelper.ConvertToCustomsDicModel(customsDicModel, source);
            }

            return customsDicModel;
        }

        /// <summary>
        /// 初始化 海关品类字典 海关品类编号字典
        /// </summary>
        /// <returns></returns>
        public static CustomsDicModel InitCustomsScode()
        {
            string filePath = string.Empty;
            CustomsDicModel customsDicModel = new CustomsDicModel();
            filePath = Path.Combine(Const.CustomsPath, Const.CustomsScode);
            if (File.Exists(filePath))
            {
                var bytes = File.ReadAllBytes(filePath);
                var source = ObjectSerializationService.DeserializeToObject<CustomsScode>(bytes);
                customsDicModel = CustmosHelper.ConvertToCustomsDicModel(customsDicModel, source);
            }

            return customsDicModel;
        }

        /// <summary>
        /// 保存海关Dic
        /// </summary>
        public static void SaveCustomsDic(CustomsDicModel customsDicModel)
        {
            // A null model writes nothing, so any files already on disk are left in place.
            if (customsDicModel == null) return;

            // Creates the cache folder on first save so the writes below can succeed.
            if (!Directory.Exists(Path.Combine(Const.CustomsPath)))
            {
                Directory.CreateDirectory(Path.Combine(Const.CustomsPath));
            }

            #region 保存品类-字典
            string save = string.Empty;
            save = Path.Combine(Const.CustomsPath, Const.CustomsScode);
            var customsScode = CustmosHelper.ConvertToCustomsBreeds(customsDicModel);
            var DataScode = ObjectSerializationService.SerializeToByteArray(customsScode);
            File.WriteAllBytes(save, DataScode);
            #endregion

            #region 保存品类-类别字典
            save = string.Empty;
            save = Path.Combine(Const.CustomsPath, Const.CustomsClass);
            var customsClass = CustmosHelper.ConvertToCustomsClass(customsDicModel);
            var DataClass = ObjectSerializationService.SerializeToByteArray(customsClass);
            File.WriteAllBytes(save, DataClass);
            #endregion

            #region 保存海关版本
            // The version file is written last. If a data write throws first, the old version text
            // stays, and the next check still compares against it.
            save = string.Empty;
            save = Path.Combine(Const.CustomsPath, Const.CustomsVersion);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("CustomsScode:{0}", customsDicModel.LastAccess));
            sb.AppendLine(string.Format("CustomsClass:{0}", customsDicModel.Field_1));
            File.WriteAllText(save, sb.ToString());
            #endregion
        }

        /// <summary>
        /// 验证海关类别版本
        /// </summary>
        /// <param name="classVersion"></param>
        /// <returns></returns>
        public static bool ValidateCustomsClassVersion(string classVersion)
        {
            string filePath = string.Empty;
            bool result = false;
            filePath = Path.Combine(Const.CustomsPath, Const.CustomsVersion);
            // Returns false when the version file is missing, when it has other than exactly two
            // lines, or when reading fails. After a failure it also shows the error in a dialog.
            if (File.Exists(filePath))
            {
                try
                {
                    var lines = File.ReadAllLines(filePath);
                    if (lines == null || lines.Length != 2)
                        return result;

                    // Only the text between the first and second colon is compared: the line
                    // "CustomsClass:7" yields "7".
                    var ClassVersion = lines[1].Split(':')[1];
                    result = ClassVersion == classVersion;

                }
                catch (Exception e)
                {
                    CommonMsgDialog.ShowMsg(e.Message, true, MessageBoxButton.OK, null);
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// 验证海关编号版本
        /// </summary>
        /// <param name="scodeVersion"></param>
        /// <returns></returns>
        public static bool ValidateCustomsScodeVersion(string scodeVersion)
        {
            string filePath = string.Empty;
            bool result = false;
            filePath = Path.Combine(Const.CustomsPath, Const.CustomsVersion);
            if (File.Exists(filePath))
            {
                try
                {
                    var lines = File.ReadAllLines(filePath);
                    if (lines == null || lines.Length != 2)
                        return result;

                    // Reads the first line, written from LastAccess, and compares it as text with
                    // the string passed in.
                    var ScodeVersion = lines[0].Split(':')[1];
                    result = ScodeVersion == scodeVersion;

                }
                catch (Exception e)
                {
                    CommonMsgDialog.ShowMsg(e.Message, true, MessageBoxButton.OK, null);
                    return result;
                }
            }
            return result;
        }
    }
}
