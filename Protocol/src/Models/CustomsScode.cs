/*
 * Serializable containers for breed lookup data. CustomsScode maps a string key to a list of
 * CustomsBreed. Each CustomsBreed holds a breed code, a name, an integer priority and an HS code.
 * All members are auto-properties with no validation.
 */
using Communication.DataModels;
using System;
using System.Collections.Generic;

namespace Protocol.Models
{
    [Serializable]
    public class CustomsScode
    {
        public Dictionary<string, List<CustomsBreed>> dicDCBreed
        {
            get;
            set;
        }
    }

    [Serializable]
    public class CustomsBreed
    {
        /// <summary>
        /// 品种编码
        /// </summary>
        public string BreedCode
        {
            get;
            set;
        }
        /// <summary>
        /// 品种名称
        /// </summary>
        public string BreedName
        {
            get;
            set;
        }
        /// <summary>
        /// 优先级
        /// </summary>
        public int Priority
        {
            get;
            set;
        }
        /// <summary>
        /// 海关编码
        /// </summary>
        public string HSCode
        {
            get;
            set;
        }
    }
}
