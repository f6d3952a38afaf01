namespace Communication.Protocol
{
    /// <summary>
    /// 海关查询的切换类型
    /// </summary>
    public enum SearchCustomsGroup
    {
        CountryCode,
    }
}
