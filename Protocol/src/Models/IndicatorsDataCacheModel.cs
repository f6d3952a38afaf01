using System;
using Communication.DataModels;

namespace Protocol.Models
{
    /// <summary>
    /// 指标数据缓存
    /// </summary>
    public class IndicatorsDataCacheModel
    {
        /// <summary>
        /// 缓存时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public string StartDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public string EndDate { get; set; }
        /// <summary>
        /// 指标数据
        /// </summary>
        public DCIndexContent Indicators { get; set; }
    }
}
