/*
 * Defines fixed string codes for the client's clickable elements, grouped into five nested classes
 * by screen area: a data page toolbar, its context menus, an Excel-side toolbar, menu and search
 * set, web logic-chart entries, and top navigation menus. Every member is a const String, so other
 * code reads a value through the type name, e.g. ClientButtonType.DataPageButton.数据页面_指标区域_提取数据,
 * and no instance or shared state is involved. Each code is a digit string built from three-digit
 * groups: a group or section prefix followed by an item number. Lengths are 6, 9 or 15 characters
 * depending on the nested class. Nothing here maps, parses or checks codes; they are plain values
 * for the rest of the program to compare or pass on.
 */
using System;

namespace EvbeZo.DataModels
{
    /// <summary>
    /// Has no members of its own besides the five nested classes, so it serves only as the outer
    /// name under which they are reached.
    /// </summary>
    public class ClientButtonType
    {
        /// <summary>
        /// Toolbar codes for the data page: six characters, beginning "001", with the last three
        /// digits numbering the item, so "001003" is group 001, item 003. C# const fields are
        /// implicitly static, and their values are copied into calling assemblies at compile time,
        /// so changing a value here is seen only by callers that are rebuilt.
        /// </summary>
        public class DataPageButton
        {
            #region 指标区域

            /// <summary>
            /// Codes are strings, not integers, so leading zeros are part of the value; parsing
            /// "001003" as a number gives 1003, which no longer matches the string form used
            /// throughout this file.
            /// </summary>
            public const String 数据页面_指标区域_提取数据 = "001003";
            public const String 数据页面_指标区域_导出数据 = "001004";
            public const String 数据页面_指标区域_设置日期 = "001006";
            public const String 数据页面_指标区域_变频 = "001007";

            public const String 数据页面_指标区域_计算变化 = "001008";
            public const String 数据页面_指标区域_求和 = "001009";

            public const String 数据页面_指标区域_修匀 = "001010";

            public const String 数据页面_指标区域_指数化 = "001011";

            public const String 数据页面_指标区域_数学函数 = "001012";

            public const String 数据页面_指标区域_单位换算 = "001013";

            public const String 数据页面_指标区域_季节性分析 = "001014";
            public const String 数据页面_指标区域_后置 = "001015";
            public const String 数据页面_指标区域_补充区间 = "001016";
            public const String 数据页面_指标区域_替换数据 = "001017";
            public const String 数据页面_指标区域_区间求和 = "001018";
            public const String 数据页面_指标区域_标准化 = "001019";
            public const String 数据页面_指标区域_指标间运算 = "001020";
            public const String 数据页面_指标区域_指标与常数运算 = "001021";
            public const String 数据页面_指标区域_指标复制 = "001022";

            /// <summary>
            /// 行列转置 and 数据统计 sit in the indicator region here as 023 and 024, while
            /// DataPageRightButton files the same names under its data-area menu as 002030 and
            /// 002040.
            /// </summary>
            public const String 数据页面_指标区域_行列转置 = "001023";
            public const String 数据页面_指标区域_数据统计 = "001024";
            /// <summary>
            /// Item numbers go from 024 straight to 026; ExcelButton defines no 901025 either, so
            /// each action shared by the two toolbars keeps the same last three digits.
            /// </summary>
            public const String 数据页面_指标区域_行求和 = "001026";
            public const String 数据页面_指标区域_行平均 = "001027";
            public const String 数据页面_指标区域_列求和 = "001028";
            public const String 数据页面_指标区域_列平均 = "001029";
            /// <summary>
            /// This class defines no 001030, while ExcelButton puts its 数据还原 entry at 901030; on
            /// the data page that name appears only as the right-click code 002042.
            /// </summary>
            public const String 数据页面_指标区域_新观察点 = "001031";


            /// <summary>
            /// 039 is the last indicator-region item. The chart region below continues the same 001
            /// numbering at 042 and 044, so a new toolbar code needs a suffix not taken in either
            /// region.
            /// </summary>
            public const String 数据页面_指标区域_保存模板 = "001039";
            #endregion

            #region 数据图形区域

            /// <summary>
            /// #region blocks only fold the source in the editor; the chart codes share the 001
            /// prefix with the indicator codes, and nothing in the values marks which region they
            /// belong to.
            /// </summary>
            public const String 数据页面_数据图形区域_图形导出按钮 = "001042";
            /// <summary>
            /// ExcelButton has no counterpart to 001044; its chart region defines only 901042.
            /// </summary>
            public const String 数据页面_数据图形区域_最大化还原按钮 = "001044";
            #endregion

            /// <summary>
            /// Empty public constructor. The class has no instance fields, so every instance is
            /// identical, and the constants are read through the type name in any case.
            /// </summary>
            public DataPageButton()
            {

            }
        }

        /// <summary>
        /// Context-menu codes for the data page use the prefix "002" and are also six characters
        /// long. Item numbers run from 005 to 064 across four menus, with gaps such as the jump
        /// from 007 to 011. Which menu a code belongs to is not encoded in the digits, only in the
        /// constant's name and #region.
        /// </summary>
        public class DataPageRightButton
        {


            #region 鼠标右键-我的模板区域
            /// <summary>
            /// Suffixes 005 and 006 reappear in ExcelButton as 902005 and 902006 for its template
            /// menu, so the two sets line up digit for digit apart from the leading 0 versus 9.
            /// </summary>
            public const String 数据页面_右击_我的模板区域_加载模板 = "002005";
            public const String 数据页面_右击_我的模板区域_删除模板 = "002006";
            #endregion

