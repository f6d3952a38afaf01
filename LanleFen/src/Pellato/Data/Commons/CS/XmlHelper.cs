/*
 * Deserializes an XML string into T with XmlSerializer. DTDs are skipped and no external resource
 * is resolved.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Pellato.Data.Commons.CS
{
    /// <summary>
    /// Xml反序列化助手类
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// xml字符串转化成对象
        /// </summary>
        public static T StringToObject<T>(string strXml) where T : class
        {
            XmlSerializer xSer = new XmlSerializer(typeof(T));
            using (var sr = new StringReader(strXml))
            {
                // A root that is not a T gives null through the as cast. Malformed XML throws
                // InvalidOperationException.
                return xSer.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null })) as T;
            }
        }
    }
}
