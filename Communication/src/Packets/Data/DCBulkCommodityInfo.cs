/*
 * Holds one row of display data as four text values, each paired with an unsigned integer color;
 * every property reads or writes its backing field with no checks or conversion.
 */
namespace Communication.Packets.Data
{
    /// <summary>
    /// 现货大宗商品数据内容
    /// </summary>
    public class DCBulkCommodityInfo
    {
        /// <summary>
        /// Unset text fields stay null and unset colors stay zero.
        /// </summary>
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private uint titleColor;

        public uint TitleColor
        {
            get { return titleColor; }
            set { titleColor = value; }
        }
        private string currentValue;

        public string CurrentValue
        {
            get { return currentValue; }
            set { currentValue = value; }
        }
        private uint currentValueColor;

        /// <summary>
        /// CV_Color stores the color paired with CurrentValue.
        /// </summary>
        public uint CV_Color
        {
            get { return currentValueColor; }
            set { currentValueColor = value; }
        }
        private string raisement;

        public string Raisement
        {
            get { return raisement; }
            set { raisement = value; }
        }

        private uint raisementColor;

        /// <summary>
        /// RV_Color stores the color paired with Raisement.
        /// </summary>
        public uint RV_Color
        {
            get { return raisementColor; }
            set { raisementColor = value; }
        }
        private string ratio;

        public string Ratio
        {
            get { return ratio; }
            set { ratio = value; }
        }

        private uint ratioColor;

        /// <summary>
        /// Ratio_Color stores the color paired with Ratio.
        /// </summary>
        public uint Ratio_Color
        {
            get { return ratioColor; }
            set { ratioColor = value; }
        }
    }
}
