namespace EvbeZo.DataModels
{
    /// <summary>
    /// 第三方指标操作信息
    /// </summary>
    public class BEIndexOperateInfo
    {
        /// <summary>
        /// 指标操作序列号(与 BEIndexOperateDetail对应)
        /// </summary>
        public string Index_serial_number { get; set; }
        /// <summary>
        /// 指标操作类型
        /// </summary>
        public string Index_operate_type { get; set; }
        /// <summary>
        /// 客户端标识
        /// </summary>
        public string Client_tag { get; set; }
        /// <summary>
        /// 操作开始时间
        /// </summary>
        public long Operate_begintime { get; set; }
        /// <summary>
        /// 操作结束时间
        /// </summary>
        public long Operate_endtime { get; set; }
        /// <summary>
        /// 导出顺序
        /// </summary>
        public string Export_order { get; set; }
        /// <summary>
        /// 导出格式
        /// </summary>
        public string Export_format { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public long User_id { get; set; }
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
