namespace Communication.DataModels
{
    /// <summary>
    /// 海关字典版本
    /// </summary>
    public class DCScManager
    {
        /// <summary>
        /// 品类字典版本
        /// </summary>
        public long LastAccess { get; set; }
        /// <summary>
        /// 类别字典版本
        /// </summary>
        public string Field_1 { get; set; }
        /// <summary>
        /// 编码年份
        /// </summary>
        public string ScodeYear { get; set; }
    }
}
