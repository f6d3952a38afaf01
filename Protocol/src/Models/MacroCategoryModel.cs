namespace Protocol.Models
{
    /// <summary>
    /// 宏观专题分类
    /// </summary>
    public class MacroCategoryModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 父编号
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// 报告编号
        /// </summary>
        public string ReportId { get; set; }
        /// <summary>
        /// 资讯编号
        /// </summary>
        public string NewsId { get; set; }
        /// <summary>
        /// 图标
        /// </summary>
        public string Image { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 路径
        /// </summary>
        public string Path { get; set; }
    }
}
