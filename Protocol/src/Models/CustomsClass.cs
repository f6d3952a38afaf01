/*
 * Binary-serializable holder of breed lists keyed by string; CustmosHelper converts it to and from
 * CustomsDicModel.
 */
using System;
using System.Collections.Generic;

namespace Protocol.Models
{
    /// <summary>
    /// 品类-海关类别字典，与 CustomsScode 一样可二进制序列化到本地文件
    /// </summary>
    [Serializable]
    public class CustomsClass
    {
        public Dictionary<string, List<CustomsBreed>> dicDCBreedClass
        {
            get;
            set;
        }
    }
}
