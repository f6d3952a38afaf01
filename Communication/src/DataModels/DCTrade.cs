namespace Communication.DataModels
{
    /// <summary>
    /// 贸易方式
    /// </summary>
    public class DCTrade
    {
        /// <summary>
        /// 贸易方式编码
        /// </summary>
        public string TradeCode { get; set; }
        /// <summary>
        /// 贸易方式名称
        /// </summary>
        public string TradeName { get; set; }
    }
}
