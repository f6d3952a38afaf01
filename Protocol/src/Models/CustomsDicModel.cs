/*
 * Holds a set of lookup data from the shared data-model types: two dictionaries that map a string
 * key to lists of DCBreed, plus country, customs, province and trade lists, a string Field_1 and a
 * long LastAccess. Every property is a plain get/set over a private field with no checks, so all
 * of them start as null or zero. Unlike CustomsBaseDic and CustomsScode, this class is not marked
 * Serializable.
 */
using Communication.DataModels;
using System.Collections.Generic;


namespace Protocol.Models
{
    //进出口数据本地缓存包装类
    public class CustomsDicModel
    {

        /// <summary>
        /// Each key maps to a list of breeds. The key's meaning is set by whatever fills the
        /// dictionary, not by this class.
        /// </summary>
        private Dictionary<string, List<DCBreed>> _dicDCBreed;
        //基础品种字典循环组装
        public Dictionary<string, List<DCBreed>> dicDCBreed
        {
            get { return _dicDCBreed; }
            set { _dicDCBreed = value; }
        }
        private Dictionary<string, List<DCBreed>> _dicDCBreedClass;
        /// <summary>
        /// 品种属性
        /// </summary>
        public Dictionary<string, List<DCBreed>> dicDCBreedClass
        {
            get { return _dicDCBreedClass; }
            set { _dicDCBreedClass = value; }
        }

        private List<DCCountry> _listDCCountry;
        /// <summary>
        ///国家地址列表
        /// </summary>
        public List<DCCountry> listDCCountry
        {
            get { return _listDCCountry; }
            set { _listDCCountry = value; }
        }

        private List<DCCustoms> _listDCCustoms;
        /// <summary>
        ///口岸地址列表
        /// </summary>
        public List<DCCustoms> listDCCustoms
        {
            get { return _listDCCustoms; }
            set { _listDCCustoms = value; }
        }

        private List<DCProvince> _listDCProvince;
        /// <summary>
        ///省份地址列表
        /// </summary>
        public List<DCProvince> listDCProvince
        {
            get { return _listDCProvince; }
            set { _listDCProvince = value; }
        }

        private List<DCTrade> _listDCTrade;
        public List<DCTrade> listDCTrade
        {
            get { return _listDCTrade; }
            set { _listDCTrade = value; }
        }

        /// <summary>
        /// A free string field with no doc comment and no logic attached.
        /// </summary>
        private string _Field_1;
        public string Field_1
        {
            get { return _Field_1; }
            set { _Field_1 = value; }
        }

        /// <summary>
        /// The value is a long and its unit is not defined in this class. It is zero until set.
        /// </summary>
        private long _LastAccess;
        /// <summary>
        /// 索引最后一次修改时间
        /// </summary>
        public long LastAccess
        {
            get { return _LastAccess; }
            set { _LastAccess = value; }
        }


    }
}
