using System;

namespace Communication.DataModels
{
    /// <summary>
    /// 用户权限
    /// </summary>
    public class ProtocolUserRights
    {
        /// <summary>
        /// 权限状态
        /// </summary>
        public enum UserRightsStatus : byte
        {
            /// <summary>
            /// 未开通
            /// </summary>
            Unopened = 0,
            /// <summary>
            /// 已开通
            /// </summary>
            Opened = 1,
        }
        /// <summary>
        /// 权限名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 模块编号
        /// </summary>
        public string ModuleId { get; set; }
        /// <summary>
        /// 目录编号
        /// </summary>
        public UInt64 DCCategoryId { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public UserRightsStatus Status { get; set; }
        /// <summary>
        /// 申请时间
        /// </summary>
        public UInt64 ApplyTime { get; set; }
        /// <summary>
        /// 到期时间
        /// </summary>
        public UInt64 ExpiryTime { get; set; }
        /// <summary>
        /// 开通时间
        /// </summary>
        public UInt64 OpenTime { get; set; }
    }
}
