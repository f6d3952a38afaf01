/*
 * Serializable containers for base lookup lists, marked Serializable so they can be written to
 * local storage as they are. CustomsBaseDic groups four lists, and CustomCountry pairs a country
 * code with a country name. Every property is an auto-property with no validation, and each list
 * stays null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace Protocol.Models
{
    /// <summary>
    /// 无需排列组合，不用优化存储的数据，则直接用原本的对象序列化到本地
    /// </summary>
    [Serializable]
    public class CustomsBaseDic
    {
        /// <summary>
        ///国家地址列表
        /// </summary>
        public List<CustomCountry> listDCCountry
        {
            get;
            set;
        }
        /// <summary>
        ///口岸地址列表
        /// </summary>
        public List<Custom> listDCCustoms
        {
            get;
            set;
        }
        /// <summary>
        ///省份地址列表
        /// </summary>
        public List<CustomProvince> listDCProvince
        {
            get;
            set;
        }

        /// <summary>
        /// This list has no descriptive doc comment and, like the others, starts as null.
        /// </summary>
        public List<CustomTrade> listDCTrade
        {
            get;
            set;
        }
    }

    [Serializable]
    public class CustomCountry
    {
        /// <summary>
        /// 国家代号
        /// </summary>
        public string CountryCode
        {
            get;
            set;
        }
        /// <summary>
        /// 国家名称
        /// </summary>
        public string CountryName
        {
            get;
            set;
        }
    }
}
