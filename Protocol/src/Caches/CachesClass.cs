/*
 * Holds process-wide state in static members: the logged-in user, indicator data, news directory
 * entries, hot search words and a fixed module id. Each property is a plain get/set over its
 * backing field, with no locking or lazy loading. Each list stays null until some caller assigns
 * it.
 */
using System.Collections.Generic;
using Communication.Protocol;
using Protocol.Models;
using Protocol.Managers;
using Communication.DataModels;
using Protocol.Common;

namespace Protocol.Caches
{
    /// <summary>
    /// 描述: 缓存Caches
    /// </summary>
    public class CachesClass
    {
        private static UserCacheModel _loginInfo;
        /// <summary>
        /// 钢材模块Id
        /// </summary>
        public static string SteelModuleId = "1";
        /// <summary>
        /// 登录信息
        /// </summary>
        public static UserCacheModel LoginInfo
        {
            get { return CachesClass._loginInfo; }
            set { CachesClass._loginInfo = value; }
        }

        private static List<IndicatorsDataCacheModel> _items;
        /// <summary>
        /// 所有天下指标数据
        /// </summary>
        public static List<IndicatorsDataCacheModel> IndicatorsItems
        {
            get { return CachesClass._items; }
            set { CachesClass._items = value; }
        }

        private static List<DCDirectory> _dCDirectory;

        /// <summary>
        /// 所有快讯数据
        /// </summary>
        public static List<DCDirectory> DcDirectoryList
        {
            get { return CachesClass._dCDirectory; }
            set { CachesClass._dCDirectory = value; }
        }


        private static List<string> _hotSearchList;
        /// <summary>
        /// 搜索热词
        /// </summary>
        public static List<string> HotSearchList
        {
            get { return CachesClass._hotSearchList; }
            set { CachesClass._hotSearchList = value; }
        }
    }
}
