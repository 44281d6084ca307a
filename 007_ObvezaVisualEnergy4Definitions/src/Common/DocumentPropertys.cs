/*
 * Holds a workflow id and converts it to and from JSON with DataContractJsonSerializer, passing
 * through UTF-8 bytes in a memory stream.
 */
using Obveza.Utility.MeteringCode;
using Newtonsoft.Json;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class DocumentPropertys
    {
        public System.Guid WorkflowId;
        #region Serialisierung
        public static string Serialize(DocumentPropertys item)
        {
            // Create a stream to serialize the object to.  
            using (MemoryStream ms = new MemoryStream())
            {

                new DataContractJsonSerializer(typeof(DocumentPropertys)).WriteObject(ms, item);

                byte[] json = ms.ToArray();
                // The whole buffer is decoded as UTF-8, the encoding DataContractJsonSerializer
                // writes by default.
                return Encoding.UTF8.GetString(json);
            }
        }

        public static DocumentPropertys Deserialize(string json)
        {
            // Null or empty input returns null instead of reaching the serializer with an empty
            // stream.
            if (string.IsNullOrEmpty(json))
                return null;

            // Create a stream to serialize the object to.  
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                // Serializer the object to the stream.  
                return (DocumentPropertys)new DataContractJsonSerializer(typeof(DocumentPropertys)).ReadObject(ms);
            }
        }
        #endregion
    }
}
