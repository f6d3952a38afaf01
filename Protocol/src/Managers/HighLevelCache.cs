/*
 * Collects the frames of multi-frame packets in a process-wide static map from packet ID to a map
 * of frame sequence number to frame bytes, so a packet can be gathered piece by piece and joined
 * afterwards. Every method takes the same lock, so individual calls run one at a time. The inner
 * dictionaries returned by Get and stored by Add are shared references, not copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Protocol.Managers
{
    public static class HighLevelCache
    {
        private static object SyncRoot = new object();

        private static Dictionary<uint, Dictionary<ushort, List<byte>>> cacheDic = new Dictionary<uint, Dictionary<ushort, List<byte>>>();

        public static Dictionary<ushort, List<byte>> Get(uint PacketID)
        {
            lock (SyncRoot)
            {
                if (cacheDic.ContainsKey(PacketID))
                {
                    // Returns the stored dictionary itself; later AddFrame or Remove calls for
                    // this ID act on the same object.
                    return cacheDic[PacketID];
                }
                else
                {
                    return null;
                }
            }
        }

        public static void Add(uint PacketID, Dictionary<ushort, List<byte>> FramesDic)
        {
            lock (SyncRoot)
            {
                if (cacheDic.ContainsKey(PacketID))
                {
                    // An existing entry for the ID is replaced wholesale, discarding the frames
                    // collected so far.
                    cacheDic[PacketID] = FramesDic;
                }
                else
                {
                    cacheDic.Add(PacketID, FramesDic);
                }
            }
        }

        public static void Remove(uint PacketID)
        {
            lock (SyncRoot)
            {
                if (cacheDic.ContainsKey(PacketID))
                {
                    Dictionary<ushort, List<byte>> Dic = cacheDic[PacketID];
                    // The inner dictionary is emptied before removal, so a reference obtained
                    // earlier from Get also becomes empty.
                    Dic.Clear();
                    cacheDic.Remove(PacketID);
                }
            }
        }

        public static void AddFrame(uint PacketID, ushort FrameSeq, List<byte> FrameData)
        {
            lock (SyncRoot)
            {
                if (!cacheDic.ContainsKey(PacketID))
                {
                    cacheDic.Add(PacketID, new Dictionary<ushort, List<byte>>());
                }

                Dictionary<ushort, List<byte>> FramesDic = cacheDic[PacketID];

                if (FramesDic.ContainsKey(FrameSeq))
                {
                    // A repeated sequence number overwrites the earlier frame, so a resent frame
                    // does not duplicate its bytes.
                    FramesDic[FrameSeq] = FrameData;
                }
                else
                {
                    FramesDic.Add(FrameSeq, FrameData);
                }
            }
        }

        public static List<byte> GetPacketData(uint PacketID)
        {
            List<byte> PacketData = null;

            lock (SyncRoot)
            {
                if (cacheDic.ContainsKey(PacketID))
                {
                    PacketData = new List<byte>();

                    Dictionary<ushort, List<byte>> FramesDic = cacheDic[PacketID];
                    List<ushort> FrameSeqList = FramesDic.Keys.ToList<ushort>();
                    // Frames are joined in ascending sequence order regardless of arrival order:
                    // frames 2, 0, 1 holding [C], [A], [B] give [A, B, C]. Gaps are not detected,
                    // so frames 0 and 2 alone are simply concatenated.
                    FrameSeqList.Sort();

                    foreach (ushort FrameSeq in FrameSeqList)
                    {
                        PacketData.AddRange(FramesDic[FrameSeq]);
                    }
                }
            }

            // Null for an unknown ID, and an empty list for a known ID with no frames.
            return PacketData;
        }

        public static int GetFrameCount(uint PacketID)
        {
            lock (SyncRoot)
            {
                if (cacheDic.ContainsKey(PacketID))
                {
                    // Counts distinct sequence numbers, since duplicates overwrite one another.
                    return cacheDic[PacketID].Keys.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

    }

}
