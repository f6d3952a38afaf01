/*
 * Round-trips one request and one response from each packet family: Coal, Steel, Futures, Info,
 * ListedCompany and Abroad. A packet is built with its sending constructor, turned into bytes with
 * ToBinary, and read back with the byte[] constructor; the fields read back are then compared with
 * the values given. This catches a field that is written but not read, or read in the wrong order.
 * The last test builds replies directly, without a round-trip, and checks the command each one
 * carries.
 */
using System.Collections.Generic;
using Communication.DataModels;
using Communication.Packets.Abroad;
using Communication.Packets.Coal;
using Communication.Packets.Futures;
using Communication.Packets.Info;
using Communication.Packets.ListedCompany;
using Communication.Packets.Steel;
using Communication.Packets.User;
using Communication.Protocol;
using Xunit;

namespace Tests.Communication
{
    /// <summary>
    /// Each family: a request and a response built by the sending constructor and read back by the byte[] one.
    /// </summary>
    public class PacketFamilyTests
    {
        /// <summary>
        /// One limit row is enough to check that a list of DCUserLimit items in the Abroad response
        /// survives the round-trip.
        /// </summary>
        static List<DCUserLimit> Limits()
        {
            return new List<DCUserLimit> { new DCUserLimit { UserId = 5, DeviceCode = "dev", TimeInterval = "1h" } };
        }

        [Fact]
        public void Coal()
        {
            // The inner packet is built and serialized, and the outer constructor parses those
            // bytes; only the parsed packet's fields are checked.
            var req = new DCPacketGetCoalIndexDataRequest(new DCPacketGetCoalIndexDataRequest(DCLanguage.CHS, DCUserType.User, 3, "c1", "2020-01-01", "2020-02-01").ToBinary());
            Assert.Equal("c1", req.Id);
            Assert.Equal("2020-01-01", req.StartDate);
            Assert.Equal("2020-02-01", req.EndDate);
            // Only the nested data object's Name is checked, which shows that a whole
            // DCCoalIndexData survives inside the response.
            var resp = new DCPacketGetCoalIndexDataResponse(new DCPacketGetCoalIndexDataResponse(DCResultCode.Success, new DCCoalIndexData { Id = "c1", Name = "coal" }).ToBinary());
            Assert.Equal("coal", resp.CoalIndexData.Name);
            // A list left out keeps its place, so the lists after it are read as themselves.
            var search = new DCPacketSearchCoalPriceResponse(new DCPacketSearchCoalPriceResponse(DCResultCode.Success, null,
                new List<DCIndexContent> { new DCIndexContent { IndexCode = "content" } }, new List<DCIndexInfo> { new DCIndexInfo { IndexCode = "info" } }).ToBinary());
            Assert.Null(search.PriceAnalysis);
            Assert.Equal("info", search.IndexInfoList[0].IndexCode);
            // The constructor takes the content list before the info list, while the read-back
            // fields are checked by name, so a swap in either direction would fail one of these
            // two asserts.
            Assert.Equal("content", search.IndexContent[0].IndexCode);
        }

        [Fact]
        public void Steel()
        {
            var req = new DCPacketGetSteelIndexDataRequest(new DCPacketGetSteelIndexDataRequest(DCLanguage.CHS, DCUserType.User, 3, "s1", "2020-01-01", "2020-02-01").ToBinary());
            Assert.Equal("s1", req.Id);
            Assert.Equal("2020-02-01", req.EndDate);
            // PermissionDenyed is sent with an empty data object, to check that a result other
            // than Success still round-trips.
            var resp = new DCPacketGetSteelIndexDataResponse(new DCPacketGetSteelIndexDataResponse(DCResultCode.PermissionDenyed, new DCSteelIndexData()).ToBinary());
            Assert.Equal(DCResultCode.PermissionDenyed, resp.ResultCode);
        }

        [Fact]
        public void Futures()
        {
            // The true flag is checked after reading back, so a SubColumn that was dropped or read
            // as false would fail.
            var req = new DCPacketGetFuturesColumnRequest(new DCPacketGetFuturesColumnRequest(DCLanguage.CHS, "f1", true).ToBinary());
            Assert.Equal("f1", req.Id);
            Assert.True(req.SubColumn);
            var columns = new List<DCFuturesColumns> { new DCFuturesColumns { Id = "f2", Name = "rebar", Description = "d" } };
            // ParentId is given after the list, and it is read back beside the column list.
            var resp = new DCPacketGetFuturesColumnResponse(new DCPacketGetFuturesColumnResponse(DCResultCode.Success, columns, "f1").ToBinary());
            Assert.Equal("f1", resp.ParentId);
            Assert.Equal("rebar", resp.DCFutureColumnsList[0].Name);
            var index = new DCPacketGetFuturesIndexResponse(new DCPacketGetFuturesIndexResponse(DCResultCode.Success, new List<DCIndexInfo>(),
                new List<DCIndexContent> { new DCIndexContent { IndexCode = "content" } }).ToBinary());
            // An empty info list comes back as an empty list, not null, and the content list after
            // it still reads correctly.
            Assert.Empty(index.DCIndexInfoList);
            Assert.Equal("content", index.DCIndexContentList[0].IndexCode);
        }

