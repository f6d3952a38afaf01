namespace Protocol.Models
{
    /// <summary>
    /// 网络设置
    /// </summary>
    public class NetSetting
    {
        /// <summary>
        /// 连接方式
        /// </summary>
        public NetConnectType NetConnectType { get; set; }
        /// <summary>
        /// 代理地址
        /// </summary>
        public string ProxyAddress { get; set; }
        /// <summary>
        /// 代理端口
        /// </summary>
        public string ProxyPort { get; set; }
        /// <summary>
        /// 代理用户名
        /// </summary>
        public string ProxyUserName { get; set; }
        /// <summary>
        /// 代理密码
        /// </summary>
        public string ProxyPassword { get; set; }
    }
}
