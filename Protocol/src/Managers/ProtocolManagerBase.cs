using System;

namespace Protocol.Managers
{
    /// <summary>
    /// 所有协议管理类的基类
    /// </summary>
    public abstract class ProtocolManagerBase
    {
        /// <summary>
        /// 执行调用Request方法的具体处理过程
        /// </summary>
        /// <param name="parameters">请求时传过来的参数数组</param>
        /// <param name="exec">请求执行完后执行的委托方法</param>
        public abstract void Excute(object[] parameters, Action<object> exec);
    }
}
