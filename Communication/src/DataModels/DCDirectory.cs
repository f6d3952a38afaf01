/*
 * Describes one node of a directory tree: ParentId links each node to its parent, with -1 marking
 * a root, and each node has a name, priority, published flag and its own category list.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace Communication.DataModels
{
    public class DCDirectory
    {
        [Description("目录ID")]
        public long Id { get; set; }

        /// <summary>
        /// 父级目录ID;根目录则-1
        /// </summary>
        [Description("父级目录ID;根目录则-1")]
        public long ParentId { get; set; }

        /// <summary>
        /// 目录名
        /// </summary>
        [Description("目录名")]
        public string Name { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        [Description("优先级")]
        public int Priority { get; set; }

        /// <summary>
        /// 发布状态（0不发布，1已发布）
        /// </summary>
        [Description("发布状态（0不发布，1已发布）")]
        public bool Published { get; set; }

        /// <summary>
        /// Categories attached to this directory; null until a caller assigns it.
        /// </summary>
        public List<DCCategoryInfo> CategoryInfoList { get; set; }
    }
}
