using System.IO;
using System.Xml.Serialization;

namespace Common
{
    /// <summary>
    /// Base class of an object that is saved to and loaded from an XML file through
    /// XmlSerializer.
    /// </summary>
    public class SavableObject<T>
    {
        public static T Load(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static void Save(string path, T obj)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, obj);
            }
        }
    }
}
