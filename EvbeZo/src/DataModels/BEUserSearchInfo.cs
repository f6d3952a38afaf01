namespace EvbeZo.DataModels
{
    /// <summary>
    /// 用户查询信息
    /// </summary>
    public class BEUserSearchInfo
    {
        /// <summary>
        /// 查询序列号
        /// </summary>
        public string Search_serial_number { get; set; }
        /// <summary>
        /// 查询操作
        /// </summary>
        public string Search_Opera { get; set; }
        /// <summary>
        /// 搜索关键词
        /// </summary>
        public string Search_keyword { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public long User_id { get; set; }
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
