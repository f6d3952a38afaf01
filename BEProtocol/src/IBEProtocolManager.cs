using System;

namespace BEProtocol
{
    /// <summary>
    /// The exec callback is optional, and none of the shown managers invoke it.
    /// </summary>
    public interface IBEProtocolManager
    {
        /// <summary>
        /// 执行方法
        /// </summary>
        /// <param name="parameters">参数</param>
        /// <param name="exec">成功后外部执行动作</param>
        void Excute(object[] parameters, Action<object> exec = null);
    }
}
