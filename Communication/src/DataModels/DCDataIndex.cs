using System.ComponentModel;

namespace Communication.DataModels
{
    /// <summary>
    /// 数据指标
    /// </summary>
    public class DCDataIndex
    {
        /// <summary>
        /// 指标编码
        /// </summary>
        [Description("指标编码")]
        public string IndexCode { get; set; }

        /// <summary>
        /// 指标名称
        /// </summary>
        [Description("指标名称")]
        public string Name { get; set; }

        /// <summary>
        /// 指标英文名称
        /// </summary>
        [Description("指标英文名称")]
        public string EnName { get; set; }

        /// <summary>
        /// 指标证券名称
        /// </summary>
        [Description("指标证券名称")]
        public string ShowName { get; set; }

        /// <summary>
        /// 指标证券英文名称
        /// </summary>
        [Description("指标证券英文名称")]
        public string EnShowName { get; set; }

        /// <summary>
        /// 指标描述
        /// </summary>
        [Description("指标描述")]
        public string Description { get; set; }

        /// <summary>
        /// 英文描述
        /// </summary>
        [Description("英文描述")]
        public string EnDescription { get; set; }

        /// <summary>
        /// 指标搜索关键词
        /// </summary>
        [Description("指标搜索关键词")]
        public string Keywords { get; set; }

        /// <summary>
        ///  指标英文搜索关键词
        /// </summary>
        [Description("指标英文搜索关键词")]
        public string EnKeywords { get; set; }

        /// <summary>
        /// 数据类型（-1金融 1现货2调研3预测）
        /// </summary>
        [Description("数据类型（-1金融 1现货2调研3预测）")]
        public int DataType { get; set; }

        /// <summary>
        /// 更新状态 code码（101-111 、106-108、109-112、121-132、211-212）
        /// </summary>
        [Description("更新状态 code码（101-111 、106-108、109-112、121-132、211-212）")]
        public int UpdateStatus { get; set; }

        /// <summary>
        /// 数据现状描述
        /// </summary>
        [Description("数据现状描述")]
        public string UpdateDesc { get; set; }

        /// <summary>
        /// 数据现状英文描述
        /// </summary>
        [Description("数据现状英文描述")]
        public string EnUpdateDesc { get; set; }

        /// <summary>
        /// 数据开始日期
        /// </summary>
        [Description("数据开始日期")]
        public string DataStartDate { get; set; }

        /// <summary>
        /// 数据结束日期
        /// </summary>
        [Description("数据结束日期")]
        public string DataEndDate { get; set; }

        /// <summary>
        /// 数据源名称
        /// </summary>
        [Description("数据源名称")]
        public string SourceName { get; set; }

        /// <summary>
        /// 数据源英文名称
        /// </summary>
        [Description("数据源英文名称")]
        public string EnSourceName { get; set; }

        /// <summary>
        /// 指标数据单位
        /// </summary>
        [Description("指标数据单位")]
        public string Unit { get; set; }

        /// <summary>
        /// 指标数据英文单位
        /// </summary>
        [Description("指标数据英文单位")]
        public string EnUnit { get; set; }

        /// <summary>
        /// 调研周期 （1-周 2-旬 3-月）
        /// </summary>
        [Description("调研周期 （1-周 2-旬 3-月）")]
        public int ReleaseCycle { get; set; }

        /// <summary>
        /// 数据最新值
        /// </summary>
        [Description("数据最新值")]
        public string LastValue { get; set; }

        /// <summary>
        ///  数据是否有相关资讯（true相关，false不相关）
        /// </summary>
        [Description("数据是否有相关资讯（true相关，false不相关）")]
        public bool RelatedInfo { get; set; }

        /// <summary>
        ///  数据是否有相关研报（true相关，false不相关）
        /// </summary>
        [Description("数据是否有相关研报（true相关，false不相关）")]
        public bool RelatedReport { get; set; }
    }
}
