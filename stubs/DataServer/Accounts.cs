// Stand-in server: the account commands.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Communication.Packets.Base;
using Communication.Packets.User;
using Communication.Protocol;

namespace DataServer
{
    public partial class Server
    {
        /// <summary>
        /// Handles the account commands in memory. Each handler parses its request frame, looks the
        /// user up in store and returns a response carrying a result code. Login checks the
        /// password, then the lock flag, then any bound device code. Registration rejects a taken
        /// name or device code and takes the id after the highest. A check code is six random
        /// digits, kept per mobile number and returned in the reply.
        /// </summary>
        static readonly Random random = new Random();

        DCPacket NewLogin(byte[] frame)
        {
            var request = new DCPacketNewLoginRequest(frame);
            var user = store.Users.FirstOrDefault(u => u.UserName == request.UserName);
            if (user == null || user.Password != request.Password)
                return new DCPacketNewLoginResponse(DCResultCode.IncorrectUserNameOrPassword, DCUserType.User);
            if (user.Locked)
                return new DCPacketNewLoginResponse(DCResultCode.AccountLocked, user.UserType);
            // A bound device code admits only that machine until it is cleared.
            if (!string.IsNullOrEmpty(user.DeviceCode) && user.DeviceCode != request.MachineKey)
                return new DCPacketNewLoginResponse(DCResultCode.CheckCodeError, user.UserType);
            return new DCPacketNewLoginResponse(DCResultCode.Success, user.UserId, user.UserType, user.CompanyName, user.UserName, user.Name, user.Gender,
                user.Title, user.AdminName, user.AdminPhone, user.AdminMobile, user.AdminEmail, user.TimeInterval, user.UserPhone, user.UserMobile,
                user.UserEmail, user.RegisterTime, user.Status, user.Fax, user.Country, user.State, user.City, user.Address, user.Department,
                user.UserQQ, user.Rights, user.IsIpFlag);
        }

        DCPacket NewRegister(byte[] frame)
        {
            var request = new DCPacketNewRegisterRequest(frame);
            if (store.Users.Any(u => u.UserName == request.Account))
                return new DCPacketNewRegisterResponse(DCResultCode.UserNameExisted, DCUserType.User);
            if (!string.IsNullOrEmpty(request.MachineKey) && store.Users.Any(u => u.DeviceCode == request.MachineKey))
                return new DCPacketNewRegisterResponse(DCResultCode.UserExisted, DCUserType.User);
            var user = new User
            {
                UserId = store.Users.Max(u => u.UserId) + 1,
                UserName = request.Account,
                Password = request.Password,
                UserType = DCUserType.User,
                DeviceCode = request.MachineKey,
                CompanyName = request.Company,
                Name = request.RealName,
                Gender = request.Gender,
                Title = request.Title,
                UserPhone = request.Telephone,
                UserMobile = request.Mobile,
                UserEmail = request.Email,
                Fax = request.Fax,
                Address = request.Address,
                Country = request.Country,
                City = request.City,
                State = request.State,
                Department = request.Department,
                RegisterTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
            };
            store.Users.Add(user);
            return new DCPacketNewRegisterResponse(DCResultCode.Success, user.UserId, user.UserType, user.CompanyName, user.UserName, user.Name,
                user.Gender, user.Title, user.AdminName, user.AdminPhone, user.AdminMobile, user.AdminEmail, user.Department, user.Rights, user.TimeInterval);
        }

        DCPacket GetCheckCode(byte[] frame)
        {
            var request = new DCPacketGetCheckCodeRequest(frame);
            bool resetPassword = request.Command == DCProtocolCommand.GetResetPwdCheckCode;
            if (!Regex.IsMatch(request.Mobile ?? "", @"^1\d{10}$"))
                return new DCPacketGetCheckCodeResponse(DCResultCode.PhoneNumberFormatError, request.Language, 0, "");
            var owner = store.Users.FirstOrDefault(u => u.UserMobile == request.Mobile);
            if (!resetPassword && owner != null)
                return new DCPacketGetCheckCodeResponse(DCResultCode.UserPhoneExist, request.Language, 0, "");
            if (resetPassword && owner == null)
                return new DCPacketGetCheckCodeResponse(DCResultCode.UserInfoNotExisted, request.Language, 0, "");
            string code = random.Next(100000, 1000000).ToString();
            store.CheckCodes[request.Mobile] = code;
            return new DCPacketGetCheckCodeResponse(DCResultCode.Success, request.Language, owner == null ? 0 : owner.UserId, code);
        }

        DCPacket ChangePassword(byte[] frame)
        {
            var request = new DCPacketChangePasswordRequest(frame);
            var user = FindUser(request.UserID);
            if (user == null)
                return new DCPacketChangePasswordResponse(DCResultCode.UserInfoNotExisted, request.Language);
            // Visitors and in-house accounts share the Public type and may not change the password.
            if (user.UserType == DCUserType.Public)
                return new DCPacketChangePasswordResponse(DCResultCode.ProhibitChangePassword, request.Language);
            user.Password = request.NewPassword;
            return new DCPacketChangePasswordResponse(DCResultCode.Success, request.Language);
        }

        DCPacket SaveUserInfo(byte[] frame)
        {
            var request = new DCPacketSaveUserInfoRequest(frame);
            var user = FindUser(request.UserID);
            if (user == null)
                return new DCPacketSaveUserInfoResponse(DCResultCode.UserInfoNotExisted, request.Language);
            user.Name = request.Name;
            user.Gender = request.Gender;
            user.Fax = request.Fax;
            user.UserQQ = request.QQ;
            user.Country = request.Country;
            user.State = request.State;
            user.City = request.City;
            user.PostCode = request.PostCode;
            user.Address = request.Address;
            user.Department = request.Department;
            user.Title = request.Title;
            user.UserEmail = request.Email;
            user.UserMobile = request.Phone;
            return new DCPacketSaveUserInfoResponse(DCResultCode.Success, request.Language);
        }

        DCPacket ClearUserDeviceCode(byte[] frame)
        {
            var request = new DCPacketClearDeviceCodeRequest(frame);
            var user = FindUser(request.UserID);
            if (user == null)
                return new DCPacketClearDeviceCodeResponse(DCResultCode.UserInfoNotExisted, request.Language, request.UserID);
            user.DeviceCode = "";
            return new DCPacketClearDeviceCodeResponse(DCResultCode.OperationSucceed, request.Language, request.UserID);
        }

        DCPacket CommitFeedback(byte[] frame)
        {
            var request = new DCPacketCommitFeedbackRequest(frame);
            if (FindUser(request.UserID) == null)
                return new DCPacketCommitFeedbackResponse(DCResultCode.UserInfoNotExisted);
            store.Feedbacks.Add(new Feedback
            {
                UserId = request.UserID, Type = request.Type, SubType = request.SubType, Location = request.Location,
                SuggestTopic = request.SuggestTopic, Content = request.Content, Images = request.ImgUrls,
            });
            return new DCPacketCommitFeedbackResponse(DCResultCode.OperationSucceed);
        }

        DCPacket FeedbackUploadImg(byte[] frame)
        {
            var request = new DCPacketUploadFeedbackImgRequest(frame);
            string name = Guid.NewGuid().ToString("N") + request.SuffixName;
            store.FeedbackImages[name] = request.ImageBytes;
            return new DCPacketUploadFeedbackImgResponse(DCResultCode.OperationSucceed, name);
        }
    }
}
