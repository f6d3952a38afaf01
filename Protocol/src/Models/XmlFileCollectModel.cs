/*
 * Extends CollectModel with the details of one column entry: its ID, its parent ID, a name, a data
 * file name and directory, a single nested child model, and a long timestamp. Every property is a
 * plain get/set over a private field. The parent ID lets entries be linked into a hierarchy, while
 * SubModel holds at most one direct child.
 */
namespace Protocol.Models
{
    public class XmlFileCollectModel : CollectModel
    {
        private string xmlID;
        /// <summary>
        /// 栏目ID
        /// </summary>
        public string XmlID { set { xmlID = value; } get { return xmlID; } }

        private string xmlPID;
        /// <summary>
        /// 栏目父ID
        /// </summary>
        public string XmlPID { set { xmlPID = value; } get { return xmlPID; } }

        private string xmlName;
        /// <summary>
        /// 栏目名称
        /// </summary>
        public string XmlName { set { xmlName = value; } get { return xmlName; } }

        private string dataFile;
        /// <summary>
        /// 栏目文件名
        /// </summary>
        public string DataFile { set { dataFile = value; } get { return dataFile; } }

        private string dataPath;
        /// <summary>
        /// 栏目文件目录地址
        /// </summary>
        public string DataPath { set { dataPath = value; } get { return dataPath; } }

        /// <summary>
        /// A single reference, not a list, so nested entries form a chain, with each model holding
        /// at most one child.
        /// </summary>
        private XmlFileCollectModel subModel;
        /// <summary>
        /// 子栏目
        /// </summary>
        public XmlFileCollectModel SubModel { set { subModel = value; } get { return subModel; } }

        /// <summary>
        /// Stored as a long, and its unit is not defined in this class.
        /// </summary>
        private long createDate;
        /// <summary>
        /// 更新时间
        /// </summary>
        public long CreateDate { set { createDate = value; } get { return createDate; } }
    }
}
