/*
 * Fetches customs data through manager objects and reshapes it for display. Each method creates a
 * manager and calls Excute with a callback that stores the ResultModel. It reads that result right
 * after Excute returns, so the callback is expected to have run by then. The dictionary getters
 * pad names by code length and insert empty-code placeholders. GetCustomsData formats numbers and
 * units, and for January totals calls GetLastMonthCustomsData, which queries the previous month
 * and writes growth rates into the current list. ProvinceComparer deduplicates provinces by code
 * for GetCustomsBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Communication;
using Communication.DataModels;
using Communication.Protocol;
using Protocol.Managers;
using Protocol.Models;

namespace Protocol.Caches
{
    public class CustomsCaches
    {

        /// <summary>
        /// 获取海关类方式缓存信息
        /// </summary>
        /// <returns></returns>
        public static CustomsDicModel GetCustomsClass()
        {
            // Returns the content of a successful result as is, and null when the request fails.
            ResultModel<CustomsDicModel> result = null;
            CustomsClassManager customsClassManager = new CustomsClassManager();
            customsClassManager.Excute(null, s => result = s as ResultModel<CustomsDicModel>);
            if (result.IsSucceed)
            {
                return result.Content;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 获取海关商品代码缓存信息
        /// </summary>
        /// <returns></returns>
        public static CustomsDicModel GetCustomsScode()
        {
            ResultModel<CustomsDicModel> result = null;
            CustomsScodeManager customsScodeManager = new CustomsScodeManager();
            customsScodeManager.Excute(null, s => result = s as ResultModel<CustomsDicModel>);

            if (result.IsSucceed)
            {

                // Each breed name gets two spaces for each level, where the level is the BreedCode
                // length divided by four, minus one. A 4-character code gets no padding, an
                // 8-character one gets two spaces and a 12-character one gets four. Names are
                // changed in place on the returned content.
                foreach (string key in result.Content.dicDCBreed.Keys)
                {
                    foreach (DCBreed sm in result.Content.dicDCBreed[key])
                    {
                        string q = "";
                        for (int i = 0; i < sm.BreedCode.Length / 4 - 1; i++)
                        {
                            q += "  ";
                        }
                        sm.BreedName = q + sm.BreedName;
                    }
                }

                return result.Content;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取海关海关基础信息
        /// </summary>
        /// <returns></returns>
        public static CustomsDicModel GetCustomsBase()
        {
            // On success, each of the four lists is created if it is missing and gets a
            // placeholder at index 0 with an empty code and 请选择. This gives a bound selector a
            // no-selection entry. On failure the method returns null.
            CustomsDicModel result = null;
            ResultModel<CustomsDicModel> resultModel = null;
            CustomsBaseManager customsBaseManager = new CustomsBaseManager();
            customsBaseManager.Excute(null, s => resultModel = s as ResultModel<CustomsDicModel>);
            if (resultModel.IsSucceed)
            {
                result = resultModel.Content;

                if (result.listDCCountry == null)
                {
                    result.listDCCountry = new List<DCCountry>();
                }
                result.listDCCountry.Insert(0, new DCCountry() { CountryCode = "", CountryName = "请选择" });

                if (result.listDCCustoms == null)
                {
                    result.listDCCustoms = new List<DCCustoms>();
                }
                result.listDCCustoms.Insert(0, new DCCustoms() { CustomsCode = "", CustomsName = "请选择" });

                if (result.listDCProvince == null)
                {
                    result.listDCProvince = new List<DCProvince>();
                }
                else
                {
                    // Province codes are cut to their first two characters and then deduplicated
                    // by that prefix. Distinct keeps the first row for each prefix, so 110000 and
                    // 110100 both become 11 and only the first row's name survives.
                    result.listDCProvince.ForEach(m => m.ProvinceCode = m.ProvinceCode.Substring(0, 2));
                    result.listDCProvince = result.listDCProvince.Distinct(new ProvinceComparer()).ToList();
                }
                // The placeholder is inserted after Distinct because that step replaces the list
                // with a new one.
                result.listDCProvince.Insert(0, new DCProvince() { ProvinceCode = "", ProvinceName = "请选择" });

                if (result.listDCTrade == null)
                {
                    result.listDCTrade = new List<DCTrade>();
                }
                result.listDCTrade.Insert(0, new DCTrade() { TradeCode = "", TradeName = "请选择" });
            }
            else
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// 获取缓存更新时间信息
        /// </summary>
        /// <returns></returns>
        public static CustomsDicModel GetServiceTimeStamp()
        {
            // Only LastAccess and Field_1 are copied from the ScManagerModel into a fresh
            // CustomsDicModel. A null Field_1 becomes "0", so callers get a string rather than
            // null; a failed request returns null.
            CustomsDicModel dcItem = new CustomsDicModel();
            ResultModel<ScManagerModel> result = null;
            CustomsTimeManager customsTimeManager = new CustomsTimeManager();
            customsTimeManager.Excute(null, s => result = s as ResultModel<ScManagerModel>);
            if (result.IsSucceed)
            {
                dcItem.LastAccess = result.Content.LastAccess;
                dcItem.Field_1 = result.Content.Field_1 ?? "0";
            }
            else
            {
                return null;
            }
            return dcItem;
        }

        /// <summary>
        /// 用于在做指标的时候取出1-9月份触发的日期范围
        /// </summary>
        /// <returns></returns>
        public static CustomsDateModel GetCustomsDate()
        {
            // Unlike the other getters, a failed result throws an Exception carrying the result
            // message instead of returning null. The manager receives the single argument "Data".
            CustomsDateModel dataItem = null;
            ResultModel<CustomsDateModel> result = null;
            GetCustomsDataManager manager = new GetCustomsDataManager();
            manager.Excute(new object[] { "Data" }, s => result = s as ResultModel<CustomsDateModel>);
            if (result.IsSucceed)
            {
                dataItem = result.Content;
            }
            else
            {
                throw new Exception(result.Message);
            }
            return dataItem;
        }

        /// <summary>
        /// Queries customs statistics for the given parameters and formats the rows in place. A
        /// failed request yields a new empty list rather than null; a successful one returns the
        /// content as is, even when it is null or empty.
        /// </summary>
        public static List<DCCustomsData> GetCustomsData(Communication.DataModels.DCCustomsParameter dcCustomsParameter)
        {
            ResultModel<List<DCCustomsData>> result = null;

            GetCustomsDataManager manager = new GetCustomsDataManager();

            manager.Excute(new object[] { dcCustomsParameter }, s => result = s as ResultModel<List<DCCustomsData>>);

            if (result.IsSucceed)
            {
                List<DCCustomsData> dcCustomsDataList = result.Content;
                //格式化参数
                if (dcCustomsDataList != null && dcCustomsDataList.Count > 0)
                {
                    foreach (DCCustomsData item in dcCustomsDataList)
                    {
                        // Rows whose quantity is already a percentage or the placeholder "--" skip
                        // all the numeric formatting and unit suffixes below.
                        if (item.Num.Contains('%') || item.Num == "--")
                        {
                            continue;
                        }

                        decimal decMoney = 0;
                        decimal decCmoney = 0;
                        decimal decNum = 0;
                        decimal decCnum = 0;

                        // A failed TryParse leaves the value at 0, so an unparsable field is shown
                        // as "0". Parsing and formatting follow the current culture.
                        decimal.TryParse(item.Money, out decMoney);
                        decimal.TryParse(item.Cmoney, out decCmoney);
                        decimal.TryParse(item.Num, out decNum);
                        decimal.TryParse(item.Cnum, out decCnum);

                        // Money is rounded to a whole number with group separators, so 12345.6
                        // becomes 12,346.
                        item.Money = decMoney.ToString("N0");
                        item.Cmoney = decCmoney.ToString("N0");

                        // Quantities keep up to three decimals, with trailing zeros and a bare
                        // point removed. For example, 1234.5 becomes 1,234.500 and then 1,234.5,
                        // and 2 becomes 2.000 and then 2.
                        item.Num = decNum.ToString("N3").TrimEnd('0').TrimEnd('.');
                        item.Cnum = decCnum.ToString("N3").TrimEnd('0').TrimEnd('.');

                        //计量名称
                        if (item.Unit == "10")
                        {
                            // The Unit code selects a suffix that is appended to both quantities.
                            // Codes other than the ones tested here leave the quantities without a
                            // unit.
                            item.Num += "(个)";
                            item.Cnum += "(个)";
                        }
                        else if (item.Unit == "01")
                        {
                            item.Num += "(台)";
                            item.Cnum += "(台)";
                        }
                        else if (item.Unit == "00" || item.Unit == "07")
                        {
                            item.Num += "(升)";
                            item.Cnum += "(升)";
                        }
                        else if (item.Unit == "59")
                        {
                            item.Num += "(千克)";
                            item.Cnum += "(千克)";
                        }
                    }

                    // Only when grouping by country is the Field label indented. It uses the same
                    // two-spaces-per-level rule on FieldCode length as GetCustomsScode, and rows
                    // without a FieldCode are skipped.
                    if (dcCustomsParameter.SearcheGroup == SearchCustomsGroup.CountryCode)
                    {
                        foreach (DCCustomsData item in dcCustomsDataList)
                        {
                            if (item.FieldCode == null)
                            {
                                continue;
                            }

                            string q = "";
                            for (int i = 0; i < item.FieldCode.Length / 4 - 1; i++)
                            {
                                q += "  ";
                            }

                            item.Field = q + item.Field;
                        }
                    }

                    //设置海关数据上月比数值
                    string strYear = dcCustomsParameter.StarDate.Substring(0, 4);
                    // StarDate must start with a yyyyMM prefix; for example, "201501" yields
                    // 2015-01-01 below.
                    string strMonth = dcCustomsParameter.StarDate.Substring(4, 2);

                    string strDate = string.Format("{0}-{1}-01", strYear, strMonth);

                    DateTime patchTime = Convert.ToDateTime(strDate);

                    //1月份数据并且有合计行
                    if (patchTime.Month == 1 && dcCustomsDataList.Where(p => p.Field.Contains("合计")).Count() > 0)
                    {
                        // The month-over-month patch runs only for January and only when the
                        // second-to-last row is the total. The caller's parameter object has
                        // StarDate and EndDate overwritten with the previous month, for example
                        // 201501 becomes 201412. They stay changed after this method returns.
                        if (dcCustomsDataList[dcCustomsDataList.Count - 2].Field.Contains("合计"))
                        {
                            dcCustomsParameter.StarDate = patchTime.AddMonths(-1).ToString("yyyyMM");
                            dcCustomsParameter.EndDate = patchTime.AddMonths(-1).ToString("yyyyMM");
                            GetLastMonthCustomsData(dcCustomsParameter, dcCustomsDataList);
                        }
                    }
                }

                return dcCustomsDataList;
            }

            return new List<DCCustomsData>();
        }

        /// <summary>
        /// Fetches the month set in the parameter and compares its second-to-last row with the
        /// second-to-last row of the current list. It writes the growth rates into the current row
        /// whose Field is 于上月比增长率. Nothing changes if the request fails, returns fewer than two
        /// rows, or no such labelled row exists.
        /// </summary>
        private static void GetLastMonthCustomsData(Communication.DataModels.DCCustomsParameter dcCustomsParameter, List<DCCustomsData> currentDataList)
        {
            ResultModel<List<DCCustomsData>> result = null;

            GetCustomsDataManager manager = new GetCustomsDataManager();

            manager.Excute(new object[] { dcCustomsParameter }, s => result = s as ResultModel<List<DCCustomsData>>);

            List<DCCustomsData> dcCustomsDataList = null;
            if (result.IsSucceed)
            {
                dcCustomsDataList = result.Content;
                // At least two rows are needed because the comparison row is the second-to-last
                // one.
                if (dcCustomsDataList == null || dcCustomsDataList.Count < 2)
                {
                    return;
                }
                var customsData = dcCustomsDataList[dcCustomsDataList.Count - 2];
                if (customsData != null)
                {
                    // GetCustomsData calls this only after finding a total at this same position
                    // in the current list.
                    var currCustomsData = currentDataList[currentDataList.Count - 2];
                    var customsPatchData = currentDataList.Where(p => p.Field == "于上月比增长率").FirstOrDefault();
                    if (currCustomsData != null && customsPatchData != null)
                    {
                        // Growth is (current - previous) / previous * 100 with three decimals,
                        // e.g. 110 against 100 gives "10.000%". Values already formatted with
                        // thousand separators are parsed again here, quantities without their unit
                        // suffix, and a previous value of 0 gives infinity or NaN rather than an exception.
                        customsPatchData.Num = ((Convert.ToDouble(currCustomsData.Num.Split('(')[0]) - Convert.ToDouble(customsData.Num)) / Convert.ToDouble(customsData.Num) * 100).ToString("0.000") + "%";
                        customsPatchData.Cnum = ((Convert.ToDouble(currCustomsData.Cnum.Split('(')[0]) - Convert.ToDouble(customsData.Cnum)) / Convert.ToDouble(customsData.Cnum) * 100).ToString("0.000") + "%";
                        customsPatchData.Cmoney = ((Convert.ToDouble(currCustomsData.Cmoney) - Convert.ToDouble(customsData.Cmoney)) / Convert.ToDouble(customsData.Cmoney) * 100).ToString("0.000") + "%";
                        customsPatchData.Money = ((Convert.ToDouble(currCustomsData.Money) - Convert.ToDouble(customsData.Money)) / Convert.ToDouble(customsData.Money) * 100).ToString("0.000") + "%";
                    }
                }
            }
        }
    }
    /// <summary>
    /// 去重类
    /// </summary>
    public class ProvinceComparer : IEqualityComparer<DCProvince>
    {
        /// <summary>
        /// Two provinces are equal when their codes match. A null on either side, including both
        /// null, counts as unequal.
        /// </summary>
        public bool Equals(DCProvince x, DCProvince y)
        {
            if (x == null || y == null)
            {
                return false;
            }
            return x.ProvinceCode == y.ProvinceCode;
        }

        /// <summary>
        /// Distinct calls Equals only for items whose hashes match, so this hash decides which
        /// provinces are ever compared by code.
        /// </summary>
        public int GetHashCode(DCProvince obj)
        {
            return obj.ToString().GetHashCode();
        }
    }
}
