/*
 * Converts a Unix timestamp in seconds, counted from the epoch in UTC, to the machine's local
 * time.
 */
using System;

namespace Pellato.Helper
{
    /// <summary>
    /// 日期帮助类
    /// </summary>
    public static class DateHelper
    {
        /// <summary>
        /// UTC 时间戳（秒）转本地时间
        /// </summary>
        public static DateTime FormatLongToDate(long timeStamp)
        {
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timeStamp).ToLocalTime();
        }
    }
}
