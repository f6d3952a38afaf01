/*
 * Decides whether cached data is stale from its timestamp and the current time of day. The allowed
 * age is 10 minutes after 7:59:59 up to 9:59:59, 30 minutes after that up to 17:59:59, and 60
 * minutes at all other times.
 */
using System;

namespace Protocol.Common
{
    /// <summary>
    /// 描述: 判断缓存时间
    /// </summary>
    public class CachesTimeOutHelper
    {
        /// <summary>
        /// 判断该时间是否超时
        /// </summary>
        /// <param name="date"></param>
        /// <returns>true超时，false不超时</returns>
        public static bool IsTimeOut(DateTime date)
        {

            DateTime datetime1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 7, 59, 59);
            DateTime datetime2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 59, 59);
            DateTime datetime3 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 17, 59, 59);
            // The absolute difference is used, so a future date ages the same way as a past one.
            // For example, at 10:30 a date of 10:05 is 25 minutes off and still fresh, while 9:55
            // is 35 minutes off and times out.
            TimeSpan ts = date - DateTime.Now;//最新一条数据时间和当前时间的时间差
            if (DateTime.Now > datetime1 && DateTime.Now <= datetime2)//7:59---9:59 缓存10分钟
            {
                //缓存时间超时
                if (Math.Abs(ts.TotalMinutes) > 10)
                {
                    return true;
                }
            }
            else if (DateTime.Now > datetime2 && DateTime.Now <= datetime3)//9:59---17:59 缓存半小时
            {
                //缓存时间超时
                if (Math.Abs(ts.TotalMinutes) > 30)
                {
                    return true;
                }
            }
            else
            {
                //缓存时间超时
                if (Math.Abs(ts.TotalMinutes) > 60)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
