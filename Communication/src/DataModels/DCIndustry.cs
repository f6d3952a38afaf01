/*
 * Holds an industry with its string ID, name and sort priority, plus the companies grouped under
 * it, each of which has only a numeric ID and a name.
 */
using System.Collections.Generic;
namespace Communication.DataModels
{
    public class DCIndustry
    {
        /// <summary>
        /// 行业ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 行业名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        public List<Company> CompanyList { get; set; }
    }
    public class Company
    {
        public long Id { get; set; }
        public string Name { get; set; }
    }
}
