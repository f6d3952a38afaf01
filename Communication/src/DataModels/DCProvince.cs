namespace Communication.DataModels
{
    /// <summary>
    /// 省份
    /// </summary>
    public class DCProvince
    {
        /// <summary>
        /// 省份编码
        /// </summary>
        public string ProvinceCode { get; set; }
        /// <summary>
        /// 省份名称
        /// </summary>
        public string ProvinceName { get; set; }
    }
}
