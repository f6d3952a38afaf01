/*
 * Two plain holders for one page of a paged index-definition query: the page number, total pages,
 * page size, total record count and the items on that page. The classes match field for field and
 * differ only in the item type, DCIndexInfo against DCNewIndexInfo.
 */
using Communication.DataModels;
using System.Collections.Generic;

namespace Protocol.Models
{
    /// <summary>
    /// S0067: 分页查询指标定义信息结果模型
    /// </summary>
    public class SearchProtocolModel
    {
        /// <summary>
        /// No range check is made, and nothing here fixes whether pages count from 0 or 1.
        /// </summary>
        private int _CurrentPage;
        /// <summary>
        /// 当前显示页码
        /// </summary>
        public int CurrentPage
        {
            get { return _CurrentPage; }
            set { _CurrentPage = value; }
        }

        private int _TotalPage;
        /// <summary>
        /// 总页数
        /// </summary>
        public int TotalPage
        {
            get { return _TotalPage; }
            set { _TotalPage = value; }
        }

        private int _PageSize;
        /// <summary>
        /// 每页显示数
        /// </summary>
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        /// <summary>
        /// Stored apart from TotalPage and PageSize; the model never works out one from the others.
        /// </summary>
        private int _TotalCount;
        /// <summary>
        /// 总记录数
        /// </summary>
        public int TotalCount
        {
            get { return _TotalCount; }
            set { _TotalCount = value; }
        }

        /// <summary>
        /// Null until a caller assigns it, so readers must guard before iterating.
        /// </summary>
        private List<DCIndexInfo> _DataItems;
        /// <summary>
        /// 分页查询指标定义信息集合
        /// </summary>
        public List<DCIndexInfo> DataItems
        {
            get { return _DataItems; }
            set { _DataItems = value; }
        }
    }


    /// <summary>
    /// S0067(new): 分页查询指标定义信息结果模型
    /// </summary>
    public class SearchNewProtocolModel
    {
        /// <summary>
        /// Same layout as SearchProtocolModel, so code that fills one can fill the other by
        /// swapping the item type.
        /// </summary>
        private int _CurrentPage;
        /// <summary>
        /// 当前显示页码
        /// </summary>
        public int CurrentPage
        {
            get { return _CurrentPage; }
            set { _CurrentPage = value; }
        }

        private int _TotalPage;
        /// <summary>
        /// 总页数
        /// </summary>
        public int TotalPage
        {
            get { return _TotalPage; }
            set { _TotalPage = value; }
        }

        private int _PageSize;
        /// <summary>
        /// 每页显示数
        /// </summary>
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        /// <summary>
        /// As in the class above, the counts are not checked against each other or against the
        /// length of DataItems.
        /// </summary>
        private int _TotalCount;
        /// <summary>
        /// 总记录数
        /// </summary>
        public int TotalCount
        {
            get { return _TotalCount; }
            set { _TotalCount = value; }
        }

        /// <summary>
        /// Starts null, the same as in SearchProtocolModel.
        /// </summary>
        private List<DCNewIndexInfo> _DataItems;
        /// <summary>
        /// 分页查询指标定义信息集合
        /// </summary>
        public List<DCNewIndexInfo> DataItems
        {
            get { return _DataItems; }
            set { _DataItems = value; }
        }
    }
}
