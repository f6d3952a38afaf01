/*
 * Turns an object graph into bytes with BinaryFormatter and back. Every type in the graph must be
 * marked serializable, and the cast throws InvalidCastException when the result is not a T.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Pellato.Data.Commons.Helper
{
    /// <summary>
    /// 对象二进制序列化
    /// </summary>
    public class ObjectSerializationService
    {
        public static byte[] SerializeToByteArray(object obj)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, obj);
                // ToArray copies only the bytes written, not the stream's spare capacity.
                return stream.ToArray();
            }
        }

        public static T DeserializeToObject<T>(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}
