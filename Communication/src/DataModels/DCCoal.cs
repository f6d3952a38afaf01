/*
 * Pairs a long id with a name; both properties pass straight through, so a new instance has Id 0
 * and a null Name.
 */
namespace Communication.DataModels
{
    public class DCCoal
    {
        private long id;
        /// <summary>
        /// 煤ID
        /// </summary>
        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        private string name;
        /// <summary>
        /// 煤名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
