/*
 * Carries one channel's string id, name, description and integer priority as pass-through
 * properties with no validation.
 */
namespace Communication.DataModels
{
    public class DCChannel
    {
        /// <summary>
        /// This id is a string rather than the long used by DCCalendar, DCCategoryInfo and DCCoal,
        /// so it can hold non-numeric values and defaults to null, not 0.
        /// </summary>
        private string id;
        /// <summary>
        /// 渠道id
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private string name;
        /// <summary>
        /// 渠道名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string description;
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private int priority;
        /// <summary>
        /// 优先级
        /// </summary>
        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }
    }
}
