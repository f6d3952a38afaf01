/*
 * Carries the filters for one customs data query: a search group, a start and end date, and codes
 * for category, country, port, province, trade and brand.
 */
using Communication.Protocol;

namespace Communication.DataModels
{
    /// <summary>
    /// Holds no logic or checks, and dates and codes stay plain strings, so parsing them and
    /// reading Mark and the two flags is left to the code that uses this object.
    /// </summary>
    public class DCCustomsParameter
    {
        //切换类型
        public SearchCustomsGroup SearcheGroup { get; set; }
        //查询标记=1查询品牌
        public string Mark { get; set; }
        //是否特定国家
        public bool IsOnly { get; set; }
        //开始时间
        public string StarDate { get; set; }
        //结束时间
        public string EndDate { get; set; }
        //是否类
        public bool IsClass { get; set; }
        //品类id
        public string BreedCode { get; set; }
        //品类名称
        public string BreedName { get; set; }
        //国家
        public string CountryCode { get; set; }
        //口岸
        public string CustomsCode { get; set; }
        //省份
        public string ProvinceCode { get; set; }
        //贸易
        public string TradeCode { get; set; }
        //品牌
        public string Scode { get; set; }
    }
}
