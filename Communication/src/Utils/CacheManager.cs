/*
 * A process-wide static cache of byte lists keyed by a request packet's Identifer. Add stores or
 * replaces an entry, Pop reads one without removing it, Remove deletes one and Purge clears all.
 * The dictionary is shared static state with no locking.
 */
using System;
using System.Collections.Generic;
using Communication.Protocol;
using Communication.Packets.Base;

namespace Communication.Utils
{
    /// <summary>
    /// 缓存管理器
    /// </summary>
    public class CacheManager
    {
        /// <summary>
        /// 清除所有缓存
        /// </summary>
        public static void Purge()
        {
            CacheDic.Clear();
        }
        /// <summary>
        /// 缓存字典
        /// </summary>
        private static Dictionary<uint, List<byte>> CacheDic = new Dictionary<uint, List<byte>>();
        /// <summary>
        /// 缓存数据包
        /// </summary>
        /// <param name="RequestPacket">请求的数据包，以Identifier作为缓存的key</param>
        public static void Add(DCPacket RequestPacket,List<byte> Data)
        {
            UInt32 PacketIdentifier = RequestPacket.Identifer;
            if (CacheDic.ContainsKey(PacketIdentifier))
            {
                // A duplicate identifier replaces the previously cached list.
                CacheDic[PacketIdentifier] = Data;
            }
            else
            {
                CacheDic.Add(PacketIdentifier, Data);
            }
            //end if
        }//end function
        /// <summary>
        /// 从缓存中移除数据包
        /// </summary>
        public static void Remove(UInt32 Key)
        {
            // An absent key is ignored.
            if (CacheDic.ContainsKey(Key)) CacheDic.Remove(Key);
        }
        /// <summary>
        /// 从缓存中获取匹配相应数据包的分组，如果不存在，则返回一个空集合
        /// </summary>
        public static List<byte> Pop(UInt32 Key)
        {
            // Returns the stored list instance itself and leaves it in the cache; an absent key
            // yields a new empty list.
            if(CacheDic.ContainsKey(Key)) return CacheDic[Key];
            return new List<byte>();
        }
    }//end class
}
