using System;

namespace Communication.DataModels
{
    /// <summary>
    /// 热门查询接口
    /// </summary>
   public class  DCHotSearch
    {
        /// <summary>
        /// 搜索词
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 搜索词ID
        /// </summary>
        public UInt64 ID { get; set; }
    }
}
