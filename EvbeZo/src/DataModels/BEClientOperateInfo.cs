namespace EvbeZo.DataModels
{
    /// <summary>
    /// 客户端指标操作信息
    /// </summary>
    public class BEClientOperateInfo
    {
        /// <summary>
        /// 客户端操作序列号
        /// </summary>
        public string Client_serial_number { get; set; }
        /// <summary>
        /// 按钮操作(统一枚举)
        /// </summary>
        public string Button_click_type { get; set; }
        /// <summary>
        /// 板块ID(可以为空)
        /// </summary>
        public string PlateID { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public long UserId { get; set; }
        /// <summary>
        /// 操作时间
        /// </summary>
        public long Operate_time { get; set; }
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
