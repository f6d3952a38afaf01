/*
 * A plain holder pairing a list of DCCategoryInfo with a list of DCIndexInfo, with no logic of its
 * own. Both lists stay null until assigned.
 */
using Communication.DataModels;
using System.Collections.Generic;

namespace Protocol.Models
{
    public class CategoryAndIndicatorsProtocolModel
    {
        private List<DCCategoryInfo> dcCategoryInfoList;

        public List<DCCategoryInfo> DCCategoryInfoList
        {
            get { return dcCategoryInfoList; }
            set { dcCategoryInfoList = value; }
        }

        private List<DCIndexInfo> dcIndexInfoList;
        public List<DCIndexInfo> DCIndexInfoList
        {
            get { return dcIndexInfoList; }
            set { dcIndexInfoList = value; }
        }
    }
}
