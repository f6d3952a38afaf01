namespace Launcher.Model
{
    /// <summary>
    /// 用户保存的用户信息，代理
    /// </summary>
    public class UserCacheModel
    {
        /// <summary>
        /// Defaults to true, so a cache without this element loads as HTTP.
        /// </summary>
        private bool _isHttp = true;

        public bool IsHttp
        {
            get { return _isHttp; }
            set { _isHttp = value; }
        }
        /// <summary>
        /// Stays null when the cache holds no NetSetting element.
        /// </summary>
        public NetSetting NetSetting { get; set; }

    }
    /// <summary>
    /// Every field is a string, ProxyPort included, so the port has to be parsed wherever it is
    /// used.
    /// </summary>
    public class NetSetting
    {

        /// <summary>
        /// 连接方式
        /// </summary>
        public string NetConnectType { get; set; }

        /// <summary>
        /// 代理服务器地址
        /// </summary>
        public string ProxyAddress { get; set; }


        /// <summary>
        /// 端口
        /// </summary>
        public string ProxyPort { get; set; }

        /// <summary>
        /// 代理服务器登录账户
        /// </summary>
        public string ProxyUserName { get; set; }

        /// <summary>
        /// 代理服务器登录密码
        /// </summary>
        public string ProxyPassword { get; set; }

        /// <summary>
        /// 域
        /// </summary>
        public string ProxyDomain { get; set; }
    }
}
