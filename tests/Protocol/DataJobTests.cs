/*
 * Drives the search, category, extraction, macro and template managers through a Run helper that
 * captures each callback result. Every test starts logged in as alice. Extraction tests first
 * clear CachesClass.IndicatorsItems, so a list cached by an earlier test does not answer for them.
 * One test points the server address at an unused port to show that a repeated extraction is
 * served from cache. Another checks that the remaining extraction count drops by one.
 */
using System.Collections.Generic;
using System.Linq;
using Communication.DataModels;
using Communication.Protocol;
using Protocol.Caches;
using Protocol.Managers;
using Protocol.Models;
using Xunit;

namespace Tests.Protocol
{
    [Collection("StandIn")]
    public class DataJobTests
    {
        public DataJobTests(StandInFixture standIn)
        {
            StandInFixture.Login("alice", "alice-pw");
        }

        /// <summary>
        /// Returns whatever the callback delivered, cast to T. It returns null if the callback has
        /// not run by the time Excute returns.
        /// </summary>
        static T Run<T>(ProtocolManagerBase manager, params object[] parameters) where T : class
        {
            T result = null;
            manager.Excute(parameters, r => result = (T)r);
            return result;
        }

        static ResultModel<List<DCIndexContent>> Extract(string start, string end, params string[] codes)
        {
            // Extraction takes the start date, the end date and the codes as a List<string>.
            return Run<ResultModel<List<DCIndexContent>>>(new ExtractindexesManager(), start, end, codes.ToList());
        }

        [Fact]
        public void HotSearch()
        {
            // The user id is passed as a ulong, 1001ul, together with the user type.
            var result = Run<ResultModel<List<DCHotSearch>>>(new HotSearchManager(), 1001ul, DCUserType.User);
            Assert.Equal(new[] { "螺纹钢", "动力煤", "CPI" }, result.Content.Select(h => h.Content));
        }

        [Fact]
        public void IndexSearchPages()
        {
            // Page 2 of size 2 over four matches gives TotalPage 4 / 2 = 2, and the page holds the
            // third and fourth hits.
            var result = Run<ResultModel<SearchProtocolModel>>(new IndexSearchManager(), 2, 2, new[] { "价格" }, (DCIndexType)0);
            Assert.Equal(4, result.Content.TotalCount);
            Assert.Equal(2, result.Content.TotalPage);
            Assert.Equal(new[] { "E0001", "A0001" }, result.Content.DataItems.Select(i => i.IndexCode));
        }

        [Fact]
        public void NewIndexSearchFilters()
        {
            var result = Run<ResultModel<SearchNewProtocolModel>>(new SearchNewIndexesManager(), 1, 10, new[] { "价格" }, new[] { "玉米" }, new[] { "钢铁" }, "");
            Assert.Equal(new[] { "S0001", "S0101" }, result.Content.DataItems.Select(i => i.IndexCode));
            Assert.Equal("钢铁", result.Content.DataItems[0].Plate);
        }

        [Fact]
        public void PositionOfAnIndicator()
        {
            // Finds where S0101 sits: its category, the directory name above it and the single
            // matching item.
            var result = Run<ResultModel<DCCategoryAndIndex>>(new SearchPositionManager(), "S0101");
            Assert.True(result.IsSucceed);
            Assert.Equal("热轧板卷", result.Content.DCCurrentCategory.Name);
            Assert.Equal("钢铁", result.Content.DirectorysName);
            Assert.Equal("热轧板卷价格:上海", result.Content.DCDataItems.Single().Name);
        }

        [Fact]
        public void CategoryTreeAndDirectory()
        {
            // Id 1 yields child categories. Id 11 is a leaf that yields indicators and no
            // categories.
            var tree = Run<ResultModel<CategoryAndIndicatorsProtocolModel>>(new CategoryTreeManager(), "1");
            Assert.Equal(new[] { "螺纹钢", "热轧板卷" }, tree.Content.DCCategoryInfoList.Select(c => c.Name));
            tree = Run<ResultModel<CategoryAndIndicatorsProtocolModel>>(new CategoryTreeManager(), "11");
            Assert.Equal(new[] { "S0001", "S0002" }, tree.Content.DCIndexInfoList.Select(i => i.IndexCode));
            Assert.True(tree.Content.DCCategoryInfoList.Count == 0);

            var directory = Run<ResultModel<List<DCDirectory>>>(new DirectoryCategoryManager());
            // The first directory lists categories 11 and 12, the ids queried above.
            Assert.Equal(new[] { "钢铁", "能源", "宏观", "农业", "海关" }, directory.Content.Select(d => d.Name));
            Assert.Equal(new[] { 11L, 12L }, directory.Content[0].CategoryInfoList.Select(c => c.Id));
        }