            #region 鼠标右键-指标区域
            /// <summary>
            /// Menu items 014 to 029 follow the same action order as DataPageButton items 007 to
            /// 022, offset by seven: 变频 is 001007 on the toolbar and 002014 here, and 指标复制 is
            /// 001022 and 002029.
            /// </summary>
            public const String 数据页面_右击_指标区域_提取 = "002007";
            public const String 数据页面_右击_指标区域_编辑名称 = "002011";
            public const String 数据页面_右击_指标区域_编辑单位 = "002012";
            public const String 数据页面_右击_指标区域_增加用户注释 = "002013";
            public const String 数据页面_右击_指标区域_变频 = "002014";
            public const String 数据页面_右击_指标区域_计算变化 = "002015";
            public const String 数据页面_右击_指标区域_求和 = "002016";
            public const String 数据页面_右击_指标区域_修匀 = "002017";
            public const String 数据页面_右击_指标区域_指数化 = "002018";
            public const String 数据页面_右击_指标区域_数学函数 = "002019";
            public const String 数据页面_右击_指标区域_单位换算 = "002020";
            public const String 数据页面_右击_指标区域_季节性分析 = "002021";
            public const String 数据页面_右击_指标区域_后置 = "002022";
            public const String 数据页面_右击_指标区域_补充区间 = "002023";
            public const String 数据页面_右击_指标区域_替换数据 = "002024";
            public const String 数据页面_右击_指标区域_区间求和 = "002025";
            public const String 数据页面_右击_指标区域_标准化 = "002026";
            public const String 数据页面_右击_指标区域_指标间运算 = "002027";
            public const String 数据页面_右击_指标区域_指标与常数运算 = "002028";
            public const String 数据页面_右击_指标区域_指标复制 = "002029";
            #endregion

            #region 鼠标右键-具体数据区域
            /// <summary>
            /// The toolbar-to-menu offset is not constant across regions: 行列转置 is 001023 and 002030
            /// (seven apart), while 行求和 through 列平均 are 001026–001029 on the toolbar and
            /// 002035–002038 here (nine apart).
            /// </summary>
            public const String 数据页面_右击_具体数据区域_行列转置 = "002030";
            /// <summary>
            /// This menu defines 隐藏空数据行 at 031. ExcelButton's matching menu defines 显示空数据行 at
            /// 902032 and has no 902031, so the two sets part ways at this number.
            /// </summary>
            public const String 数据页面_右击_具体数据区域_隐藏空数据行 = "002031";
            public const String 数据页面_右击_具体数据区域_行求和 = "002035";
            public const String 数据页面_右击_具体数据区域_行平均 = "002036";
            public const String 数据页面_右击_具体数据区域_列求和 = "002037";
            public const String 数据页面_右击_具体数据区域_列平均 = "002038";
            public const String 数据页面_右击_具体数据区域_数据定位 = "002039";
            public const String 数据页面_右击_具体数据区域_数据统计 = "002040";
            public const String 数据页面_右击_具体数据区域_数据还原 = "002042";
            public const String 数据页面_右击_具体数据区域_复制数据 = "002043";
            public const String 数据页面_右击_具体数据区域_导出数据 = "002044";
            public const String 数据页面_右击_具体数据区域_新观察点 = "002052";
            #endregion

            #region 鼠标右键-图形区域
            /// <summary>
            /// The three range choices take consecutive codes 056, 057 and 058; ExcelButton repeats
            /// these numbers under the 902 prefix.
            /// </summary>
            public const String 数据页面_右击_图形区域_选择数据区间1年 = "002056";
            public const String 数据页面_右击_图形区域_选择数据区间3年 = "002057";
            public const String 数据页面_右击_图形区域_选择数据区间全部 = "002058";
            public const String 数据页面_右击_图形区域_图形导出 = "002059";
            /// <summary>
            /// 002060 has no ExcelButton counterpart; the Excel chart menu goes from 902059
            /// directly to 902061.
            /// </summary>
            public const String 数据页面_右击_图形区域_还原 = "002060";
            public const String 数据页面_右击_图形区域_显示高低点 = "002061";
            public const String 数据页面_右击_图形区域_显示数值标签 = "002062";
            public const String 数据页面_右击_图形区域_显示图例 = "002063";
            public const String 数据页面_右击_图形区域_显示水平栅格 = "002064";
            #endregion

            /// <summary>
            /// Empty constructor on a constants-only class, as in DataPageButton.
            /// </summary>
            public DataPageRightButton()
            {

            }
        }


        /// <summary>
        /// Mirrors both data page classes with a leading 9. Toolbar codes begin "901" where
        /// DataPageButton uses "001", and right-click codes begin "902" where DataPageRightButton
        /// uses "002". Matching names carry matching item numbers, e.g. 提取数据 is 001003 and 901003.
        /// Toolbar and menu codes live in this one class, so only the prefix digits, not the class,
        /// tell them apart.
        /// </summary>
        public class ExcelButton
        {


            #region 我的模板区域
            /// <summary>
            /// 901001 and 901002 have no data-page equivalents; DataPageButton's numbering starts
            /// at 001003.
            /// </summary>
            public const String Excel_我的模板区域_新建目录 = "901001";

            public const String Excel_我的模板区域_删除 = "901002";

            #endregion

            #region 指标区域

            public const String Excel_指标区域_提取数据 = "901003";
            public const String Excel_指标区域_导出数据 = "901004";
            /// <summary>
            /// 901005 takes a number the data page toolbar leaves undefined, between 001004 and
            /// 001006.
            /// </summary>
            public const String Excel_指标区域_全部清除 = "901005";

            public const String Excel_指标区域_设置日期 = "901006";
            public const String Excel_指标区域_变频 = "901007";

            public const String Excel_指标区域_计算变化 = "901008";
            public const String Excel_指标区域_求和 = "901009";

            public const String Excel_指标区域_修匀 = "901010";

            public const String Excel_指标区域_指数化 = "901011";

            public const String Excel_指标区域_数学函数 = "901012";

            public const String Excel_指标区域_单位换算 = "901013";

            public const String Excel_指标区域_季节性分析 = "901014";
            public const String Excel_指标区域_后置 = "901015";
            public const String Excel_指标区域_补充区间 = "901016";
            public const String Excel_指标区域_替换数据 = "901017";
            public const String Excel_指标区域_区间求和 = "901018";
            public const String Excel_指标区域_标准化 = "901019";
            public const String Excel_指标区域_指标间运算 = "901020";
            public const String Excel_指标区域_指标与常数运算 = "901021";
            public const String Excel_指标区域_指标复制 = "901022";

