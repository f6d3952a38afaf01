using System;

namespace Communication.DataModels
{
    /// <summary>
    /// 用户设备限制
    /// </summary>
    public class DCUserLimit
    {
        /// <summary>
        /// 用户编号
        /// </summary>
        public Int64 UserId { get; set; }
        /// <summary>
        /// 设备代码
        /// </summary>
        public string DeviceCode { get; set; }
        /// <summary>
        /// 拉取时间
        /// </summary>
        public string TimeInterval { get; set; }
    }
}
