/*
 * Holds one calendar entry as a set of mutable values: an id, several schedule and reminder texts,
 * an index code and name, a grade, category and country, a release note, and a reference to a
 * DCIndexInfo. Each property reads and writes its own private field with no checks. Until a caller
 * sets them, the strings stay null, the id stays 0 and IndexInfo stays null.
 */
namespace Communication.DataModels
{
    public class DCCalendar
    {
        private long id;
        /// <summary>
        /// 日历ID
        /// </summary>
        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        
        /// <summary>
        /// Kept as text; nothing here parses or checks its format, so any string, including empty
        /// or null, is accepted.
        /// </summary>
        private string scheduleTime;
        /// <summary>
        /// 发布期号
        /// </summary>
        public string ScheduleTime
        {
            get { return scheduleTime; }
            set { scheduleTime = value; }
        }

        private string scheduleDate;

        public string ScheduleDate
        {
            get { return scheduleDate; }
            set { scheduleDate = value; }
        }
        private string scheduleWeek;

        public string ScheduleWeek
        {
            get { return scheduleWeek; }
            set { scheduleWeek = value; }
        }

        private string remindDate;

        public string RemindDate
        {
            get { return remindDate; }
            set { remindDate = value; }
        }

        /// <summary>
        /// IndexCode is stored separately from IndexInfo.IndexCode, and setting one never updates
        /// the other, so callers that fill both must keep them matching.
        /// </summary>
        private string indexCode;

        public string IndexCode
        {
            get { return indexCode; }
            set { indexCode = value; }
        }
        private string indexName;

        public string IndexName
        {
            get { return indexName; }
            set { indexName = value; }
        }
        private string grade;

        public string Grade
        {
            get { return grade; }
            set { grade = value; }
        }
        private string category;

        public string Category
        {
            get { return category; }
            set { category = value; }
        }
        private string country;

        public string Country
        {
            get { return country; }
            set { country = value; }
        }
        private string releaseNote;

        public string ReleaseNote
        {
            get { return releaseNote; }
            set { releaseNote = value; }
        }

        private DCIndexInfo indexInfo;

        public DCIndexInfo IndexInfo
        {
            get { return indexInfo; }
            set { indexInfo = value; }
        }
    }
}
