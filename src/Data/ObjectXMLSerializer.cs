using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenvaTia.Data
{
    public enum SerializedFormat
    {
        Binary
    }

    /// <summary>
    /// Reads and writes an object to a file in the given format.
    /// </summary>
    public static class ObjectXMLSerializer<T> where T : class
    {
        public static T Load(string path, SerializedFormat format)
        {
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return (T)new BinaryFormatter().Deserialize(fs);
            }
        }

        public static void Save(T obj, string path, SerializedFormat format)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                new BinaryFormatter().Serialize(fs, obj);
            }
        }
    }
}
