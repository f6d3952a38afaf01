namespace Communication.DataModels
{
    /// <summary>
    /// 宏观专题
    /// </summary>
    public class DCSpecial
    {
        /// <summary>
        /// 专题编号
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 专题名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 专题内容
        /// </summary>
        public string Content { get; set; }
    }
}
