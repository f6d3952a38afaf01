using System.Collections.Generic;
using System.ComponentModel;
namespace Communication.DataModels
{
    /// <summary>
    /// 期货
    /// </summary>
    public class DCFutures
    {
        /// <summary>
        /// 期货名称
        /// </summary>
        [Description("期货名称")]
        public string Name { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [Description("描述")]
        public string Description { get; set; }

        /// <summary>
        /// 期货 评论（富文本内容），文字，图片
        /// </summary>
        [Description("期货 评论（富文本内容），文字，图片")]
        public DCFuturesComment futuresComment { get; set; }

        /// <summary>
        /// 期货 图片 
        /// </summary>
        [Description("期货 图片 ")]
        public List<DCFuturesImages> futuresImagesList { get; set; }

        /// <summary>
        /// 期货 指数 关联数据 （新增第二个栏目）
        /// </summary>
        [Description("期货 指数 关联数据 （新增第二个栏目）")]
        public List<DCIndexInfo> indexInfoList { get; set; }

        /// <summary>
        /// 期货 指数内容 （新增第二个栏目）
        /// </summary>
        [Description("期货 指数内容 （新增第二个栏目）")]
        public List<DCIndexContent> indexContentList { get; set; }

        /// <summary>
        /// 栏目3
        /// </summary>
        [Description("栏目3")]
        public string field1 { get; set; }

        /// <summary>
        /// 栏目4
        /// </summary>
        [Description("栏目4")]
        public string field2 { get; set; }

        /// <summary>
        /// 栏目5
        /// </summary>
        [Description("栏目5")]
        public string field3 { get; set; }

        /// <summary>
        /// 栏目6
        /// </summary>
        [Description("栏目6")]
        public string field4 { get; set; }

        /// <summary>
        /// 栏目7
        /// </summary>
        [Description("栏目7")]
        public string field5 { get; set; }
    }
}
