using Newtonsoft.Json;

namespace Pellato.Helper
{
    /// <summary>
    /// JSON 序列化帮助类
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// 对象转JSON字符串
        /// </summary>
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// JSON字符串转对象
        /// </summary>
        public static T FromJsonTo<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
