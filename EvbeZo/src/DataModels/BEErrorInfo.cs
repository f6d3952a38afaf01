namespace EvbeZo.DataModels
{
    /// <summary>
    /// 客户端错误信息
    /// </summary>
    public class BEErrorInfo
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public long User_id { get; set; }
        /// <summary>
        /// 错误时间
        /// </summary>
        public long Error_time { get; set; }
        /// <summary>
        /// 错误描述
        /// </summary>
        public string Error_detail { get; set; }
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
