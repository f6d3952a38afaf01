using System.ComponentModel;
namespace Communication.DataModels
{
    /// <summary>
    /// 指标分类
    /// </summary>
    public class DCIndexCategory
    {
        /// <summary>
        /// 分类Id
        /// </summary>
        [Description("分类Id")]
        public long Id { get; set; }

        /// <summary>
        /// 父级Id
        /// </summary>
        [Description("父级Id")]
        public long ParentId { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        [Description("分类名称")]
        public string Name { get; set; }

        /// <summary>
        /// 分类英文名称
        /// </summary>
        [Description("分类英文名称")]
        public string EnName { get; set; }

        /// <summary>
        /// 分类证券名称
        /// </summary>
        [Description("分类证券名称")]
        public string ShowName { get; set; }

        /// <summary>
        /// 分类英文证券名称
        /// </summary>
        [Description("分类英文证券名称")]
        public string EnShowName { get; set; }

        /// <summary>
        /// 分类描述
        /// </summary>
        [Description("分类描述")]
        public string Description { get; set; }

        /// <summary>
        /// 英文描述
        /// </summary>
        [Description("英文描述")]
        public string EnDescription { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        [Description("优先级")]
        public int Priority { get; set; }

        /// <summary>
        ///  是否是末级节点（true:末级分类，false:非末级分类）
        /// </summary>
        [Description("是否是末级节点（true:末级分类，false:非末级分类）")]
        public bool IsLastNode { get; set; }
    }
}