            public const String Excel_指标区域_行列转置 = "901023";
            public const String Excel_指标区域_数据统计 = "901024";
            public const String Excel_指标区域_行求和 = "901026";
            public const String Excel_指标区域_行平均 = "901027";
            public const String Excel_指标区域_列求和 = "901028";
            public const String Excel_指标区域_列平均 = "901029";
            /// <summary>
            /// 901030 and 901031 are consecutive here, where the data page toolbar defines only
            /// 001031.
            /// </summary>
            public const String Excel_指标区域_数据还原 = "901030";

            public const String Excel_指标区域_新观察点 = "901031";

            /// <summary>
            /// Cell edit and delete take 032 and 033, numbers the data page toolbar does not
            /// define, before the shared 039 for 保存模板.
            /// </summary>
            public const String Excel_指标区域_编辑单元格 = "901032";
            public const String Excel_指标区域_删除单元格 = "901033";

            public const String Excel_指标区域_保存模板 = "901039";
            #endregion
            #region 数据图形区域

            /// <summary>
            /// Only the export code exists in the Excel chart region; there is no 901044.
            /// </summary>
            public const String Excel_数据图形区域_图形导出按钮 = "901042";
            #endregion


            #region 右击
            #region 鼠标右键-我的模板区域
            /// <summary>
            /// The enclosing 右击 region holds the 902 menu codes, but the search codes further down
            /// also start with 902, so the prefix alone does not separate menu entries from search
            /// entries.
            /// </summary>
            public const String Excel_右击_我的模板区域_加载模板 = "902005";

            public const String Excel_右击_我的模板区域_删除模板 = "902006";
            #endregion

            #region 鼠标右键-指标区域

            /// <summary>
            /// Codes 902007–902029 match DataPageRightButton's 002007–002029 item for item,
            /// including the jump from 007 to 011.
            /// </summary>
            public const String Excel_右击_指标区域_提取 = "902007";
            public const String Excel_右击_指标区域_编辑名称 = "902011";
            public const String Excel_右击_指标区域_编辑单位 = "902012";
            public const String Excel_右击_指标区域_增加用户注释 = "902013";
            public const String Excel_右击_指标区域_变频 = "902014";
            public const String Excel_右击_指标区域_计算变化 = "902015";
            public const String Excel_右击_指标区域_求和 = "902016";
            public const String Excel_右击_指标区域_修匀 = "902017";
            public const String Excel_右击_指标区域_指数化 = "902018";
            public const String Excel_右击_指标区域_数学函数 = "902019";
            public const String Excel_右击_指标区域_单位换算 = "902020";
            public const String Excel_右击_指标区域_季节性分析 = "902021";
            public const String Excel_右击_指标区域_后置 = "902022";
            public const String Excel_右击_指标区域_补充区间 = "902023";
            public const String Excel_右击_指标区域_替换数据 = "902024";
            public const String Excel_右击_指标区域_区间求和 = "902025";
            public const String Excel_右击_指标区域_标准化 = "902026";
            public const String Excel_右击_指标区域_指标间运算 = "902027";
            public const String Excel_右击_指标区域_指标与常数运算 = "902028";
            public const String Excel_右击_指标区域_指标复制 = "902029";
            #endregion
            #region 鼠标右键-数据区域

            /// <summary>
            /// Where both sets have an entry (030, 035–040, 042–044, 052) the numbers match the
            /// data page's 具体数据区域 menu; this set adds 032 and 033 and leaves out 031.
            /// </summary>
            public const String Excel_右击_数据区域_行列转置 = "902030";
            public const String Excel_右击_数据区域_显示空数据行 = "902032";
            public const String Excel_右击_数据区域_舒展列宽 = "902033";
            public const String Excel_右击_数据区域_行求和 = "902035";
            public const String Excel_右击_数据区域_行平均 = "902036";
            public const String Excel_右击_数据区域_列求和 = "902037";
            public const String Excel_右击_数据区域_列平均 = "902038";
            public const String Excel_右击_数据区域_数据定位 = "902039";

            public const String Excel_右击_数据区域_数据统计 = "902040";
            public const String Excel_右击_数据区域_数据还原 = "902042";
            public const String Excel_右击_数据区域_复制数据 = "902043";
            public const String Excel_右击_数据区域_导出数据 = "902044";
            public const String Excel_右击_数据区域_新观察点 = "902052";
            #endregion

            #region 鼠标右键-图形区域
            /// <summary>
            /// These names have an extra underscore before the period (选择数据区间_1年) compared with
            /// DataPageRightButton, but the item numbers 056–058 are the same.
            /// </summary>
            public const String Excel_右击_图形区域_选择数据区间_1年 = "902056";
            public const String Excel_右击_图形区域_选择数据区间_3年 = "902057";
            public const String Excel_右击_图形区域_选择数据区间_全部 = "902058";
            public const String Excel_右击_图形区域_图形导出 = "902059";
            public const String Excel_右击_图形区域_显示高低点 = "902061";
            public const String Excel_右击_图形区域_显示数值标签 = "902062";
            public const String Excel_右击_图形区域_显示图例 = "902063";
            public const String Excel_右击_图形区域_显示水平栅格 = "902064";
            #endregion

            #endregion

            #region 搜索

            /// <summary>
            /// Search codes continue the 902 numbering after the chart menu's 064, taking 065 to
            /// 070 in the order 查找, 添加指标, 提取数据, 新闻, 报告, 逻辑图集. TopButton's search codes
            /// 005000009–005000014 keep the same order.
            /// </summary>
            public const String Excel_搜索_数据_查找 = "902065";
            public const String Excel_搜索_数据_添加指标 = "902066";
            public const String Excel_搜索_数据_提取数据 = "902067";
            public const String Excel_搜索_数据_新闻 = "902068";
            public const String Excel_搜索_数据_报告 = "902069";
            public const String Excel_搜索_数据_逻辑图集 = "902070";

