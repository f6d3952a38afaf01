using System.ComponentModel;
namespace Communication.DataModels
{
    /// <summary>
    /// 期货栏目
    /// </summary>
    public class DCFuturesColumns
    {
        /// <summary>
        /// 栏目ID
        /// </summary>
        [Description("栏目ID")]
        public string Id { get; set; }

        /// <summary>
        /// 栏目名称
        /// </summary>
        [Description("栏目名称")]
        public string Name { get; set; }

        /// <summary>
        /// 栏目描述
        /// </summary>
        [Description("栏目描述")]
        public string Description { get; set; }
    }
}
