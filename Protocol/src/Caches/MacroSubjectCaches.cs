/*
 * Supplies a fixed catalogue of 32 macroeconomic topic entries in seven groups. Each entry has ids
 * for its parent group, report and news feed, plus an icon path and a view path. The list is built
 * on the first read of MacroCategoryModelItems, and later reads return that same instance, so
 * changes callers make to it last for the process. The order of the Add calls is the order callers
 * see.
 */
using System.Collections.Generic;
using Protocol.Models;

namespace Protocol.Caches
{
    /// <summary>
    /// 描述: 宏观专题缓存类
    /// </summary>
    public class MacroSubjectCaches
    {
        /// <summary>
        /// This backing field is public. Setting it to null makes the next read of the property
        /// rebuild the catalogue, and assigning any other list replaces the catalogue completely.
        /// </summary>
        public static List<MacroCategoryModel> _MacroCategoryModelItems;
        /// <summary>
        /// 订阅方向
        /// </summary>
        public static List<MacroCategoryModel> MacroCategoryModelItems
        {
            get
            {
                // The catalogue is built only while the field is null. Once the field is set, the
                // whole block is skipped, so even an empty list is returned as is.
                if (_MacroCategoryModelItems == null)
                {
                    #region 经济分类

                    #region  GDP

                    // Every entry follows the same id scheme. Id is ParentId followed by a
                    // four-digit position within the group. ParentId is 0002 followed by the group
                    // number 0001 to 0007. ReportId is 0207 followed by the same group number in
                    // two digits.
                    _MacroCategoryModelItems = new List<MacroCategoryModel>();

                    // NewsId is either the six-digit value shared by the group (010601 here) or
                    // that value extended by two more digits. Both forms occur in every group.
                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200010001", ParentId = "00020001", ReportId = "020701", NewsId = "01060101", Image = "/Images/MacroSubject/EconomicIcon/GDP01.png", Name = "PMI", Path = "JingJi/GDP" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200010002", ParentId = "00020001", ReportId = "020701", NewsId = "01060102", Image = "/Images/MacroSubject/EconomicIcon/GDP02.png", Name = "克强指数", Path = "JingJi/GDP" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200010003", ParentId = "00020001", ReportId = "020701", NewsId = "010601", Image = "/Images/MacroSubject/EconomicIcon/GDP03.png", Name = "工业增加值", Path = "JingJi/GDP" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200010004", ParentId = "00020001", ReportId = "020701", NewsId = "010601", Image = "/Images/MacroSubject/EconomicIcon/GDP04.png", Name = "产业GDP", Path = "JingJi/GDP" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200010005", ParentId = "00020001", ReportId = "020701", NewsId = "010601", Image = "/Images/MacroSubject/EconomicIcon/GDP05.png", Name = "支出GDP", Path = "JingJi/GDP" });

                    // This GDP entry is named 价格指数, the same text as the title of the fifth group.
                    // Name therefore does not identify an entry; Id does, and every Id in the list
                    // is distinct.
                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200010006", ParentId = "00020001", ReportId = "020701", NewsId = "010601", Image = "/Images/MacroSubject/EconomicIcon/GDP06.png", Name = "价格指数", Path = "JingJi/GDP" });

                    #endregion

                    #region 投资

                    // In the investment group, as in all groups, the two-digit index of the icon
                    // file (TouZi01 to TouZi06) matches the last digits of the entry's Id.
                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200020001", ParentId = "00020002", ReportId = "020702", NewsId = "010602", Image = "/Images/MacroSubject/EconomicIcon/TouZi01.png", Name = "融资与投资", Path = "JingJi/TouZi" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200020002", ParentId = "00020002", ReportId = "020702", NewsId = "01060201", Image = "/Images/MacroSubject/EconomicIcon/TouZi02.png", Name = "房地产投资", Path = "JingJi/TouZi" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200020003", ParentId = "00020002", ReportId = "020702", NewsId = "010602", Image = "/Images/MacroSubject/EconomicIcon/TouZi03.png", Name = "投资方隶属关系", Path = "JingJi/TouZi" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200020004", ParentId = "00020002", ReportId = "020702", NewsId = "010602", Image = "/Images/MacroSubject/EconomicIcon/TouZi04.png", Name = "投资方资金来源", Path = "JingJi/TouZi" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200020005", ParentId = "00020002", ReportId = "020702", NewsId = "01060202", Image = "/Images/MacroSubject/EconomicIcon/TouZi05.png", Name = "分行业固投", Path = "JingJi/TouZi" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200020006", ParentId = "00020002", ReportId = "020702", NewsId = "01060203", Image = "/Images/MacroSubject/EconomicIcon/TouZi06.png", Name = "外商直接投资", Path = "JingJi/TouZi" });

                    #endregion

                    #region 消费

                    // The consumption group has only two entries, so its Ids stop at 0002 and its
                    // icons at XiaoFei02.
                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200030001", ParentId = "00020003", ReportId = "020703", NewsId = "01060301", Image = "/Images/MacroSubject/EconomicIcon/XiaoFei01.png", Name = "零售品消费总额", Path = "JingJi/XiaoFei" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200030002", ParentId = "00020003", ReportId = "020703", NewsId = "010603", Image = "/Images/MacroSubject/EconomicIcon/XiaoFei02.png", Name = "消费者信心指数", Path = "JingJi/XiaoFei" });

                    #endregion

                    #region 进出口

