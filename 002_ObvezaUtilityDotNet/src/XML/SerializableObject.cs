using System.IO;
using System.Xml.Serialization;

namespace Obveza.Utility.DotNet.XML
{
    /// <summary>
    /// XmlSerializer round trips to and from strings.
    /// </summary>
    public static class SerializableObject
    {
        /// <summary>
        /// Serializes the object with the XmlSerializer of its runtime type.
        /// </summary>
        public static string GetXSXml(object o)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(o.GetType()).Serialize(writer, o);
                return writer.ToString();
            }
        }

        public static T XSReadFromXml<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