            #endregion


            /// <summary>
            /// Empty constructor on a constants-only class.
            /// </summary>
            public ExcelButton()
            {

            }
        }

        /// <summary>
        /// Fifteen-character codes in five three-digit groups. In the 钢铁 block the first three
        /// groups are always 005001005, the fourth numbers the sub-topic (001 to 015) and the fifth
        /// the entry within it, so "005001005003002" is sub-topic 003, entry 002. Unlike the other
        /// nested classes it declares no constructor, so C# supplies a public parameterless one.
        /// </summary>
        public class MacroWebButton
        {
            #region 钢铁_逻辑图集
            public const String Web_钢铁_逻辑图集_全球刚才市场概况_全球主要国家钢铁产量 = "005001005001001";

            public const String Web_钢铁_逻辑图集_全球刚才市场概况_全球钢材市场价格指数 = "005001005001002";

            public const String Web_钢铁_逻辑图集_全球刚才市场概况_钢铁产量与经济关系 = "005001005001003";

            /// <summary>
            /// Entry numbers restart at 001 in each sub-topic, so the same last group repeats many
            /// times; only the full fifteen-character string identifies an entry.
            /// </summary>
            public const String Web_钢铁_逻辑图集_国内钢铁市场概况_产能产量 = "005001005002001";
            public const String Web_钢铁_逻辑图集_国内钢铁市场概况_市场价格 = "005001005002002";
            public const String Web_钢铁_逻辑图集_国内钢铁市场概况_生成成本 = "005001005002003";
            public const String Web_钢铁_逻辑图集_国内钢铁市场概况_钢材流向 = "005001005002004";
            public const String Web_钢铁_逻辑图集_国内钢铁市场概况_消费研究 = "005001005002005";
            public const String Web_钢铁_逻辑图集_国内钢铁市场概况_库存调查 = "005001005002006";

            public const String Web_钢铁_逻辑图集_铁矿石市场研究_供给研究 = "005001005003001";
            public const String Web_钢铁_逻辑图集_铁矿石市场研究_需求研究 = "005001005003002";
            public const String Web_钢铁_逻辑图集_铁矿石市场研究_价格研究 = "005001005003003";
            public const String Web_钢铁_逻辑图集_铁矿石市场研究_库存研究 = "005001005003004";
            public const String Web_钢铁_逻辑图集_铁矿石市场研究_成本研究 = "005001005003005";

            public const String Web_钢铁_逻辑图集_焦煤市场研究_供给研究 = "005001005004001";
            public const String Web_钢铁_逻辑图集_焦煤市场研究_需求研究 = "005001005004002";
            public const String Web_钢铁_逻辑图集_焦煤市场研究_价格研究 = "005001005004003";
            public const String Web_钢铁_逻辑图集_焦煤市场研究_库存研究 = "005001005004004";
            public const String Web_钢铁_逻辑图集_焦煤市场研究_运输研究 = "005001005004005";


            public const String Web_钢铁_逻辑图集_焦炭市场研究_供给研究 = "005001005005001";
            public const String Web_钢铁_逻辑图集_焦炭市场研究_需求研究 = "005001005005002";
            public const String Web_钢铁_逻辑图集_焦炭市场研究_价格研究 = "005001005005003";
            public const String Web_钢铁_逻辑图集_焦炭市场研究_库存研究 = "005001005005004";
            public const String Web_钢铁_逻辑图集_焦炭市场研究_成本研究 = "005001005005005";


            public const String Web_钢铁_逻辑图集_铁合金市场研究_供给研究 = "005001005006001";
            public const String Web_钢铁_逻辑图集_铁合金市场研究_需求研究 = "005001005006002";
            public const String Web_钢铁_逻辑图集_铁合金市场研究_价格研究 = "005001005006003";
            public const String Web_钢铁_逻辑图集_铁合金市场研究_库存研究 = "005001005006004";
            public const String Web_钢铁_逻辑图集_铁合金市场研究_成本研究 = "005001005006005";


            /// <summary>
            /// Sub-topic 007 stops at entry 003. The next block jumps to sub-topic 009, and no code
            /// in this class uses 008.
            /// </summary>
            public const String Web_钢铁_逻辑图集_废钢市场研究_供给研究 = "005001005007001";
            public const String Web_钢铁_逻辑图集_废钢市场研究_需求研究 = "005001005007002";
            public const String Web_钢铁_逻辑图集_废钢市场研究_价格研究 = "005001005007003";

            public const String Web_钢铁_逻辑图集_钢坯市场研究_供给研究 = "005001005009001";
            public const String Web_钢铁_逻辑图集_钢坯市场研究_需求研究 = "005001005009002";
            public const String Web_钢铁_逻辑图集_钢坯市场研究_价格研究 = "005001005009003";
            public const String Web_钢铁_逻辑图集_钢坯市场研究_库存研究 = "005001005009004";
            public const String Web_钢铁_逻辑图集_钢坯市场研究_成本研究 = "005001005009005";

            /// <summary>
            /// Sub-topics 010 to 014 each use the same five entry numbers in the same order: 001
            /// 产能产量, 002 价格分析, 003 成本预算, 004 需求研究, 005 库存调查.
            /// </summary>
            public const String Web_钢铁_逻辑图集_螺纹钢市场研究_产能产量 = "005001005010001";
            public const String Web_钢铁_逻辑图集_螺纹钢市场研究_价格分析 = "005001005010002";
            public const String Web_钢铁_逻辑图集_螺纹钢市场研究_成本预算 = "005001005010003";
            public const String Web_钢铁_逻辑图集_螺纹钢市场研究_需求研究 = "005001005010004";
            public const String Web_钢铁_逻辑图集_螺纹钢市场研究_库存调查 = "005001005010005";

            public const String Web_钢铁_逻辑图集_线材市场研究_产能产量 = "005001005011001";
            public const String Web_钢铁_逻辑图集_线材市场研究_价格分析 = "005001005011002";
            public const String Web_钢铁_逻辑图集_线材市场研究_成本预算 = "005001005011003";
            public const String Web_钢铁_逻辑图集_线材市场研究_需求研究 = "005001005011004";
            public const String Web_钢铁_逻辑图集_线材市场研究_库存调查 = "005001005011005";

