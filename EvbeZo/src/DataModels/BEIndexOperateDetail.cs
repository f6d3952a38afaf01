namespace EvbeZo.DataModels
{
    /// <summary>
    /// 第三方指标操作详情
    /// </summary>
    public class BEIndexOperateDetail
    {
        /// <summary>
        /// 指标操作序列号(与 BEIndexOperateInfo对应)
        /// </summary>
        public string Index_serial_number { get; set; }
        /// <summary>
        /// 指标操作类型
        /// </summary>
        public string Index_operate_type { get; set; }
        /// <summary>
        /// 指标代码
        /// </summary>
        public string Index_code { get; set; }
        /// <summary>
        /// 指标来源
        /// </summary>
        public string Index_source { get; set; }
        /// <summary>
        /// 指标分类
        /// </summary>
        public string Category_id { get; set; }
        /// <summary>
        /// 是否衍生指标
        /// </summary>
        public int Is_derivative { get; set; }
        /// <summary>
        /// 运算公式
        /// </summary>
        public string Operational_formula { get; set; }
        /// <summary>
        /// 相关指标
        /// </summary>
        public string Relation_Index { get; set; }
        /// <summary>
        /// 获取时间
        /// </summary>
        public long Start_time { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public long End_time { get; set; }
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
