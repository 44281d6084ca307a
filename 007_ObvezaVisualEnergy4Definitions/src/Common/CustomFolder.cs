using Obveza.VisualEnergy4.Definitions.Base;
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    /// <summary>
    /// Generic folder whose owner and allowed child type are described by ObjectType values.
    /// Derived folders override only ObjectType.
    /// </summary>
    public class CustomFolder : NamedObjectBase
    {
        /// <summary>
        /// Standardkonstruktor, der von Serializer verwendet wird.
        /// </summary>
        public CustomFolder() : base() 
        {
            // Unknown and empty values mean the folder is not yet bound to a parent folder, an
            // owner or a child type.
            this.ParentObjectType = ObjectType.Unknown;
            this.ParentFolderGuid = Guid.Empty;
            this.ChildObjectType = ObjectType.Unknown;
            this.ParentObjectGuid = Guid.Empty;

        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.CustomFolder; }
        }

        /// <summary>
        /// Guid des Root- / Vater-Folder
        /// </summary>
        public Guid ParentFolderGuid { get; set; }

        /// <summary>
        /// Typ des Objektes, für welches dieser Ordner besteht
        /// </summary>
        public ObjectType ParentObjectType { get; set; }

        /// <summary>
        /// Guid des übergeordneten Objektes, für welches dieser Ordner besteht (z.B. Gateway-Guid).
        /// </summary>
        public Guid ParentObjectGuid { get; set; }

        /// <summary>
        /// Typ der Kindobjekte, die eingehängt werden dürfen.
        /// </summary>
        public ObjectType ChildObjectType { get; set; }

        /// <summary>
        /// Name der Grafik des Ordners.
        /// </summary>
        public String ImageName { get; set; }

        public DateTime DateChanged { get; set; }
        public DateTime DateCreated { get; set; }
        public String ChangedBy { get; set; }

        public bool Virtual { get; set; }

        public string Path { get; set; }

        #region Serialisierung

        /// <summary>
        /// Serializes <see cref="CustomFolder"/> to JSON string using <see cref="DataContractJsonSerializer"/>
        /// </summary>
        /// <param name="customFolder"></param>
        /// <returns></returns>
        public static String Serialize(CustomFolder customFolder)
        {
            // Create a stream to serialize the object to.  
            using (var ms = new System.IO.MemoryStream())
            {
                // Serializer the object to the stream.  
                var ser = new DataContractJsonSerializer(typeof(CustomFolder));
                // The serializer is created for CustomFolder, so writing a derived folder depends
                // on the serializer accepting that type, and ObjectType is not a stored value.
                ser.WriteObject(ms, customFolder);

                byte[] json = ms.ToArray();
                // The serializer writes UTF-8, so decoding with UTF-8 round-trips the text.
                return Encoding.UTF8.GetString(json, 0, json.Length);
            }
        }

        /// <summary>
        /// DeSerializes <see cref="CustomFolder"/> from JSON string using <see cref="DataContractJsonSerializer"/>
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static CustomFolder Deserialize(String json)
        {
            // Null or empty input gives null and does not throw; malformed JSON still throws from
            // ReadObject.
            if (String.IsNullOrEmpty(json)) return null;

            // Create a stream to serialize the object to.  
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                // Serializer the object to the stream.  
                var ser = new DataContractJsonSerializer(typeof(CustomFolder));
                return (CustomFolder)ser.ReadObject(ms);
            }
        }

        #endregion
    }
}
