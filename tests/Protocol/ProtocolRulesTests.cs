using System;
using System.Collections.Generic;
using System.Linq;
using Communication.DataModels;
using Communication.Packets.User;
using Communication.Protocol;
using Pellato.Data.Models;
using Protocol.Common;
using Protocol.Managers;
using Protocol.Models;
using Xunit;

namespace Tests.Protocol
{
    public class ProtocolRulesTests
    {
        [Fact]
        public void HighLevelCachePutsFramesBackInOrder()
        {
            uint id = 4242;
            HighLevelCache.AddFrame(id, 2, new List<byte> { 5, 6 });
            HighLevelCache.AddFrame(id, 0, new List<byte> { 1, 2 });
            HighLevelCache.AddFrame(id, 1, new List<byte> { 3, 4 });
            Assert.Equal(3, HighLevelCache.GetFrameCount(id));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, HighLevelCache.GetPacketData(id).ToArray());
            HighLevelCache.Remove(id);
            Assert.Equal(0, HighLevelCache.GetFrameCount(id));
        }

        [Fact]
        public void CacheFreshnessWindow()
        {
            Assert.False(CachesTimeOutHelper.IsTimeOut(DateTime.Now.AddMinutes(-5)));
            Assert.True(CachesTimeOutHelper.IsTimeOut(DateTime.Now.AddMinutes(-70)));
        }

        [Fact]
        public void CustomsScodeConvertsBackWithoutLoss()
        {
            var model = new CustomsDicModel
            {
                dicDCBreed = new Dictionary<string, List<DCBreed>>
                {
                    { "01", new List<DCBreed> { new DCBreed { BreedCode = "0101", BreedName = "live horses", Priority = 3, HSCode = "01012100" } } },
                },
            };
            var back = CustmosHelper.ConvertToCustomsDicModel(new CustomsDicModel(), CustmosHelper.ConvertToCustomsBreeds(model));
            var breed = back.dicDCBreed["01"].Single();
            Assert.Equal("0101", breed.BreedCode);
            Assert.Equal("live horses", breed.BreedName);
            Assert.Equal(3, breed.Priority);
            Assert.Equal("01012100", breed.HSCode);
        }

        [Fact]
        public void NewLoginRequestRoundTrips()
        {
            var read = new DCPacketNewLoginRequest(new DCPacketNewLoginRequest(DCLanguage.Chinese, "alice", "pw", "HW", "127.0.0.1").ToBinary());
            Assert.Equal(DCProtocolCommand.NewLogin, read.Command);
            Assert.Equal("alice", read.UserName);
            Assert.Equal("pw", read.Password);
            Assert.Equal("HW", read.MachineKey);
            Assert.Equal("127.0.0.1", read.IpAddress);
        }
    }
}
