namespace EvbeZo.DataModels
{
    /// <summary>
    /// 用户登录信息
    /// </summary>
    public class BEUserLoginInfo
    {
        /// <summary>
        /// 登录序列号
        /// </summary>
        public string Login_serial_number { get; set; }
        /// <summary>
        /// 计算机分辨率
        /// </summary>
        public string Computer_resolution { get; set; }
        /// <summary>
        /// 操作系统
        /// </summary>
        public string Operating_system { get; set; }
        /// <summary>
        /// 硬件信息
        /// </summary>
        public string Hardware_info { get; set; }
        /// <summary>
        /// IP地址
        /// </summary>
        public string Ip_address { get; set; }
        /// <summary>
        /// 机器码
        /// </summary>
        public string Machine_code { get; set; }
        /// <summary>
        /// 浏览器版本
        /// </summary>
        public string Version_of_the_browser { get; set; }
        /// <summary>
        /// 登录时间
        /// </summary>
        public long Operate_time { get; set; }
        /// <summary>
        /// 登录状态
        /// </summary>
        public int Login_status { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public long User_Id { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Note1 { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Note2 { get; set; }
    }
}
