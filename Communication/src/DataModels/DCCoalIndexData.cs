/*
 * Forms a tree of index categories. Each node carries a string id, name, description, priority and
 * special remark, plus three lists: DCIndexInfo entries, DCIndexContent entries, and child nodes
 * of its own type. All three lists stay null until assigned, so code walking the tree must check
 * for null at every level.
 */
using System.Collections.Generic;

namespace Communication.DataModels
{
    public class DCCoalIndexData
    {
        private string id;
        /// <summary>
        /// 指标分类ID
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string name;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string description;
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private int priority;
        /// <summary>
        /// 优先级
        /// </summary>
        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        private string specialComment;
        /// <summary>
        /// 特殊备注
        /// </summary>
        public string SpecialComment
        {
            get { return specialComment; }
            set { specialComment = value; }
        }

        private List<DCIndexInfo> indexInfoList;
        /// <summary>
        /// 指标列表
        /// </summary>
        public List<DCIndexInfo> IndexInfoList
        {
            get { return indexInfoList; }
            set { indexInfoList = value; }
        }

        /// <summary>
        /// IndexContentList sits beside IndexInfoList with no link enforced between them; keeping
        /// their counts or order aligned is up to whoever fills them.
        /// </summary>
        private List<DCIndexContent> indexContentList;
        /// <summary>
        /// 指标数据列表
        /// </summary>
        public List<DCIndexContent> IndexContentList
        {
            get { return indexContentList; }
            set { indexContentList = value; }
        }

        /// <summary>
        /// Nesting has no depth limit or cycle guard here, so a node added as its own descendant
        /// would make a recursive walk never end.
        /// </summary>
        private List<DCCoalIndexData> subCoalIndexData;
        /// <summary>
        /// 子分类列表
        /// </summary>
        public List<DCCoalIndexData> SubCoalIndexData
        {
            get { return subCoalIndexData; }
            set { subCoalIndexData = value; }
        }
    }
}
