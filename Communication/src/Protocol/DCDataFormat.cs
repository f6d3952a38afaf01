namespace Communication.Protocol
{
    /// <summary>
    /// 数据帧格式：Include 表示数据全部包含在一帧内
    /// </summary>
    public enum DCDataFormat : ushort
    {
        Include = 1,
    }
}
