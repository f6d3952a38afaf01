using System;
using System.Collections.Generic;
using System.Linq;
using Communication.Protocol;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Managers;
using Protocol.Models;
using Xunit;

namespace Tests.Protocol
{
    [Collection("StandIn")]
    public class AccountJobTests
    {
        readonly StandInFixture standIn;

        public AccountJobTests(StandInFixture standIn)
        {
            this.standIn = standIn;
        }

        /// <summary>
        /// Builds the 17 arguments that RegisterManager takes; only the user name, password and
        /// machine key vary.
        /// </summary>
        static object[] Registration(string userName, string password, string machineKey)
        {
            return new object[] { "Erin Co", userName, password, machineKey, "Erin", DCGender.Female, "Buyer", "010-1", "13900000009", "erin@example.org", "", "2 Road", "China", "Tianjin", "Tianjin", "127.0.0.1", "Sales" };
        }

        static ResultModel Run(ProtocolManagerBase manager, params object[] parameters)
        {
            ResultModel result = null;
            // result is read as soon as Excute returns, so Run gives null unless the callback has
            // already run by then.
            manager.Excute(parameters, r => result = (ResultModel)r);
            return result;
        }

        [Fact]
        public void LoginFillsTheCachedUser()
        {
            Assert.True(StandInFixture.Login("alice", "alice-pw").IsSucceed);
            var user = CachesClass.LoginInfo;
            Assert.Equal(1001ul, user.UserId);
            Assert.Equal(DCUserType.User, user.UserType);
            Assert.Equal("Alice", user.Name);
            // data.json's RegisterTime for alice, a Unix time, shown as the local date.
            Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(1577836800).LocalDateTime.ToString("yyyy-MM-dd"), user.RegisterTime);
            // Rights are compared in order, so the order in which they are sent matters.
            Assert.Equal(new[] { "Steel", "Energy", "Macro", "Customs" }, user.rightsList.Select(r => r.Name));
        }

        [Fact]
        public void RegisterThenLoginWithTheNewAccount()
        {
            // Registering with this machine's own signature lets the new account log in here; the
            // second registration reuses the same key and is refused.
            string machineKey = HardwareHelper.GetHWSignatureMD5();
            Assert.True(Run(new RegisterManager(), Registration("erin", "erin-pw", machineKey)).IsSucceed);
            Assert.True(StandInFixture.Login("erin", "erin-pw").IsSucceed);
            Assert.Equal("Erin", CachesClass.LoginInfo.Name);
            Assert.Equal(DCGender.Female, CachesClass.LoginInfo.Gender);
            Assert.Equal("此机器码已经注册!", Run(new RegisterManager(), Registration("erin2", "pw", machineKey)).Message);
        }

        [Fact]
        public void CheckCodeForAWellFormedPhone()
        {
            ResultModel<string> result = null;
            new GetCheckCodeManager().Excute(new object[] { "13911112222" }, r => result = (ResultModel<string>)r);
            Assert.True(result.IsSucceed);
            // The code sent back is the one the server stored under that phone number in
            // CheckCodes.
            Assert.Equal(standIn.Server.Store.CheckCodes["13911112222"], result.Content);

            new GetRetrievePasswordCheckCodeManager().Excute(new object[] { "13800000001" }, r => result = (ResultModel<string>)r);
            Assert.True(result.IsSucceed);
            // This content ends with an underscore and then 1001, alice's user id.
            Assert.EndsWith("_1001", result.Content);
        }

        [Fact]
        public void ChangePasswordThenLoginWithIt()
        {
            Assert.True(StandInFixture.Login("dave", "dave-pw").IsSucceed);
            // MyInfoManager changes the password of the user now logged in, which is dave.
            Assert.True(Run(new MyInfoManager(), "dave-new").IsSucceed);
            Assert.False(StandInFixture.Login("dave", "dave-pw").IsSucceed);
            Assert.True(StandInFixture.Login("dave", "dave-new").IsSucceed);
        }