        [Fact]
        public void ExtractValuesBetweenTwoDates()
        {
            CachesClass.IndicatorsItems = null;
            var result = Extract("2024-01-03", "2024-01-04", "S0001");
            Assert.True(result.IsSucceed);
            // The range 3 to 4 January gives two values, in date order.
            Assert.Equal(new[] { "3960", "3940" }, result.Content.Single().ListdcData.Select(v => v.DataValue));
            Assert.Equal("元/吨", result.Content.Single().IndexUnit);
        }

        [Fact]
        public void ExtractionRules()
        {
            CachesClass.IndicatorsItems = null;
            // A0001 is refused for lacking the right, and E0001 because the right has expired.
            Assert.Equal("您没有开通相关权限，请联系客服!", Extract("", "", "A0001").Message);
            Assert.Equal("您的权限已经过期，请联系客服!", Extract("", "", "E0001").Message);

            Assert.True(Extract("2024-01-01", "2024-01-31", "S0101").IsSucceed);
            string address = global::Protocol.Consts.HttpServerIp;
            // FreePort hands back a port it has just released, so nothing listens there and any
            // request to the server fails.
            global::Protocol.Consts.HttpServerIp = "http://127.0.0.1:" + StandInFixture.FreePort() + "/";
            try
            {
                // Served again from the cache: the server is out of reach.
                var again = Extract("2024-01-01", "2024-01-31", "S0101");
                Assert.True(again.IsSucceed);
                Assert.Equal(4, again.Content.Single().ListdcData.Count);
            }
            finally
            {
                // Restored in finally so later tests in the collection still reach the server.
                global::Protocol.Consts.HttpServerIp = address;
            }
        }

        [Fact]
        public void ExtractCountGoesDownByAnExtraction()
        {
            var before = Run<ResultModel<IndicatorsExtractCountModel>>(new ExtractIndicatorsCountManager());
            CachesClass.IndicatorsItems = null;
            Assert.True(Extract("", "", "S0002").IsSucceed);
            var after = Run<ResultModel<IndicatorsExtractCountModel>>(new ExtractIndicatorsCountManager());
            // Extracting S0002 once lowers the count by exactly one.
            Assert.Equal(before.Content.Count - 1, after.Content.Count);
            Assert.Equal(1001, after.Content.UserLimitList.Single().UserId);
        }

        [Fact]
        public void MacroSpecial()
        {
            // The report id is looked up by name from MacroSubjectCaches rather than written in.
            // The ids 020706 and 020707 are expected to be refused as expired and as not granted.
            string reportId = MacroSubjectCaches.MacroCategoryModelItems.First(m => m.Name == "价格指数内外联系").ReportId;
            var result = Run<ResultModel<DCSpecial>>(new GetMacroManager(), reportId);
            Assert.True(result.IsSucceed);
            Assert.Equal("价格指数", result.Content.Name);
            Assert.Equal("您的权限已经过期，请联系客服!", Run<ResultModel<DCSpecial>>(new GetMacroManager(), "020706").Message);
            Assert.Equal("您没有开通相关权限，请联系客服!", Run<ResultModel<DCSpecial>>(new GetMacroManager(), "020707").Message);
        }

        [Fact]
        public void TemplateBackedUpComesBack()
        {
            var template = new byte[] { 1, 2, 3, 4, 5 };
            // Passing a byte array uploads the template. Calling with no parameters fetches it
            // back, and the result should equal the bytes sent and have a positive LastAccess.
            Assert.True(Run<ResultModel>(new OperateTempManager(), template).IsSucceed);
            var back = Run<ResultModel<TempSyncModel>>(new OperateTempManager());
            Assert.Equal(template, back.Content.FileContent);
            Assert.True(back.Content.LastAccess > 0);
        }
    }
}
