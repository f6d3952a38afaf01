/*
 * Holds one customs figure row with a field code, field, meaning, unit, four value fields, a year
 * and a month, plus a list of child rows of the same type, which makes a tree. Every property
 * stores exactly what it is given.
 */
using System.Collections.Generic;

namespace Communication.DataModels
{
    public class DCCustomsData
    {
        private string fieldCode;
        public string FieldCode
        {
            get { return fieldCode; }
            set { fieldCode = value; }
        }

        private string field;
        public string Field
        {
            get { return field; }
            set { field = value; }
        }

        private string fieldMeaning;
        public string FieldMeaning
        {
            get { return fieldMeaning; }
            set { fieldMeaning = value; }
        }

        private string unit;
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// Num, Money, Cnum and Cmoney are strings, so no arithmetic or number format is applied
        /// here; blanks or non-numeric text pass through, and callers must parse them.
        /// </summary>
        private string num;
        public string Num
        {
            get { return num; }
            set { num = value; }
        }

        private string money;
        public string Money
        {
            get { return money; }
            set { money = value; }
        }

        private string cnum;
        public string Cnum
        {
            get { return cnum; }
            set { cnum = value; }
        }

        private string cmoney;
        public string Cmoney
        {
            get { return cmoney; }
            set { cmoney = value; }
        }

        /// <summary>
        /// Stays null until assigned, and leaf rows can leave it null, so recursive readers should
        /// check it before iterating.
        /// </summary>
        private List<DCCustomsData> subCustomsData;
        public List<DCCustomsData> SubCustomsData
        {
            get { return subCustomsData; }
            set { subCustomsData = value; }
        }

        private string dateYear;
        public string DateYear
        {
            get { return dateYear; }
            set { dateYear = value; }
        }

        private string dateMonth;
        public string DateMonth
        {
            get { return dateMonth; }
            set { dateMonth = value; }
        }
    }
}
