/*
 * Holds one node of a category tree: the node's own category, its data indexes, and child nodes of
 * the same type.
 */
using System.Collections.Generic;

namespace Communication.DataModels
{
    /// <summary>
    /// Child nodes nest through DCCategoryAndIndexs, so a tree of any depth fits in one object.
    /// </summary>
    public class DCCategoryAndIndex
    {
        //当前类目属性
        public DCIndexCategory DCCurrentCategory { get; set; }
        //指标属性列表
        public List<DCDataIndex> DCDataItems { get; set; }
        //子类目ID和名称
        public List<DCCategoryAndIndex> DCCategoryAndIndexs { get; set; }
        //子类目ID
        public long DirectorysId { get; set; }
        //子类目名称
        public string DirectorysName { get; set; }
    }
}
