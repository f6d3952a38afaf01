namespace Communication.DataModels
{
    /// <summary>
    /// 电厂
    /// </summary>
    public class DCPowerPlant
    {
        /// <summary>
        /// 电厂ID
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 电厂名称
        /// </summary>
        public string Name { get; set; }
    }
}