            public const String Web_钢铁_逻辑图集_中厚板市场研究_产能产量 = "005001005012001";
            public const String Web_钢铁_逻辑图集_中厚板市场研究_价格分析 = "005001005012002";
            public const String Web_钢铁_逻辑图集_中厚板市场研究_成本预算 = "005001005012003";
            public const String Web_钢铁_逻辑图集_中厚板市场研究_需求研究 = "005001005012004";
            public const String Web_钢铁_逻辑图集_中厚板市场研究_库存调查 = "005001005012005";

            public const String Web_钢铁_逻辑图集_热卷市场研究_产能产量 = "005001005013001";
            public const String Web_钢铁_逻辑图集_热卷市场研究_价格分析 = "005001005013002";
            public const String Web_钢铁_逻辑图集_热卷市场研究_成本预算 = "005001005013003";
            public const String Web_钢铁_逻辑图集_热卷市场研究_需求研究 = "005001005013004";
            public const String Web_钢铁_逻辑图集_热卷市场研究_库存调查 = "005001005013005";

            public const String Web_钢铁_逻辑图集_冷卷市场研究_产能产量 = "005001005014001";
            public const String Web_钢铁_逻辑图集_冷卷市场研究_价格分析 = "005001005014002";
            public const String Web_钢铁_逻辑图集_冷卷市场研究_成本预算 = "005001005014003";
            public const String Web_钢铁_逻辑图集_冷卷市场研究_需求研究 = "005001005014004";
            public const String Web_钢铁_逻辑图集_冷卷市场研究_库存调查 = "005001005014005";

            public const String Web_钢铁_逻辑图集_重点市场研究_钢材表现消费 = "005001005015001";
            public const String Web_钢铁_逻辑图集_重点市场研究_钢材出口情况 = "005001005015002";
            public const String Web_钢铁_逻辑图集_重点市场研究_固定资产投资 = "005001005015003";
            public const String Web_钢铁_逻辑图集_重点市场研究_地产建设情况 = "005001005015004";
            public const String Web_钢铁_逻辑图集_重点市场研究_工业产品产量 = "005001005015005";

            #endregion

            #region 宏观_逻辑图集
            /// <summary>
            /// The 宏观 block switches the second group to 002, giving the prefix 005002005. All 32
            /// constants have 001 as the fourth group, so the fifth group alone tells them apart,
            /// running from 001 to 033.
            /// </summary>
            public const String Web_宏观_逻辑图集_中国经济_GDP = "005002005001001";

            public const String Web_宏观_逻辑图集_中国经济_工业 = "005002005001002";

            public const String Web_宏观_逻辑图集_中国经济_投资 = "005002005001003";

            public const String Web_宏观_逻辑图集_中国经济_PIMI = "005002005001004";

            public const String Web_宏观_逻辑图集_中国经济_物价指数 = "005002005001005";

            public const String Web_宏观_逻辑图集_中国经济_人口结构 = "005002005001006";

            public const String Web_宏观_逻辑图集_中国经济_克强指数 = "005002005001007";

            public const String Web_宏观_逻辑图集_中国经济_三驾马车概况 = "005002005001008";

            public const String Web_宏观_逻辑图集_中国经济_消费驱动力 = "005002005001009";

            /// <summary>
            /// Entry 010 is not defined; 009 is followed directly by 011.
            /// </summary>
            public const String Web_宏观_逻辑图集_中国经济_投资驱动力 = "005002005001011";

            public const String Web_宏观_逻辑图集_中国经济_房地产投资 = "005002005001012";

            public const String Web_宏观_逻辑图集_中国经济_基础设施投资 = "005002005001013";

            public const String Web_宏观_逻辑图集_中国经济_制造业投资 = "005002005001014";

            public const String Web_宏观_逻辑图集_中国经济_投资增长因子 = "005002005001015";

            public const String Web_宏观_逻辑图集_中国经济_净出口驱动力 = "005002005001016";

            public const String Web_宏观_逻辑图集_中国经济_机电产品出口 = "005002005001017";

            public const String Web_宏观_逻辑图集_中国经济_出口增长因子 = "005002005001018";

            public const String Web_宏观_逻辑图集_中国经济_财政收入 = "005002005001019";

            public const String Web_宏观_逻辑图集_中国经济_财政支出 = "005002005001020";

            public const String Web_宏观_逻辑图集_中国经济_货币政策 = "005002005001021";

            /// <summary>
            /// Entries 022 to 033 all carry the 平衡 segment: 022–030 name one economy each, and
            /// 031–033 name comparisons.
            /// </summary>
            public const String Web_宏观_逻辑图集_中国经济_平衡_日本 = "005002005001022";

            public const String Web_宏观_逻辑图集_中国经济_平衡_美国 = "005002005001023";

            public const String Web_宏观_逻辑图集_中国经济_平衡_欧元区 = "005002005001024";

            public const String Web_宏观_逻辑图集_中国经济_平衡_德国 = "005002005001025";

            public const String Web_宏观_逻辑图集_中国经济_平衡_法国 = "005002005001026";

            public const String Web_宏观_逻辑图集_中国经济_平衡_英国 = "005002005001027";

            public const String Web_宏观_逻辑图集_中国经济_平衡_印度 = "005002005001028";

            public const String Web_宏观_逻辑图集_中国经济_平衡_巴西 = "005002005001029";

            public const String Web_宏观_逻辑图集_中国经济_平衡_俄罗斯 = "005002005001030";

            public const String Web_宏观_逻辑图集_中国经济_平衡_中日美对比 = "005002005001031";

            public const String Web_宏观_逻辑图集_中国经济_平衡_欧元区各国对比 = "005002005001032";

            public const String Web_宏观_逻辑图集_中国经济_平衡_亚洲主要国家对比 = "005002005001033";
            #endregion

