namespace Communication.DataModels
{
    /// <summary>
    /// 港口
    /// </summary>
   public class  DCPort
    {
        /// <summary>
        /// 港口ID
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 港口名称
        /// </summary>
        public string Port { get; set; }
    }
}
