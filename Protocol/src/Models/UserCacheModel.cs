/*
 * Holds a logged-in user's session and preferences in one mutable object. It covers the login
 * outcome, id and type, credentials, admin contacts, UI tip switches, update options, network
 * settings, the current server and a profile block. The class does no validation or persistence;
 * each property wraps its field directly. IsHttp, IsExit and the four IsShow…Tip flags start true,
 * other bools start false, and reference properties start null.
 */
using Communication.DataModels;
using Communication.Protocol;

namespace Protocol.Models
{
    public class UserCacheModel
    {
        /// <summary>
        /// False by default, so a fresh instance reads as not logged in until a caller sets it.
        /// </summary>
        private bool _isLoginSuccess;

        public bool IsLoginSuccess
        {
            get { return _isLoginSuccess; }
            set { _isLoginSuccess = value; }
        }

        /// <summary>
        /// Zero until login fills it in; the class does not reject zero.
        /// </summary>
        private ulong _userId;
        /// <summary>
        /// 用户代码
        /// </summary>
        public ulong UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Holds the enum's zero value until assigned.
        /// </summary>
        private DCUserType _userType;
        /// <summary>
        /// 用户类型
        /// </summary>
        public DCUserType UserType
        {
            get { return _userType; }
            set { _userType = value; }
        }

        private string _userName;
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Stored as given; this class does not tie it to IsRememberPassword, so callers decide
        /// whether to keep or clear it.
        /// </summary>
        private string _userPassword;
        /// <summary>
        /// 用户密码
        /// </summary>
        public string UserPassword
        {
            get { return _userPassword; }
            set { _userPassword = value; }
        }
        
        private bool _isRememberPassword;
        /// <summary>
        /// 是否记住密码
        /// </summary>
        public bool IsRememberPassword
        {
            get { return _isRememberPassword; }
            set { _isRememberPassword = value; }
        }

        /// <summary>
        /// Independent of IsRememberPassword here; the model does not make auto login require a
        /// remembered password.
        /// </summary>
        private bool _isAutologon;
        /// <summary>
        /// 是否自动登录
        /// </summary>
        public bool IsAutologon
        {
            get { return _isAutologon; }
            set { _isAutologon = value; }
        }

        private string _adminName;
        /// <summary>
        /// 管理员姓名
        /// </summary>
        public string AdminName
        {
            get { return _adminName; }
            set { _adminName = value; }
        }

        private string _adminPhone;
        /// <summary>
        /// 管理员办公电话
        /// </summary>
        public string AdminPhone
        {
            get { return _adminPhone; }
            set { _adminPhone = value; }
        }

        private string _adminMobile;
        /// <summary>
        /// 管理员联系电话
        /// </summary>
        public string AdminMobile
        {
            get { return _adminMobile; }
            set { _adminMobile = value; }
        }
        
        private string _adminEmail;
        /// <summary>
        /// 管理员邮箱
        /// </summary>
        public string AdminEmail
        {
            get { return _adminEmail; }
            set { _adminEmail = value; }
        }

        /// <summary>
        /// Kept as a string, like RegisterTime, with no format imposed by this class.
        /// </summary>
        private string _timeInterval;
        /// <summary>
        /// 时间区间
        /// </summary>
        public string TimeInterval
        {
            get { return _timeInterval; }
            set { _timeInterval = value; }
        }

        private string _registerTime;
        /// <summary>
        /// 注册时间
        /// </summary>
        public string RegisterTime
        {
            get { return _registerTime; }
            set { _registerTime = value; }
        }

        private string _userEmail;
        /// <summary>
        /// 用户邮箱
        /// </summary>
        public string UserEmail
        {
            get { return _userEmail; }
            set { _userEmail = value; }
        }

        private string _userPhone;
        /// <summary>
        /// 用户电话
        /// </summary>
        public string UserPhone
        {
            get { return _userPhone; }
            set { _userPhone = value; }
        }

        private string _userMobile;
        /// <summary>
        /// 用户手机
        /// </summary>
        public string UserMobile
        {
            get { return _userMobile; }
            set { _userMobile = value; }
        }
        /// <summary>
        /// Defaults to false, so a new instance has the IP filter off.
        /// </summary>
        private bool _isIpFlag;
        /// <summary>
        /// 是否开启IP过滤
        /// </summary>
        public bool IsIpFlag
        {
            get { return _isIpFlag; }
            set { _isIpFlag = value; }
        }
        /// <summary>
        /// Defaults to true, unlike most flags here, so a new instance assumes http is on.
        /// </summary>
        private bool _isHttp = true;
        /// <summary>
        /// 是否打开http协议
        /// </summary>
        public bool IsHttp
        {
            get { return _isHttp; }
            set { _isHttp = value; }
        }
        /// <summary>
        /// Separate from IsRememberPassword; the class does not keep the two in step.
        /// </summary>
        private bool _isRemember;
        /// <summary>
        /// 记住配置
        /// </summary>
        public bool IsRemember
        {
            get { return _isRemember; }
            set { _isRemember = value; }
        }
        /// <summary>
        /// Public name is lower case, unlike the others; it stays null until assigned, so readers
        /// must handle null rather than an empty list.
        /// </summary>
        private System.Collections.Generic.List<ProtocolUserRights> _rightsList;
        /// <summary>
        /// 用户权限列表
        /// </summary>
        public System.Collections.Generic.List<ProtocolUserRights> rightsList
        {
            get { return _rightsList; }
            set { _rightsList = value;
            }
        }
        /// <summary>
        /// Null until assigned; the model does not create a default network setting.
        /// </summary>
        private Protocol.Models.NetSetting _NetSetting;
        /// <summary>
        /// 网络设置
        /// </summary>
        public Protocol.Models.NetSetting NetSetting
        {
            get { return _NetSetting; }
            set { _NetSetting = value; }
        }