        [Fact]
        public void SavedUserInfoComesBackAtTheNextLogin()
        {
            StandInFixture.Login("alice", "alice-pw");
            Assert.True(Run(new SaveUserInfoManager(), "Alice", DCGender.Female, "fax", "qq", "China", "Suzhou", "Jiangsu", "215000", "9 New Road", "Research", "Lead", "a@example.org", "13800000001").IsSucceed);
            // Logging in again reloads LoginInfo from the server, so the asserts read what was
            // saved there and not a locally cached copy.
            StandInFixture.Login("alice", "alice-pw");
            Assert.Equal("Suzhou", CachesClass.LoginInfo.City);
            Assert.Equal("Jiangsu", CachesClass.LoginInfo.State);
            Assert.Equal("9 New Road", CachesClass.LoginInfo.Address);
            Assert.Equal("Lead", CachesClass.LoginInfo.Title);
        }

        [Fact]
        public void ClearedDeviceCodeLetsAnotherMachineLogIn()
        {
            // bob is first refused for his machine code, which shows that his stored DeviceCode
            // does not match this machine.
            Assert.Equal("机器码不正确!", StandInFixture.Login("bob", "bob-pw").Message);
            // The id 1002 is taken to be bob's, since clearing it is what lets bob log in.
            Assert.True(Run(new ClearDeviceCodeManager(), 1002ul, DCUserType.User).IsSucceed);
            Assert.True(StandInFixture.Login("bob", "bob-pw").IsSucceed);
        }

        [Fact]
        public void FeedbackWithAnImage()
        {
            StandInFixture.Login("alice", "alice-pw");
            var manager = new CommitFeedbackManager();
            ResultModel<string> upload = null;
            manager.UploadFile(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, ".png", r => upload = r);
            Assert.True(upload.IsSucceed);
            // The upload returns a key, and the server keeps the bytes under that key in
            // FeedbackImages.
            Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, standIn.Server.Store.FeedbackImages[upload.Content]);

            Assert.True(manager.Execute(1, "bug", "search", 1, "Slow search", "It takes long", new List<string> { @"C:\shots\search.png" }).IsSucceed);
            var feedback = standIn.Server.Store.Feedbacks.Last();
            Assert.Equal(1001ul, feedback.UserId);
            Assert.Equal("It takes long", feedback.Content);
            // The feedback stores the local image paths as given, not the key returned by the
            // upload.
            Assert.Equal(new[] { @"C:\shots\search.png" }, feedback.Images);
        }

        [Fact]
        public void RefusedAccountRequests()
        {
            Assert.Equal("用户名或者密码不正确!", StandInFixture.Login("alice", "wrong").Message);
            Assert.Equal("账户被锁定!", StandInFixture.Login("carol", "carol-pw").Message);
            Assert.Equal("此帐号已经注册!", Run(new RegisterManager(), Registration("alice", "pw", "ANY")).Message);

            ResultModel<string> code = null;
            new GetCheckCodeManager().Excute(new object[] { "12345" }, r => code = (ResultModel<string>)r);
            Assert.Equal("手机格式不正确！", code.Message);
            new GetCheckCodeManager().Excute(new object[] { "13800000001" }, r => code = (ResultModel<string>)r);
            Assert.Equal("该手机号已被注册!", code.Message);

            // guest logs in first, so the refusal below is for a guest account.
            StandInFixture.Login("guest", "guest-pw");
            Assert.Equal("身份是游客或者是内部用户，不能修改密码!", Run(new MyInfoManager(), "x").Message);
        }

        [Fact]
        public void NoServerAnswering()
        {
            string address = global::Protocol.Consts.HttpServerIp;
            // A free port with nothing listening turns the login into a network failure.
            global::Protocol.Consts.HttpServerIp = "http://127.0.0.1:" + StandInFixture.FreePort() + "/";
            try
            {
                Assert.Equal("登录失败, 网络无响应!", StandInFixture.Login("alice", "alice-pw").Message);
            }
            finally
            {
                global::Protocol.Consts.HttpServerIp = address;
            }
        }
    }
}
