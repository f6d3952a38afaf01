using System.ComponentModel;
namespace Communication.DataModels
{
    /// <summary>
    /// 期货图片
    /// </summary>
    public class DCFuturesImages
    {
        /// <summary>
        /// 图片ID
        /// </summary>
        [Description("图片ID")]
        public long Id { get; set; }

        /// <summary>
        /// 期货栏目ID
        /// </summary>
        [Description("期货栏目ID")]
        public string ColumnId { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        [Description("图片")]
        public string Images { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [Description("排序号")]
        public int Priority { get; set; }
    }
}