            #region 宏观_逻辑图集_地产
            /// <summary>
            /// From here to the end of the class every code shares the prefix 005011005001. The
            /// regions from 地产 to 电器 are told apart only by the last three digits, which form one
            /// running sequence across all of them, starting at 001 here.
            /// </summary>
            public const String Web_宏观_逻辑图集_地产_投资规模 = "005011005001001";

            public const String Web_宏观_逻辑图集_地产_资金来源 = "005011005001002";

            public const String Web_宏观_逻辑图集_地产_新开工面积 = "005011005001003";

            public const String Web_宏观_逻辑图集_地产_施工面积 = "005011005001004";

            public const String Web_宏观_逻辑图集_地产_竣工面积 = "005011005001005";

            public const String Web_宏观_逻辑图集_地产_待售面积 = "005011005001006";

            public const String Web_宏观_逻辑图集_地产_销售面积 = "005011005001007";

            public const String Web_宏观_逻辑图集_地产_北上广深房屋成交面积 = "005011005001008";

            public const String Web_宏观_逻辑图集_地产_土地开发与销售 = "005011005001009";

            #endregion

            #region 宏观_逻辑图集_基建
            /// <summary>
            /// 基建 takes 010 and then jumps to 022–024; 011–021 are not defined in this class, and
            /// 汽车 continues at 025.
            /// </summary>
            public const String Web_宏观_逻辑图集_基建_基建投资总规模 = "005011005001010";

            public const String Web_宏观_逻辑图集_基建_交通运输仓储和邮政业投资情况 = "005011005001022";

            public const String Web_宏观_逻辑图集_基建_水利环境和公共设施管理业投资 = "005011005001023";

            public const String Web_宏观_逻辑图集_基建_电力热力燃气及水的生产和供应 = "005011005001024";

            #endregion


            #region 宏观_逻辑图集_汽车
            /// <summary>
            /// 汽车 025–030, 家电 031–040, 机械 041–045, 轻工 046–050, 船舶 051–053, 能源 054–056 and 电器
            /// 057–061 follow on without gaps. A new entry in an earlier region therefore cannot
            /// simply take the next number without duplicating the first code of the following
            /// region; it needs a free number such as one in 011–021 or one after 061.
            /// </summary>
            public const String Web_宏观_逻辑图集_汽车_中国汽车产量 = "005011005001025";

            public const String Web_宏观_逻辑图集_汽车_中国汽车销量 = "005011005001026";

            public const String Web_宏观_逻辑图集_汽车_中国汽车库存 = "005011005001027";

            public const String Web_宏观_逻辑图集_汽车_中国汽车贸易 = "005011005001028";

            public const String Web_宏观_逻辑图集_汽车_中国乘用车市场情况 = "005011005001029";

            public const String Web_宏观_逻辑图集_汽车_中国商用车市场情况 = "005011005001030";


            #endregion

            #region 宏观_逻辑图集_家电
            public const String Web_宏观_逻辑图集_家电_空调生产情况 = "005011005001031";
            public const String Web_宏观_逻辑图集_家电_家用电风扇生产情况 = "005011005001032";
            public const String Web_宏观_逻辑图集_家电_家用电冰箱生产情况 = "005011005001033";
            public const String Web_宏观_逻辑图集_家电_洗衣机生产情况 = "005011005001034";
            public const String Web_宏观_逻辑图集_家电_彩色电视机生产情况 = "005011005001035";
            public const String Web_宏观_逻辑图集_家电_家用电热水器生产情况 = "005011005001036";
            public const String Web_宏观_逻辑图集_家电_电饭煲生产情况 = "005011005001037";
            public const String Web_宏观_逻辑图集_家电_微波炉生产情况 = "005011005001038";
            public const String Web_宏观_逻辑图集_家电_家用吸排油烟机生产情况 = "005011005001039";
            public const String Web_宏观_逻辑图集_家电_家用燃气灶具生产情况 = "005011005001040";
            #endregion

            #region 宏观_逻辑图集_机械
            public const String Web_宏观_逻辑图集_机械_机床生产情况 = "005011005001041";

            public const String Web_宏观_逻辑图集_机械_专业工业机械生产情况 = "005011005001042";

            public const String Web_宏观_逻辑图集_机械_工程机械生产情况 = "005011005001043";

            public const String Web_宏观_逻辑图集_机械_农用机械生产情况 = "005011005001044";

            public const String Web_宏观_逻辑图集_机械_其他专用设备机械行业生产情况 = "005011005001045";

            #endregion

            #region 宏观_逻辑图集_轻工
            public const String Web_宏观_逻辑图集_轻工_自行车生产情况 = "005011005001046";

            public const String Web_宏观_逻辑图集_轻工_自行车拥有情况 = "005011005001047";

            public const String Web_宏观_逻辑图集_轻工_摩托车生产情况 = "005011005001048";

            public const String Web_宏观_逻辑图集_轻工_摩托车销售情况 = "005011005001049";

            public const String Web_宏观_逻辑图集_轻工_摩托车拥有情况 = "005011005001050";

            #endregion

            #region 宏观_逻辑图集_船舶
            public const String Web_宏观_逻辑图集_船舶_世界造船业发展情况 = "005011005001051";

            public const String Web_宏观_逻辑图集_船舶_中国造船业发展情况 = "005011005001052";

            public const String Web_宏观_逻辑图集_船舶_中国集装箱行业发展情况 = "005011005001053";

            #endregion

            #region 宏观_逻辑图集_能源
            public const String Web_宏观_逻辑图集_能源_全球及中国原油产量 = "005011005001054";

            public const String Web_宏观_逻辑图集_能源_全球及中国天然气产量 = "005011005001055";

            public const String Web_宏观_逻辑图集_能源_中国原煤产量 = "005011005001056";
            #endregion

            #region 宏观_逻辑图集_电器
            /// <summary>
            /// The region is labelled 电器, but the constant names keep the 能源 segment; their values
            /// continue the shared sequence at 057, right after 能源's 056.
            /// </summary>
            public const String Web_宏观_逻辑图集_能源_中国发电设备产量 = "005011005001057";

