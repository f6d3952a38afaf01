using System;
using System.Collections.Generic;
using Communication.DataModels;

namespace Protocol.Models
{
    /// <summary>
    /// 指标提取次数
    /// </summary>
    public class IndicatorsExtractCountModel
    {
        /// <summary>
        /// 提取日期
        /// </summary>
        public DateTime ExtractDate { get; set; }
        /// <summary>
        /// 剩余次数
        /// </summary>
        public int Count { get; set; }
        /// <summary>
        /// 设备限制
        /// </summary>
        public List<DCUserLimit> UserLimitList { get; set; }
        /// <summary>
        /// 服务器时间
        /// </summary>
        public DateTime DateTimeLong { get; set; }
    }
}
