/*
 * Describes one category node: a numeric id, names and display names in two language variants, two
 * descriptions, a display priority and a flag for whether the node is a leaf. Each property maps
 * to a differently named private field and passes values straight through. A new instance
 * therefore has Id 0, Priority 0, IsLastNode false and null strings.
 */
namespace Communication.DataModels
{
    public class DCCategoryInfo
    {
        private long id;
        /// <summary>
        /// 分类ID
        /// </summary>
        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        private string scategoryName;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string Name
        {
            get { return scategoryName; }
            set { scategoryName = value; }
        }

        private string scategoryEnName;
        /// <summary>
        /// 分类英文名称
        /// </summary>
        public string EnName
        {
            get { return scategoryEnName; }
            set { scategoryEnName = value; }
        }

        private string sshowName;
        /// <summary>
        /// 显示名称
        /// </summary>
        public string ShowName
        {
            get { return sshowName; }
            set { sshowName = value; }
        }

        private string sshowEnName;
        /// <summary>
        /// 显示英文名称
        /// </summary>
        public string EnShowName
        {
            get { return sshowEnName; }
            set { sshowEnName = value; }
        }

        private string sshowDescription;
        /// <summary>
        /// 简介
        /// </summary>
        public string Description
        {
            get { return sshowDescription; }
            set { sshowDescription = value; }
        }

        private string sshowEnDescription;
        /// <summary>
        /// 英文简介
        /// </summary>
        public string EnDescription
        {
            get { return sshowEnDescription; }
            set { sshowEnDescription = value; }
        }

        /// <summary>
        /// Priority is a plain int; nothing here sorts by it or limits its range, so negative
        /// values and ties are kept exactly as given.
        /// </summary>
        private int ipriority;
        /// <summary>
        /// 展示优先级
        /// </summary>
        public int Priority
        {
            get { return ipriority; }
            set { ipriority = value; }
        }

        /// <summary>
        /// IsLastNode is only a stored flag; the class holds no child list, so the flag cannot be
        /// checked against actual children here.
        /// </summary>
        private bool iislastnode;
        /// <summary>
        /// 是否叶子节点
        /// </summary>
        public bool IsLastNode
        {
            get { return iislastnode; }
            set { iislastnode = value; }
        }

    }
}
