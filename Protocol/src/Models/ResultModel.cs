namespace Protocol.Models
{
    /// <summary>
    /// 请求结果
    /// </summary>
    public class ResultModel
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSucceed { get; set; }
        /// <summary>
        /// 提示信息
        /// </summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// 带内容的请求结果
    /// </summary>
    public class ResultModel<T> : ResultModel
    {
        /// <summary>
        /// 内容
        /// </summary>
        public T Content { get; set; }
    }
}
