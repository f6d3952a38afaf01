/*
 * Results of checking a received frame: valid, malformed, or checksum mismatch.
 */
namespace Communication.Protocol
{
    /// <summary>
    /// 数据帧校验结果
    /// </summary>
    public enum DCFrameVerifyResult
    {
        OK,
        InvalidFrame,
        ChecksumMismatch,
    }
}
