namespace Communication.Protocol
{
    /// <summary>
    /// 经济数据类型
    /// </summary>
    public enum DCEconomyDataType : byte
    {
    }
}