        [Fact]
        public void Info()
        {
            var req = new DCPacketGetChannelRequest(new DCPacketGetChannelRequest(DCLanguage.CHS, "ch").ToBinary());
            Assert.Equal("ch", req.Id);
            var channels = new List<DCChannel> { new DCChannel { Id = "c2", Name = "news", Description = "d", Priority = 2 } };
            var resp = new DCPacketGetChannelResponse(new DCPacketGetChannelResponse(DCResultCode.Success, channels, "ch").ToBinary());
            Assert.Equal("ch", resp.ParentId);
            Assert.Equal("news", resp.DCChannelList[0].Name);
            // Priority is an int field inside each channel, so this checks numbers as well as
            // strings in the list items.
            Assert.Equal(2, resp.DCChannelList[0].Priority);
        }

        [Fact]
        public void ListedCompany()
        {
            var req = new DCPacketGetIndustryRequest(new DCPacketGetIndustryRequest(DCLanguage.CHS, DCUserType.User, 8).ToBinary());
            // The request's command is read from the bytes, which shows that the byte[]
            // constructor restores the header as well as the body.
            Assert.Equal(DCProtocolCommand.GetIndustry, req.Command);
            // An industry carries its own list of companies, so this checks a list nested inside a
            // list item.
            var industry = new List<DCIndustry> { new DCIndustry { Id = "i", Name = "steel", Priority = 1, CompanyList = new List<Company> { new Company { Id = 4, Name = "co" } } } };
            var resp = new DCPacketGetIndustryResponse(new DCPacketGetIndustryResponse(DCResultCode.Success, industry).ToBinary());
            Assert.Equal("steel", resp.Industry[0].Name);
            Assert.Equal("co", resp.Industry[0].CompanyList[0].Name);
        }

        [Fact]
        public void Abroad()
        {
            // ENU is used here, unlike the CHS used by the other families.
            var req = new DCPacketEnGetExtractNumRequest(new DCPacketEnGetExtractNumRequest(DCLanguage.ENU, DCUserType.User, 9).ToBinary());
            Assert.Equal(DCProtocolCommand.EnGetExtractNum, req.Command);
            // The numbers 4 and 5 and the string "t" fill separate fields, so a mix-up between
            // them shows up in the asserts below.
            var resp = new DCPacketEnGetExtractNumResponse(new DCPacketEnGetExtractNumResponse(DCResultCode.Success, 4, "t", 5, Limits()).ToBinary());
            Assert.Equal(4, resp.ExtractNum);
            Assert.Equal("t", resp.DateTimeString);
            Assert.Equal(5, resp.UserLimitList[0].UserId);
        }

        [Fact]
        public void RepliesCarryTheCommandTheyAnswer()
        {
            // Reply constructors get no request, so the command must come from the reply type
            // itself; each assert names the command that reply answers.
            Assert.Equal(DCProtocolCommand.NewLogin, new DCPacketNewLoginResponse(DCResultCode.Success, 1, DCUserType.User, "", "", "", DCGender.Male,
                "", "", "", "", "", "", "", "", "", 0, 0, "", "", "", "", "", "", "", new List<ProtocolUserRights>()).Command);
            Assert.Equal(DCProtocolCommand.GetCheckCode, new DCPacketGetCheckCodeResponse(DCResultCode.Success, DCLanguage.CHS, 1, "1234").Command);
            Assert.Equal(DCProtocolCommand.GetHotSearchList, new DCPacketGetHotSearchResponse(DCResultCode.Success, new List<DCHotSearch>()).Command);
            Assert.Equal(DCProtocolCommand.EnLogin, new DCPacketEnLoginResponse(DCResultCode.AccountLocked, DCUserType.User).Command);
            Assert.Equal(DCProtocolCommand.EnExtractIndexes, new DCPacketEnExtractIndexesResponse(DCResultCode.Success, new List<DCIndexContent>(), true).Command);
        }
    }
}
