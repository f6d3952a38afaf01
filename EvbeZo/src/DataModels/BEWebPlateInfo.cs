/*
 * Holds one web page's position, identity and last-operation record as plain mutable data, where
 * each property only reads or writes its own private field with no validation or logic between
 * them.
 */
namespace EvbeZo.DataModels
{
    /// <summary>
    /// Nothing is computed or checked here, so a new instance keeps its string fields null and its
    /// numeric fields zero until each property is set.
    /// </summary>
    public class BEWebPlateInfo
    {
        /// <summary>
        /// 网页的顺序号
        /// </summary>
        private string webSerialNumber;
        /// <summary>
        /// 网页的专栏号
        /// </summary>
        private string plate;
        /// <summary>
        /// 网页的模块号
        /// </summary>
        private string module;
        /// <summary>
        /// 网页名称 
        /// </summary>
        private string webTitle;
        /// <summary>
        /// 网页的唯一ID 
        /// </summary>
        private string webId;
        /// <summary>
        /// 操作类型 
        /// </summary>
        private int operateType;
        /// <summary>
        /// 操作用户ID 
        /// </summary>
        private long userId;
        /// <summary>
        /// 操作时间 
        /// </summary>
        private long operateTime;

        /// <summary>
        /// Property names are spelled differently from their backing fields, so any lookup or
        /// mapping by member name must use these property names.
        /// </summary>
        public string Web_serial_number
        {
            get { return this.webSerialNumber; }
            set { this.webSerialNumber = value; }
        }
        public string Plate
        {
            get { return this.plate; }
            set { this.plate = value; }
        }
        public string Module
        {
            get { return this.module; }
            set { this.module = value; }
        }
        public string Web_title
        {
            get { return this.webTitle; }
            set { this.webTitle = value; }
        }
        public string Web_id
        {
            get { return this.webId; }
            set { this.webId = value; }
        }
        /// <summary>
        /// Any int is accepted, because no set of valid operation codes is enforced here.
        /// </summary>
        public int Operate_Type
        {
            get { return this.operateType; }
            set { this.operateType = value; }
        }
        public long User_id
        {
            get { return this.userId; }
            set { this.userId = value; }
        }
        /// <summary>
        /// The long is stored without conversion, so callers must agree on its time unit.
        /// </summary>
        public long Operate_time
        {
            get { return this.operateTime; }
            set { this.operateTime = value; }
        }
    }
}
