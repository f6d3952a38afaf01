namespace Communication.Protocol
{
    /// <summary>
    /// 指标频度
    /// </summary>
    public enum DCIndexType : byte
    {
    }
}