            public const String Web_宏观_逻辑图集_能源_中国交流电动机产量 = "005011005001058";

            public const String Web_宏观_逻辑图集_能源_中国电力电缆产量 = "005011005001059";

            public const String Web_宏观_逻辑图集_能源_中国变压器产量 = "005011005001060";

            public const String Web_宏观_逻辑图集_能源_中国高压开关板产量 = "005011005001061";
            #endregion
        }

        /// <summary>
        /// Nine-character navigation codes in three groups, in two families. Names starting 顶部_ use
        /// first group 005, and names starting 一级菜单_ use 001; in both, the second group is the
        /// section and the third the item. Section numbers differ between the families: 建材 is 007
        /// and 造纸 011 in the 005 family, but 造纸 is 007 and 建材 008 in the 001 family. So a section
        /// number from one family cannot be used to look up the other.
        /// </summary>
        public class TopButton
        {
            #region 首页

            /// <summary>
            /// The home entry uses section 013; no code in this class uses section 012.
            /// </summary>
            public const String 顶部_下拉菜单_首页 = "005013001";

            #endregion

            #region 钢铁

            /// <summary>
            /// In section 001 报告 is item 005 because 逻辑图集 takes 004; in most other sections of this
            /// family 报告 is item 004.
            /// </summary>
            public const String 顶部_下拉菜单_钢铁_数据 = "005001001";
            public const String 顶部_下拉菜单_钢铁_新闻 = "005001002";
            public const String 顶部_下拉菜单_钢铁_上市公司 = "005001003";
            public const String 顶部_下拉菜单_钢铁_逻辑图集 = "005001004";
            public const String 顶部_下拉菜单_钢铁_报告 = "005001005";
            public const String 顶部_下拉菜单_钢铁_研究专题 = "005001006";
            #endregion

            #region 宏观
            /// <summary>
            /// Section 002 has no 上市公司 entry and puts 逻辑图集 at 003, where most sections have 上市公司.
            /// The same item number therefore does not name the same action in every section.
            /// </summary>
            public const String 顶部_下拉菜单_宏观_数据 = "005002001";
            public const String 顶部_下拉菜单_宏观_新闻 = "005002002";
            public const String 顶部_下拉菜单_宏观_逻辑图集 = "005002003";
            public const String 顶部_下拉菜单_宏观_报告 = "005002004";
            public const String 顶部_下拉菜单_宏观_检测日历 = "005002005";
            public const String 顶部_下拉菜单_宏观_海关 = "005002006";
            public const String 顶部_下拉菜单_宏观_研究专题 = "005001007";
            #endregion

            #region 能源
            /// <summary>
            /// Sections 003 to 009 and 011 of this family share the four-item layout 001 数据, 002
            /// 新闻, 003 上市公司, 004 报告.
            /// </summary>
            public const String 顶部_下拉菜单_能源_数据 = "005003001";
            public const String 顶部_下拉菜单_能源_新闻 = "005003002";
            public const String 顶部_下拉菜单_能源_上市公司 = "005003003";
            public const String 顶部_下拉菜单_能源_报告 = "005003004";
            #endregion

            #region 化工
            public const String 顶部_下拉菜单_化工_数据 = "005004001";
            public const String 顶部_下拉菜单_化工_新闻 = "005004002";
            public const String 顶部_下拉菜单_化工_上市公司 = "005004003";
            public const String 顶部_下拉菜单_化工_报告 = "005004004";
            #endregion

            #region 有色
            public const String 顶部_下拉菜单_有色_数据 = "005005001";
            public const String 顶部_下拉菜单_有色_新闻 = "005005002";
            public const String 顶部_下拉菜单_有色_上市公司 = "005005003";
            public const String 顶部_下拉菜单_有色_报告 = "005005004";
            #endregion

            #region 橡胶

            public const String 顶部_下拉菜单_橡胶_数据 = "005006001";
            public const String 顶部_下拉菜单_橡胶_新闻 = "005006002";
            public const String 顶部_下拉菜单_橡胶_上市公司 = "005006003";
            public const String 顶部_下拉菜单_橡胶_报告 = "005006004";
            #endregion

            #region 建材

            public const String 顶部_下拉菜单_建材_数据 = "005007001";
            public const String 顶部_下拉菜单_建材_新闻 = "005007002";
            public const String 顶部_下拉菜单_建材_上市公司 = "005007003";
            public const String 顶部_下拉菜单_建材_报告 = "005007004";
            #endregion

            #region 农产品

            public const String 顶部_下拉菜单_农产品_数据 = "005008001";
            public const String 顶部_下拉菜单_农产品_新闻 = "005008002";
            public const String 顶部_下拉菜单_农产品_上市公司 = "005008003";
            public const String 顶部_下拉菜单_农产品_报告 = "005008004";
            #endregion

            #region 纺织

            public const String 顶部_下拉菜单_纺织_数据 = "005009001";
            public const String 顶部_下拉菜单_纺织_新闻 = "005009002";
            public const String 顶部_下拉菜单_纺织_上市公司 = "005009003";
            public const String 顶部_下拉菜单_纺织_报告 = "005009004";
            #endregion

            #region 最终需求
            /// <summary>
            /// The region header reads 最终需求 while the names use 终端需求. Item 001 is named after the
            /// section itself, in the position other sections give to 数据.
            /// </summary>
            public const String 顶部_下拉菜单_终端需求_终端需求 = "005010001";
            public const String 顶部_下拉菜单_终端需求_新闻 = "005010002";
            public const String 顶部_下拉菜单_终端需求_上市公司 = "005010003";
            public const String 顶部_下拉菜单_终端需求_报告 = "005010004";
            #endregion

            #region 造纸
            public const String 顶部_下拉菜单_造纸_数据 = "005011001";
            public const String 顶部_下拉菜单_造纸_新闻 = "005011002";
            public const String 顶部_下拉菜单_造纸_上市公司 = "005011003";
            public const String 顶部_下拉菜单_造纸_报告 = "005011004";
            #endregion


