/*
 * Holds a file's bytes with a last-access time kept as a long, whose unit and epoch are left to
 * callers.
 */
namespace Protocol.Models
{
    public class TempSyncModel
    {
        private byte[] _FileContent;
        /// <summary>
        /// 文件内容
        /// </summary>
        public byte[] FileContent
        {
            get { return _FileContent; }
            set { _FileContent = value; }
        }

        private long _LastAccess;
        /// <summary>
        /// 上次访问时间
        /// </summary>
        public long LastAccess
        {
            get { return _LastAccess; }
            set { _LastAccess = value; }
        }
    }
}
