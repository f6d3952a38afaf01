using System.ComponentModel;
namespace Communication.DataModels
{
    /// <summary>
    /// 期货评论
    /// </summary>
    public class DCFuturesComment
    {
        /// <summary>
        /// 评论详情（富文本编辑器）ID
        /// </summary>
        [Description("评论详情（富文本编辑器）ID")]
        public long Id { get; set; }

        /// <summary>
        /// 期货栏目ID
        /// </summary>
        [Description("期货栏目ID")]
        public string ColumnId { get; set; }

        /// <summary>
        /// 评论详情（富文本编辑器);栏目名称
        /// </summary>
        [Description("评论详情（富文本编辑器);栏目名称")]
        public string Content { get; set; }

        /// <summary>
        /// 评论类型（1文章、2图片）
        /// </summary>
        [Description("评论类型（1文章、2图片）")]
        public int State { get; set; }
    }
}
