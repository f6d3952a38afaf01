/*
 * Checks two file round-trips in the client. The customs dictionaries saved by CustomCheckHelper
 * are read back by its two Init methods, and a version file is written beside them. An auto-login
 * file encrypted by the Launcher's XmlHelper is decrypted and parsed by AutoLoginKeyHelper.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Communication.DataModels;
using LanleFen.Customs;
using Pellato.Data.Commons.CS;
using Pellato.Data.Help;
using Protocol.Models;
using Xunit;

namespace Tests.LanleFen
{
    public class ClientFileTests
    {
        [Fact]
        public void SavedCustomsDictionariesComeBack()
        {
            // A new random folder under the temp path keeps the saved files apart from other runs;
            // it is deleted at the end.
            Const.CustomsPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var model = new CustomsDicModel
            {
                dicDCBreed = new Dictionary<string, List<DCBreed>> { { "26", new List<DCBreed> { new DCBreed { BreedCode = "26011100", BreedName = "未烧结铁矿砂", Priority = 2, HSCode = "26011100" } } } },
                dicDCBreedClass = new Dictionary<string, List<DCBreed>> { { "钢材", new List<DCBreed> { new DCBreed { BreedCode = "72139100", BreedName = "盘条", Priority = 1, HSCode = "72139100" } } } },
                LastAccess = 20240301,
                Field_1 = "3",
            };
            CustomCheckHelper.SaveCustomsDic(model);

            // InitCustomsScode fills dicDCBreed and InitCustomsClass fills dicDCBreedClass, each
            // from the file that SaveCustomsDic wrote.
            var scode = CustomCheckHelper.InitCustomsScode().dicDCBreed["26"].Single();
            Assert.Equal("26011100", scode.BreedCode);
            Assert.Equal("未烧结铁矿砂", scode.BreedName);
            Assert.Equal(2, scode.Priority);
            var klass = CustomCheckHelper.InitCustomsClass().dicDCBreedClass["钢材"].Single();
            Assert.Equal("72139100", klass.BreedCode);
            // The version file holds two lines: LastAccess goes on the CustomsScode line and
            // Field_1 on the CustomsClass line.
            Assert.Equal(new[] { "CustomsScode:20240301", "CustomsClass:3" }, File.ReadAllLines(Path.Combine(Const.CustomsPath, Const.CustomsVersion)));
            Directory.Delete(Const.CustomsPath, true);
        }

        [Fact]
        public void AutoLoginFileWrittenByLauncherIsReadBack()
        {
            var user = new UserCacheModel { UserName = "alice", UserPassword = "alice-pw", IsAutologon = true };
            // The file is made by the Launcher with its own key, so the read-back works only if
            // the two helpers agree on the key and the format.
            string file = global::Launcher.Helper.XmlHelper.DESEncrypt(global::Launcher.Helper.XmlHelper.ObjectToString(user), global::Launcher.Helper.XmlHelper.desKey);

            var helper = new AutoLoginKeyHelper();
            var read = XmlHelper.StringToObject<UserCacheModel>(helper.DESDecrypt(file, helper.desKey));
            Assert.Equal("alice", read.UserName);
            Assert.Equal("alice-pw", read.UserPassword);
            Assert.True(read.IsAutologon);
        }
    }
}
