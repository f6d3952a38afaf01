/*
 * Logs a user in by building a login request from the supplied user name and password, a hardware
 * signature hash and the machine's public IP, sending it through RequestAgentManager.Request and
 * decoding the reply. Known result codes become readable failure messages in a ResultModel. On
 * success, the shared CachesClass.LoginInfo object is filled with the account, contact and
 * administrator details from the reply, so later managers can read the user's type and ID. Every
 * path that returns normally hands the ResultModel to exec.
 */
using Communication.Packets.Base;
using Communication.Packets.User;
using Communication.Sockets;
using Pellato.Data.Models;
using Pellato.Helper;
using Protocol.Caches;
using Protocol.Helpers;
using Protocol.Models;
using System;

namespace Protocol.Managers
{
    /// <summary>
    /// 登录
    /// </summary>
    public class LoginManager : ProtocolManagerBase
    {
        /// <summary>
        /// parameters[0] is the user name and parameters[1] the password, both read through
        /// ToString. parameters[2] must be a boxed bool and is read only on success. IsSucceed
        /// starts false, so every branch except Success reports failure.
        /// </summary>
        public override void Excute(object[] parameters, Action<object> exec = null)
        {
            ResultModel result = new ResultModel()
            {
                IsSucceed = false
            };
            // The hardware signature and the public IP are both fetched synchronously before
            // anything is sent, and the request language is fixed to Chinese.
            DCPacket packet = new DCPacketNewLoginRequest(Communication.Protocol.DCLanguage.Chinese, parameters[0].ToString(), parameters[1].ToString(), Protocol.Helpers.HardwareHelper.GetHWSignatureMD5(), Pellato.Data.Commons.Helper.GetMachineInfo.GetPublicIpByHttp());
            byte[] response = null;
            response = RequestAgentManager.Request(packet);
            // A null or zero-length reply counts as no network answer. The method returns before
            // any parsing, so the cache is left untouched.
            if (response == null || response.Length == 0)
            {
                result.Message = "登录失败, 网络无响应!";
                exec(result);
                return;
            }
            // The result code is checked against four known failure codes and Success. Any other
            // code falls through to the last else, which appends the code to the message.
            DCPacketNewLoginResponse loginRespon = new DCPacketNewLoginResponse(response);
            if (loginRespon.ResultCode == Communication.Protocol.DCResultCode.AccountLocked)
            {
                result.Message = "账户被锁定!";
            }
            else if (loginRespon.ResultCode == Communication.Protocol.DCResultCode.CheckCodeError)
            {
                result.Message = "机器码不正确!";
            }
            else if (loginRespon.ResultCode == Communication.Protocol.DCResultCode.IncorrectUserNameOrPassword)
            {
                result.Message = "用户名或者密码不正确!";
            }
            else if (loginRespon.ResultCode == Communication.Protocol.DCResultCode.LoginOnMax)
            {
                result.Message = "对不起，您的帐号已超过了登录数限制!";
            }
            else if (loginRespon.ResultCode == Communication.Protocol.DCResultCode.Success)
            {
                result.IsSucceed = true;
                UserCacheModel User = null;
                // An existing cache object is reused rather than replaced, so any of its fields
                // not assigned below keep their earlier values. A new object is created only when
                // none exists yet.
                if (CachesClass.LoginInfo == null)
                {
                    CachesClass.LoginInfo = new UserCacheModel();
                    User = CachesClass.LoginInfo;
                }
                else
                {
                    User = CachesClass.LoginInfo;
                }
                User.UserName = parameters[0].ToString();
                User.UserPassword = parameters[1].ToString();
                // This is an unboxing cast, so a value that is not a bool throws
                // InvalidCastException and a null throws NullReferenceException, part-way through
                // filling the cache.
                User.IsAutologon = (bool)parameters[2];
                User.UserType = loginRespon.UserType;
                User.UserId = loginRespon.UserID;
                User.TimeInterval = loginRespon.TimeInterval;
                // The register time arrives as a long, is converted by
                // DateHelper.FormatLongToDate, and is stored as text in the "yyyy-MM-dd" pattern.
                User.RegisterTime = DateHelper.FormatLongToDate(loginRespon.RegisterTime).ToString("yyyy-MM-dd");
                User.UserPhone = loginRespon.UserPhone;
                User.UserMobile = loginRespon.UserMobile;
                User.UserEmail = loginRespon.UserEmail;
                User.AdminEmail = loginRespon.AdminEmail;
                User.AdminMobile = loginRespon.AdminMobile;
                User.AdminName = loginRespon.AdminName;
                User.AdminPhone = loginRespon.AdminPhone;
                User.rightsList = loginRespon.UserRights;
                User.UserType = loginRespon.UserType;
                User.State = loginRespon.State;
                User.Title = loginRespon.Title;
                User.Department = loginRespon.Department;
                User.Address = loginRespon.Address;
                User.AdminQQ = loginRespon.AdminQQ;
                User.UserQQ = loginRespon.UserQQ;
                User.City = loginRespon.City;
                User.CompanyName = loginRespon.CompanyName;
                User.Country = loginRespon.Country;
                User.Department = loginRespon.Department;
                User.Fax = loginRespon.Fax;
                User.Gender = loginRespon.Gender;
                User.Name = loginRespon.Name;
                User.Status = loginRespon.Status;

                // Only the value 1 maps to true; 0, 2 or any other value maps to false.
                User.IsIpFlag = loginRespon.IsIpFlag == 1 ? true : false;

                // This keeps CachesClass.LoginInfo pointing at the object just filled, including
                // the one created above.
                CachesClass.LoginInfo = User;
            }
            else
            {
                result.Message = "登录失败,请联系客服人员！/n 错误代码：" + loginRespon.ResultCode;
            }
            exec(result);
        }
    }
}
