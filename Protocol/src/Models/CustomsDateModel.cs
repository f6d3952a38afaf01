/*
 * Wraps one date-time value stored as a string, with no parsing or validation.
 */
namespace Protocol.Models
{
    //进出口数据数据最新时间
    public class CustomsDateModel
    {
        private string _dateTime;

        public string dateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        
    }
}