            #region 一级菜单_钢铁
            /// <summary>
            /// A section's own entry has 000 as its middle group and the section number as its last
            /// group: "001000001" is 钢铁 and "001000011" is 终端需求. Its sub-items move the section
            /// number into the middle group, e.g. "001001001".
            /// </summary>
            public const String 一级菜单_钢铁 = "001000001";

            public const String 一级菜单_钢铁_数据 = "001001001";
            public const String 一级菜单_钢铁_新闻 = "001001002";
            public const String 一级菜单_钢铁_上市公司 = "001001003";
            public const String 一级菜单_钢铁_逻辑图集 = "001001004";
            public const String 一级菜单_钢铁_报告 = "001001005";
            public const String 一级菜单_钢铁_研究专题 = "001001006";

            /// <summary>
            /// 监测日历 takes item 007 in section 001, after 研究专题 at 006.
            /// </summary>
            public const String 一级菜单_钢铁_监测日历 = "001001007";

            #endregion

            #region 一级菜单_宏观
            public const String 一级菜单_宏观 = "001000002";

            public const String 一级菜单_宏观_数据 = "001002001";
            public const String 一级菜单_宏观_新闻 = "001002002";
            /// <summary>
            /// Declared before 逻辑图集 but numbered after it; declaration order of const fields has no
            /// effect, only the values do. The 005 family numbers this section the other way round,
            /// with 报告 at 004 and 检测日历 at 005.
            /// </summary>
            public const String 一级菜单_宏观_检测日历 = "001002004";
            public const String 一级菜单_宏观_逻辑图集 = "001002003";
            public const String 一级菜单_宏观_报告 = "001002005";
            public const String 一级菜单_宏观_海关 = "001002006";
            public const String 一级菜单_宏观_研究专题 = "001002007";

            #endregion

            #region 一级菜单_能源
            public const String 一级菜单_能源 = "001000003";
            public const String 一级菜单_能源_数据 = "001003001";
            public const String 一级菜单_能源_新闻 = "001003002";
            public const String 一级菜单_能源_上市公司 = "001003003";
            public const String 一级菜单_能源_报告 = "001003004";
            #endregion

            #region 一级菜单_化工
            public const String 一级菜单_化工 = "001000004";
            public const String 一级菜单_化工_数据 = "001004001";
            public const String 一级菜单_化工_新闻 = "001004002";
            public const String 一级菜单_化工_上市公司 = "001004003";
            public const String 一级菜单_化工_报告 = "001004004";
            #endregion

            #region 一级菜单_有色
            public const String 一级菜单_有色 = "001000005";
            public const String 一级菜单_有色_数据 = "001005001";
            public const String 一级菜单_有色_新闻 = "001005002";
            public const String 一级菜单_有色_上市公司 = "001005003";
            public const String 一级菜单_有色_报告 = "001005004";
            #endregion

            #region 一级菜单_橡胶

            public const String 一级菜单_橡胶 = "001000006";
            public const String 一级菜单_橡胶_数据 = "001006001";
            public const String 一级菜单_橡胶_新闻 = "001006002";
            public const String 一级菜单_橡胶_上市公司 = "001006003";
            public const String 一级菜单_橡胶_报告 = "001006004";
            #endregion

            #region 一级菜单_造纸

            /// <summary>
            /// In this family 造纸 is section 007 and comes before 建材; see the class comment for how
            /// this differs from the 005 family.
            /// </summary>
            public const String 一级菜单_造纸 = "001000007";
            public const String 一级菜单_造纸_数据 = "001007001";
            public const String 一级菜单_造纸_新闻 = "001007002";
            public const String 一级菜单_造纸_上市公司 = "001007003";
            public const String 一级菜单_造纸_报告 = "001007004";
            #endregion

            #region 一级菜单_建材

            public const String 一级菜单_建材 = "001000008";

            public const String 一级菜单_建材_数据 = "001008001";
            public const String 一级菜单_建材_新闻 = "001008002";
            public const String 一级菜单_建材_上市公司 = "001008003";
            public const String 一级菜单_建材_报告 = "001008004";
            #endregion

            #region 一级菜单_农产品

            public const String 一级菜单_农产品 = "001000009";

            public const String 一级菜单_农产品_数据 = "001009001";
            public const String 一级菜单_农产品_新闻 = "001009002";
            public const String 一级菜单_农产品_上市公司 = "001009003";
            public const String 一级菜单_农产品_报告 = "001009004";
            #endregion

            #region 一级菜单_纺织

            public const String 一级菜单_纺织 = "001000010";

            public const String 一级菜单_纺织_数据 = "001010001";
            public const String 一级菜单_纺织_新闻 = "001010002";
            public const String 一级菜单_纺织_上市公司 = "001010003";
            public const String 一级菜单_纺织_报告 = "001010004";
            #endregion

            #region 一级菜单_最终需求
            public const String 一级菜单_终端需求 = "001000011";
            public const String 一级菜单_终端需求_终端需求 = "001011001";
            public const String 一级菜单_终端需求_新闻 = "001011002";
            public const String 一级菜单_终端需求_上市公司 = "001011003";
            public const String 一级菜单_终端需求_报告 = "001011004";
            /// <summary>
            /// 逻辑图集 takes item 005 in section 011, an item the 顶部 终端需求 section does not define.
            /// </summary>
            public const String 一级菜单_终端需求_逻辑图集 = "001011005";
            #endregion


            #region 搜索

            /// <summary>
            /// Search codes use section 000 of the 005 family with items 009–014;
            /// 005000001–005000008 are not defined in this class.
            /// </summary>
            public const String 顶部_搜索_数据_查找 = "005000009";
            public const String 顶部_搜索_数据_添加指标 = "005000010";
            public const String 顶部_搜索_数据_提取数据 = "005000011";
            public const String 顶部_搜索_数据_新闻 = "005000012";
            public const String 顶部_搜索_数据_报告 = "005000013";
            public const String 顶部_搜索_数据_逻辑图集 = "005000014";

            #endregion
        }

    }
}
