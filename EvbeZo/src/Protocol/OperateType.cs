namespace EvbeZo.Protocol
{
    /// <summary>
    /// 根据操作顺序为更新指标信息实体类
    /// </summary>
    public class OperateType
    {
        /// <summary>
        /// 更新用户登录信息
        /// </summary>
        public const string UserLoginInfo = "01";

        /// <summary>
        /// 更新指标客户端打点日志记录类
        /// </summary>
        public const string ClientOperateInfo = "02";

        /// <summary>
        /// 更新指标搜索信息类
        /// </summary>
        public const string UserSearchInfo = "03";

        /// <summary>
        /// 更新指标用户信息类
        /// </summary>
        public const string IndexOperateInfo = "04";

        /// <summary>
        /// 更新单个指标操作详情信息类
        /// </summary>
        public const string IndexOperateDetails = "05";

        /// <summary>
        /// Code for updating error information. These codes are strings, so keep the two-digit
        /// zero-padded form: "6" would not equal "06".
        /// </summary>
        public const string ErrorInfo = "06";

        /// <summary>
        /// 更新页面信息
        /// </summary>
        public const string WebPlateInfo = "07";
    }
}
