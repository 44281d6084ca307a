/*
 * Maps an old code to its replacement and moves it between the database layer, JSON and XML.
 * Static Find returns the mappings the database layer supplies. The To/From pairs convert single
 * instances using the short attribute names. Delete and Save act on the current instance through
 * the database layer.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Serialization;
using Obveza.Utility.Obis.SqlClient;

namespace Obveza.Utility.Obis
{
    [DataContract]
    public class ObsoleteObisCode
    {
        [DataMember(Name = "id"), XmlAttribute("id")]
        public long Id { get; set; }

        [DataMember(Name = "is-so"), XmlAttribute("is-so")]
        public bool IsSystemObject { get; set; }

        [DataMember(Name = "nc"), XmlAttribute("nc")]
        public string NewCode { get; set; }

        [DataMember(Name = "oc"), XmlAttribute("oc")]
        public string OldCode { get; set; }

        public static ObsoleteObisCode[] Find()
        {
            return Database.GetObsoleteCodes();
        }

        public static ObsoleteObisCode FromJson(string json)
        {
            var deserializer = new DataContractJsonSerializer(typeof(ObsoleteObisCode));
            // The string is encoded as UTF-16 bytes before the JSON serializer reads them.
            using(var stream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
            {
                return (ObsoleteObisCode)deserializer.ReadObject(stream);
            }
        }

        public static ObsoleteObisCode FromXml(string xml)
        {
            var result = default(ObsoleteObisCode);
            var serializer = new XmlSerializer(typeof(ObsoleteObisCode));
            using(var stringReader = new StringReader(xml))
            {
                result = (ObsoleteObisCode)serializer.Deserialize(stringReader);
            }
            return result;
        }

        public static string ToJson(ObsoleteObisCode item)
        {
            var serializer = new DataContractJsonSerializer(typeof(ObsoleteObisCode));
            using(var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, item);
                // Rewinds after writing, since the position sits at the end and reading from there
                // would yield nothing.
                stream.Seek(0, SeekOrigin.Begin);

                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, (int)stream.Length);
                // The serializer writes UTF-8 by default, so the bytes are decoded the same way.
                return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }
        }

        public static string ToXml(ObsoleteObisCode item)
        {
            var result = new StringBuilder();
            // Invariant culture keeps the writer's formatting independent of the current thread
            // culture.
            using(var stringWriter = new StringWriter(result, System.Globalization.CultureInfo.InvariantCulture))
            {
                var serializer = new XmlSerializer(typeof(ObsoleteObisCode));
                serializer.Serialize(stringWriter, item);
            }
            return result.ToString();
        }

        /// <summary>
        /// Deletes by Id only; the other fields are not consulted here.
        /// </summary>
        public bool Delete()
        {
            return Database.DeleteObsoleteCode(Id, false);
        }

        /// <summary>
        /// Passes the whole instance, so all four fields reach the database layer.
        /// </summary>
        public bool Save()
        {
            return Database.SaveObsoleteCode(this, false);
        }
    }
}
