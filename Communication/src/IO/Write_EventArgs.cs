/*
 * Event data for a finished send: it stores the exception passed to its internal constructor and
 * exposes it read-only, so only this assembly creates instances.
 */
using System;

namespace Communication.IO
{
    /// <summary>
    /// 发送操作完成后触发事件的消息
    /// </summary>
    public class Write_EventArgs
    {
        private Exception m_pException = null;

        internal Write_EventArgs(Exception exception)
        {
            m_pException = exception;
        }
        /// <summary>
        /// 发送数据过程中出现的异常
        /// </summary>
        public Exception Exception
        {
            get { return m_pException; }
        }
    }
}
