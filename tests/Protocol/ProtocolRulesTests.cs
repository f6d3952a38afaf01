/*
 * Checks two helpers that need no server: HighLevelCache putting one packet's frames back together
 * by frame index, and the freshness window of CachesTimeOutHelper.
 */
using System;
using System.Collections.Generic;
using Protocol.Common;
using Protocol.Managers;
using Xunit;

namespace Tests.Protocol
{
    public class ProtocolRulesTests
    {
        [Fact]
        public void HighLevelCachePutsFramesBackInOrder()
        {
            uint id = 4242;
            // Frames are added out of order, and GetPacketData joins them by index 0, 1, 2 to give
            // bytes 1 to 6.
            HighLevelCache.AddFrame(id, 2, new List<byte> { 5, 6 });
            HighLevelCache.AddFrame(id, 0, new List<byte> { 1, 2 });
            HighLevelCache.AddFrame(id, 1, new List<byte> { 3, 4 });
            Assert.Equal(3, HighLevelCache.GetFrameCount(id));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, HighLevelCache.GetPacketData(id).ToArray());
            // Remove drops every frame of the id, so the count falls back to 0.
            HighLevelCache.Remove(id);
            Assert.Equal(0, HighLevelCache.GetFrameCount(id));
        }

        [Fact]
        public void CacheFreshnessWindow()
        {
            // A value five minutes old is still fresh and one seventy minutes old has timed out,
            // so the cut-off lies between them.
            Assert.False(CachesTimeOutHelper.IsTimeOut(DateTime.Now.AddMinutes(-5)));
            Assert.True(CachesTimeOutHelper.IsTimeOut(DateTime.Now.AddMinutes(-70)));
        }
    }
}
