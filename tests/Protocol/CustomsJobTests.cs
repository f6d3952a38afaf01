/*
 * Checks the customs caches and managers against the data served by the shared fixture's server,
 * logging in as alice before each test. Most tests read a cache directly. The others call a
 * manager's Excute and capture the result in the callback, reading it right after the call
 * returns. One test recomputes the growth row from raw rows in the server's store, and the last
 * switches accounts to check two refusal messages.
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
    public class CustomsJobTests
    {
        /// <summary>
        /// Kept so a test can reach the server's store and work out expected figures from the raw
        /// rows.
        /// </summary>
        readonly StandInFixture standIn;

        public CustomsJobTests(StandInFixture standIn)
        {
            this.standIn = standIn;
            // xUnit builds a new instance for each test, so every test starts logged in as alice,
            // even after SearchRefused has switched to another account.
            StandInFixture.Login("alice", "alice-pw");
        }

        /// <summary>
        /// Builds a search grouped by country code for breed code 2601, between two months written
        /// as strings such as 202402.
        /// </summary>
        static DCCustomsParameter IronOre(string start, string end)
        {
            return new DCCustomsParameter { SearcheGroup = SearchCustomsGroup.CountryCode, StarDate = start, EndDate = end, BreedCode = "2601" };
        }

        [Fact]
        public void TimeStamp()
        {
            var stamp = CustomsCaches.GetServiceTimeStamp();
            Assert.Equal(20240301, stamp.LastAccess);
            Assert.Equal("3", stamp.Field_1);
        }

        [Fact]
        public void CodesIndentedByDepth()
        {
            var scode = CustomsCaches.GetCustomsScode();
            // A child breed is expected under its parent's two-digit key, indented by two spaces.
            Assert.Equal(new[] { "铁矿砂", "  未烧结铁矿砂" }, scode.dicDCBreed["26"].Select(b => b.BreedName));
        }

        [Fact]
        public void Classes()
        {
            var classes = CustomsCaches.GetCustomsClass();
            Assert.Equal(new[] { "矿石", "钢材" }, classes.dicDCBreedClass.Keys.OrderBy(k => k));
            Assert.Equal("72139100", classes.dicDCBreedClass["钢材"].Single().BreedCode);
        }

        [Fact]
        public void BaseListsWithPlaceholdersAndProvincePrefixes()
        {
            var lists = CustomsCaches.GetCustomsBase();
            // The country, customs, province and trade lists each begin with a placeholder entry,
            // so the real entries start at index 1, as the province check below relies on.
            Assert.Equal(new[] { "请选择", "澳大利亚", "巴西" }, lists.listDCCountry.Select(c => c.CountryName));
            Assert.Equal(new[] { "", "2200", "4200" }, lists.listDCCustoms.Select(c => c.CustomsCode));
            Assert.Equal(new[] { "", "31", "37" }, lists.listDCProvince.Select(p => p.ProvinceCode));
            Assert.Equal("上海", lists.listDCProvince[1].ProvinceName);
            Assert.Equal("请选择", lists.listDCTrade[0].TradeName);
        }

        [Fact]
        public void LastFileDate()
        {
            ResultModel<string> result = null;
            // This manager takes null parameters and hands its result to the callback, which casts
            // it to ResultModel<string>.
            new GetCustomLastFileDateManager().Excute(null, r => result = (ResultModel<string>)r);
            Assert.True(result.IsSucceed);
            Assert.Equal("202402", result.Content);
        }

        [Fact]
        public void DictionaryAndExtractDate()
        {
            ResultModel<CustomsDicModel> dic = null;
            // Passing the string "Dic" asks for the dictionary rather than a search. The province
            // count of 3 includes the placeholder seen in the base lists.
            new GetCustomsDataManager().Excute(new object[] { "Dic" }, r => dic = (ResultModel<CustomsDicModel>)r);
            Assert.Equal(2, dic.Content.dicDCBreed.Count);
            Assert.Equal(2, dic.Content.dicDCBreedClass.Count);
            Assert.Equal(3, dic.Content.listDCProvince.Count);
            Assert.Equal(2, dic.Content.listDCTrade.Count);
            // The extract date is read from the cache once the dictionary call has run.
            Assert.False(string.IsNullOrEmpty(CustomsCaches.GetCustomsDate().dateTime));
        }

        [Fact]
        public void SearchRowsPerCountry()
        {
            var rows = CustomsCaches.GetCustomsData(IronOre("202402", "202402"));
            var australia = rows.Single(r => r.FieldCode == "AU");
            Assert.Equal("澳大利亚", australia.Field);
            // Quantities carry thousands separators and their unit in brackets, while Money has
            // separators only.
            Assert.Equal("1,700(千克)", australia.Num);
            Assert.Equal("194,000", australia.Money);
            Assert.Equal("2,700(千克)", australia.Cnum);
        }

        [Fact]
        public void JanuarySearchGrowsAgainstDecember()
        {
            var rows = CustomsCaches.GetCustomsData(IronOre("202401", "202401"));
            // For a one-month search, the last two rows are the total and then the growth against
            // the previous month.
            Assert.Equal("合计", rows[rows.Count - 2].Field);
            Assert.Equal("于上月比增长率", rows.Last().Field);

            var ironOre = standIn.Server.Store.Customs.Rows.Where(r => r.BreedCode.StartsWith("2601")).ToList();
            decimal january = ironOre.Where(r => r.Month == "202401").Sum(r => r.Money);
            decimal december = ironOre.Where(r => r.Month == "202312").Sum(r => r.Money);
            // Expected growth is (January − December) / December × 100, formatted with three
            // decimals and a percent sign, over store rows whose breed code starts with 2601. For
            // example, 110 against 100 gives 10.000%.
            Assert.Equal(((double)(january - december) / (double)december * 100).ToString("0.000") + "%", rows.Last().Money);
            // The total's quantity carries its unit, as the country lines do.
            decimal januaryNum = ironOre.Where(r => r.Month == "202401").Sum(r => r.Num);
            decimal decemberNum = ironOre.Where(r => r.Month == "202312").Sum(r => r.Num);
            // The growth row's Num uses the same formula over quantities.
            Assert.Equal(((double)(januaryNum - decemberNum) / (double)decemberNum * 100).ToString("0.000") + "%", rows.Last().Num);
        }

        [Fact]
        public void SearchRefused()
        {
            ResultModel<List<DCCustomsData>> result = null;
            // guest and frank get different messages for the same search. The first is refused for
            // lacking the right, the second because the right has lapsed.
            StandInFixture.Login("guest", "guest-pw");
            new GetCustomsDataManager().Excute(new object[] { IronOre("202401", "202402") }, r => result = (ResultModel<List<DCCustomsData>>)r);
            Assert.Equal("您没有开通相关权限，请联系客服!", result.Message);
            StandInFixture.Login("frank", "frank-pw");
            new GetCustomsDataManager().Excute(new object[] { IronOre("202401", "202402") }, r => result = (ResultModel<List<DCCustomsData>>)r);
            Assert.Equal("您的权限已经过期，请联系客服!", result.Message);
        }
    }
}