        /// <summary>
        /// Defaults to false, while IsExit defaults to true; the model does not make the two
        /// exclusive.
        /// </summary>
        private bool _IsHideToTaskbar;
        /// <summary>
        /// 隐藏到任务栏
        /// </summary>
        public bool IsHideToTaskbar
        {
            get { return _IsHideToTaskbar;}
            set { _IsHideToTaskbar = value;}
        }

        /// <summary>
        /// This flag and the three tip flags after it start true, so every tip begins enabled.
        /// </summary>
        private bool _IsShowCloseTip = true;
        /// <summary>
        /// 显示关闭提示
        /// </summary>
        public bool IsShowCloseTip
        {
            get { return _IsShowCloseTip;}
            set { _IsShowCloseTip = value;}
        }

        private bool _IsShowCollectIndiTip = true;
        /// <summary>
        /// 显示采集提示
        /// </summary>
        public bool IsShowCollectIndiTip
        {
            get { return _IsShowCollectIndiTip;}
            set { _IsShowCollectIndiTip = value;}
        }

        private bool _IsShowCollectPicTip = true;
        /// <summary>
        /// 显示采集图片提示
        /// </summary>
        public bool IsShowCollectPicTip
        {
            get { return _IsShowCollectPicTip;}
            set { _IsShowCollectPicTip = value;}
        }

        private bool _IsShowWaitPickTip = true;
        /// <summary>
        /// Starts true like the other tip switches.
        /// </summary>
        public bool IsShowWaitPickTip
        {
            get { return _IsShowWaitPickTip;}
            set { _IsShowWaitPickTip = value;}
        }

        private bool _IsExit = true;
        /// <summary>
        /// 退出
        /// </summary>
        public bool IsExit
        {
            get { return _IsExit;}
            set { _IsExit = value;}
        }

        /// <summary>
        /// Both update flags start false and are stored independently; turning on the reminder does
        /// not turn on updating.
        /// </summary>
        private bool _IsAutomaticUpdateOpen;
        /// <summary>
        /// 自动更新
        /// </summary>
        public bool IsAutomaticUpdateOpen
        {
            get { return _IsAutomaticUpdateOpen; }
            set { _IsAutomaticUpdateOpen = value; }
        }

        private bool _IsAutomaticupdateReminder;
        /// <summary>
        /// 自动提醒更新
        /// </summary>
        public bool IsAutomaticupdateReminder
        {
            get { return _IsAutomaticupdateReminder; }
            set { _IsAutomaticupdateReminder = value; }
        }

        /// <summary>
        /// ServerModel is a class, so this holds the same object the caller passed in, and later
        /// changes to that server, such as IsSelected, show here too.
        /// </summary>
        private ServerModel _CurrentServer;
        /// <summary>
        /// 当前服务器
        /// </summary>
        public ServerModel CurrentServer
        {
            get { return _CurrentServer; }
            set { _CurrentServer = value; }
        }


        //---------------------------------------[用户和管理员信息模型]-----------------------------
        private string _State;
        /// <summary>
        /// 状态
        /// </summary>
        public string State
        {
            get { return _State; }
            set { _State = value; }
        }

        /// <summary>
        /// The profile address, separate from the Address on CurrentServer.
        /// </summary>
        private string _Address;
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _Address; }
            set { _Address = value; }
        }

        private string _AdminQQ;
        /// <summary>
        /// 管理员QQ号码
        /// </summary>
        public string AdminQQ
        {
            get { return _AdminQQ; }
            set { _AdminQQ = value; }
        }

        private string _City;
        /// <summary>
        /// 城市
        /// </summary>
        public string City
        {
            get { return _City; }
            set { _City = value; }
        }
        
        /// <summary>
        /// Profile strings like this one stay null until a caller fills them and carry no length or
        /// format rule.
        /// </summary>
        private string _CompanyName;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName
        {
            get { return _CompanyName; }
            set { _CompanyName = value; }
        }

        private string _Country;
        /// <summary>
        /// 国家
        /// </summary>
        public string Country
        {
            get { return _Country; }
            set { _Country = value; }
        }

        private string _Department;
        /// <summary>
        /// 部门
        /// </summary>
        public string Department
        {
            get { return _Department; }
            set { _Department = value; }
        }

        private string _Fax;
        /// <summary>
        /// 传真
        /// </summary>
        public string Fax
        {
            get { return _Fax; }
            set { _Fax = value; }
        }

        /// <summary>
        /// Holds the DCGender zero value until set.
        /// </summary>
        private DCGender _Gender;
        /// <summary>
        /// 性别
        /// </summary>
        public DCGender Gender
        {
            get { return _Gender; }
            set { _Gender = value; }
        }

        private string _Name;
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Plain int with no range check.
        /// </summary>
        private int _Status;
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        private string _Title;
        /// <summary>
        /// 职务
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        /// <summary>
        /// Kept as a string, like AdminQQ, so leading zeros or other characters survive as given.
        /// </summary>
        private string _UserQQ;
        /// <summary>
        /// 用户QQ号码
        /// </summary>
        public string UserQQ
        {
            get { return _UserQQ; }
            set { _UserQQ = value; }
        }
    }
}
