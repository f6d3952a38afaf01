/*
 * Pairs one index's descriptive fields with its data series, where each DCIndexData entry holds a
 * date, a value and a note.
 */
using System.Collections.Generic;

namespace Communication.DataModels
{
    /// <summary>
    /// Dates are plain strings, and nothing here ties DataStart or DataEnd to the entries in
    /// ListdcData.
    /// </summary>
    public class DCIndexContent
    {
        //指标编码
        public string IndexCode { get; set; }
        //指标名称
        public string IndexName { get; set; }
        //计量单位
        public string IndexUnit { get; set; }
        //更新频率
        public string IndexFrequence { get; set; }
        //数据来源
        public string IndexSource { get; set; }
        //指标说明
        public string IndexDesc { get; set; }
        //最早数据日期
        public string DataStart { get; set; }
        //最新数据日期
        public string DataEnd { get; set; }
        //指标数据
        public List<DCIndexData> ListdcData { get; set; }
    }

    /// <summary>
    /// One point of the series, with the value kept as text rather than a number.
    /// </summary>
    public class DCIndexData
    {
        //指标日期
        public string DataDate { get; set; }
        //指标值
        public string DataValue { get; set; }
        //新注释
        public string Desc { get; set; }
    }
}
