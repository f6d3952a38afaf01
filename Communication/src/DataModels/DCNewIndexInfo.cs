/*
 * Carries the same index description as DCIndexInfo, member for member and with the same field
 * names, plus a Plate string. It does not inherit from DCIndexInfo, and no conversion between the
 * two exists here. An instance of one therefore cannot be passed where the other is expected, and
 * values must be copied property by property. Each property passes straight to its private field
 * with no checks, so strings start null, ints 0 and flags false. Several properties use
 * differently named fields, for example ReleaseCycle is backed by ifrequency.
 */
namespace Communication.DataModels
{
    /// <summary>
    /// 指标基本信息类
    /// </summary>
    public class DCNewIndexInfo
    {
        /// <summary>
        /// IndexCode is the only identifying member; there is no numeric id here, unlike in
        /// DCCategoryInfo or DCCoal.
        /// </summary>
        private string indexCode;
        /// <summary>
        /// 指标代码
        /// </summary>
        public string IndexCode
        {
            get { return indexCode; }
            set { indexCode = value; }
        }

        private string sname;
        /// <summary>
        /// 指标名称
        /// </summary>
        public string Name
        {
            get { return sname; }
            set { sname = value; }
        }

        private string senName;
        /// <summary>
        /// 指标英文名称
        /// </summary>
        public string EnName
        {
            get { return senName; }
            set { senName = value; }
        }

        private string sshowName;
        /// <summary>
        /// 显示指标名称
        /// </summary>
        public string ShowName
        {
            get { return sshowName; }
            set { sshowName = value; }
        }

        private string sshowEnName;
        /// <summary>
        /// 显示指标英文名称
        /// </summary>
        public string EnShowName
        {
            get { return sshowEnName; }
            set { sshowEnName = value; }
        }

        private string sdescription;
        /// <summary>
        /// 指标说明
        /// </summary>
        public string Description
        {
            get { return sdescription; }
            set { sdescription = value; }
        }

        private string senDescription;
        /// <summary>
        /// 指标英文说明
        /// </summary>
        public string EnDescription
        {
            get { return senDescription; }
            set { senDescription = value; }
        }

        private string skeywords;
        /// <summary>
        /// 指标关键词
        /// </summary>
        public string Keywords
        {
            get { return skeywords; }
            set { skeywords = value; }
        }

        private string senKeywords;
        /// <summary>
        /// 指标英文关键词
        /// </summary>
        public string EnKeywords
        {
            get { return senKeywords; }
            set { senKeywords = value; }
        }

        /// <summary>
        /// DataType and UpdateStatus are unchecked ints; no enum limits them here, so any value,
        /// including a negative one, is stored.
        /// </summary>
        private int itype;
        /// <summary>
        /// 数据类型
        /// </summary>
        public int DataType
        {
            get { return itype; }
            set { itype = value; }
        }

        /// <summary>
        /// Backed by iindexstatus, not by a field named after UpdateStatus.
        /// </summary>
        private int iindexstatus;
        /// <summary>
        /// 指数状态
        /// </summary>
        public int UpdateStatus
        {
            get { return iindexstatus; }
            set { iindexstatus = value; }
        }

        /// <summary>
        /// Held in sindexDescription, apart from sdescription under Description, so the update
        /// notes and the general description are separate texts.
        /// </summary>
        private string sindexDescription;
        /// <summary>
        /// 更新说明
        /// </summary>
        public string UpdateDesc
        {
            get { return sindexDescription; }
            set { sindexDescription = value; }
        }

        private string senIndexDescription;
        /// <summary>
        /// 更新英文说明
        /// </summary>
        public string EnUpdateDesc
        {
            get { return senIndexDescription; }
            set { senIndexDescription = value; }
        }

        /// <summary>
        /// Start and end dates are strings with no parsing, so an end date before the start date,
        /// or an unusual format, is stored unchanged.
        /// </summary>
        private string sdataStartDate;
        /// <summary>
        /// 开始日期
        /// </summary>
        public string DataStartDate
        {
            get { return sdataStartDate; }
            set { sdataStartDate = value; }
        }

        private string sdataEndDate;
        /// <summary>
        /// 结束日期
        /// </summary>
        public string DataEndDate
        {
            get { return sdataEndDate; }
            set { sdataEndDate = value; }
        }

        private string ssource;
        /// <summary>
        /// 数据来源
        /// </summary>
        public string SourceName
        {
            get { return ssource; }
            set { ssource = value; }
        }

        private string senSource;
        /// <summary>
        /// 数据英文来源
        /// </summary>
        public string EnSourceName
        {
            get { return senSource; }
            set { senSource = value; }
        }

        /// <summary>
        /// Unit and EnUnit are independent strings; setting one never fills the other.
        /// </summary>
        private string sunit;
        /// <summary>
        /// 数据单位
        /// </summary>
        public string Unit
        {
            get { return sunit; }
            set { sunit = value; }
        }

        private string senUnit;
        /// <summary>
        /// 数据英文单位
        /// </summary>
        public string EnUnit
        {
            get { return senUnit; }
            set { senUnit = value; }
        }

        private int ifrequency;
        /// <summary>
        /// 发布频率
        /// </summary>
        public int ReleaseCycle
        {
            get { return ifrequency; }
            set { ifrequency = value; }
        }

        /// <summary>
        /// LastValue is text rather than a number, so formatting or parsing it is left to callers.
        /// </summary>
        private string slastValue;

        public string LastValue
        {
            get { return slastValue; }
            set { slastValue = value; }
        }

        private bool irelatedInfo;
        /// <summary>
        /// 相关资讯
        /// </summary>
        public bool RelatedInfo
        {
            get { return irelatedInfo; }
            set { irelatedInfo = value; }
        }

        /// <summary>
        /// RelatedInfo and RelatedReport hold flags only; the related material itself is not stored
        /// here.
        /// </summary>
        private bool irelatedReport;
        /// <summary>
        /// 相关研报
        /// </summary>
        public bool RelatedReport
        {
            get { return irelatedReport; }
            set { irelatedReport = value; }
        }

        /// <summary>
        /// Plate is the one member DCIndexInfo lacks, so copying a DCNewIndexInfo into a
        /// DCIndexInfo leaves nowhere to put it.
        /// </summary>
        private string sPlate;
        /// <summary>
        /// 板块
        /// </summary>
        public string Plate
        {
            get { return sPlate; }
            set { sPlate = value; }
        }
    }
}