                    // The import and export group uses ParentId 00020004, ReportId 020704 and a
                    // NewsId base of 010604, and has four entries.
                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200040001", ParentId = "00020004", ReportId = "020704", NewsId = "01060401", Image = "/Images/MacroSubject/EconomicIcon/JinChuKou01.png", Name = "全球景气情况", Path = "JingJi/JinChuKou" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200040002", ParentId = "00020004", ReportId = "020704", NewsId = "01060402", Image = "/Images/MacroSubject/EconomicIcon/JinChuKou02.png", Name = "进出口情况", Path = "JingJi/JinChuKou" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200040003", ParentId = "00020004", ReportId = "020704", NewsId = "010604", Image = "/Images/MacroSubject/EconomicIcon/JinChuKou03.png", Name = "主要商品进出口", Path = "JingJi/JinChuKou" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200040004", ParentId = "00020004", ReportId = "020704", NewsId = "010604", Image = "/Images/MacroSubject/EconomicIcon/JinChuKou04.png", Name = "分国别进出口", Path = "JingJi/JinChuKou" });

                    #endregion

                    #region 价格指数

                    // This group's path segment is JiaGeZhiShu, but its icons use the shorter
                    // JiaGe prefix. The same mismatch occurs for the monetary and fiscal groups,
                    // so an icon name cannot be derived from the Path.
                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200050001", ParentId = "00020005", ReportId = "020705", NewsId = "01060501", Image = "/Images/MacroSubject/EconomicIcon/JiaGe01.png", Name = "消费者价格指数", Path = "JingJi/JiaGeZhiShu" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200050002", ParentId = "00020005", ReportId = "020705", NewsId = "01060502", Image = "/Images/MacroSubject/EconomicIcon/JiaGe02.png", Name = "工业品出厂价格指数", Path = "JingJi/JiaGeZhiShu" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200050003", ParentId = "00020005", ReportId = "020705", NewsId = "010605", Image = "/Images/MacroSubject/EconomicIcon/JiaGe03.png", Name = "原材料购进价格指数", Path = "JingJi/JiaGeZhiShu" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200050004", ParentId = "00020005", ReportId = "020705", NewsId = "010605", Image = "/Images/MacroSubject/EconomicIcon/JiaGe04.png", Name = "固投价格指数", Path = "JingJi/JiaGeZhiShu" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200050005", ParentId = "00020005", ReportId = "020705", NewsId = "010605", Image = "/Images/MacroSubject/EconomicIcon/JiaGe05.png", Name = "价格指数内外联系", Path = "JingJi/JiaGeZhiShu" });

                    #endregion

                    #region 货币政策

                    // The monetary policy group has six entries. Its NewsIds alternate between the
                    // group base 010606 and extended values, with no fixed pattern by position.
                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200060001", ParentId = "00020006", ReportId = "020706", NewsId = "01060601", Image = "/Images/MacroSubject/EconomicIcon/HuoBi01.png", Name = "存贷款结构", Path = "JingJi/HuoBiZhengCe" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200060002", ParentId = "00020006", ReportId = "020706", NewsId = "01060602", Image = "/Images/MacroSubject/EconomicIcon/HuoBi02.png", Name = "货币供应量", Path = "JingJi/HuoBiZhengCe" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200060003", ParentId = "00020006", ReportId = "020706", NewsId = "010606", Image = "/Images/MacroSubject/EconomicIcon/HuoBi03.png", Name = "CPI与利率", Path = "JingJi/HuoBiZhengCe" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200060004", ParentId = "00020006", ReportId = "020706", NewsId = "010606", Image = "/Images/MacroSubject/EconomicIcon/HuoBi04.png", Name = "外汇占款与热钱", Path = "JingJi/HuoBiZhengCe" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200060005", ParentId = "00020006", ReportId = "020706", NewsId = "01060603", Image = "/Images/MacroSubject/EconomicIcon/HuoBi05.png", Name = "人民币汇率", Path = "JingJi/HuoBiZhengCe" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200060006", ParentId = "00020006", ReportId = "020706", NewsId = "01060604", Image = "/Images/MacroSubject/EconomicIcon/HuoBi06.png", Name = "公开市场操作", Path = "JingJi/HuoBiZhengCe" });

                    #endregion

                    #region 财政政策

                    // The fiscal group has three entries and closes the catalogue; new groups
                    // would continue with ParentId 00020008.
                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200070001", ParentId = "00020007", ReportId = "020707", NewsId = "01060701", Image = "/Images/MacroSubject/EconomicIcon/CaiZheng01.png", Name = "财政运行情况", Path = "JingJi/CaiZhengZhengCe" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200070002", ParentId = "00020007", ReportId = "020707", NewsId = "010607", Image = "/Images/MacroSubject/EconomicIcon/CaiZheng02.png", Name = "财政预算支出结构", Path = "JingJi/CaiZhengZhengCe" });

                    _MacroCategoryModelItems.Add(new MacroCategoryModel() { Id = "000200070003", ParentId = "00020007", ReportId = "020707", NewsId = "01060702", Image = "/Images/MacroSubject/EconomicIcon/CaiZheng03.png", Name = "税收结构", Path = "JingJi/CaiZhengZhengCe" });

                    #endregion

                    #endregion
                }
                // Returns the shared instance, not a copy, so any Add or Remove by one caller is
                // seen by every later reader.
                return _MacroCategoryModelItems;
            }
        }
    }
}
