/*
 * Project file entry with metadata, raw Data bytes, an optional preview image and a link to its
 * parent ProjectFolders. Construction stamps Created and Changed with the current UTC time. Static
 * helpers turn an item into JSON and back with DataContractJsonSerializer. Other helpers read Data
 * as ASCII text, either as one string or as non-blank lines, with all double quotes removed.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class ProjectFolderItems
    {
        public ProjectFolderItems()
        {
            Created = DateTime.UtcNow;
            Changed = DateTime.UtcNow;
        }

        #region Properties
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string Description { get; set; }
        public byte[] Data { get; set; }

        public string Text { get; set; }
        public long Size { get; set; }
        public string Owner { get; set; }
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
        public Guid ProjectId { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// ParentFolderId and ParentFolder are independent properties, and nothing in this class
        /// keeps them in step.
        /// </summary>
        public Guid ParentFolderId { get; set; }
        public byte[] PreviewImage { get; set; }

        public ProjectFolders ParentFolder { get; set; }
        #endregion

        #region Serializing

        /// <summary>
        /// Erzeugt aus <see cref="Obveza.VisualEnergy4.Definitions.Common.ProjectFolderItems"/>-Objekt einen String JSON regelkonform
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string Serialize(ProjectFolderItems item)
        {
            // Create a stream to serialize the object to.  
            using (var ms = new System.IO.MemoryStream())
            {
                // Serializer the object to the stream.  
                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ProjectFolderItems));
                ser.WriteObject(ms, item);

                byte[] json = ms.ToArray();
                // ToArray has already copied the bytes, so closing the stream does not affect
                // json.
                ms.Close();
                return Encoding.UTF8.GetString(json, 0, json.Length);
            }
        }

        /// <summary>
        /// Erzeugt aus JSON regelkonformen String <see cref="Obveza.VisualEnergy4.Definitions.Common.ProjectFolderItems"/>-Objekt
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static ProjectFolderItems Deserialize(string json)
        {
            // Null or empty JSON returns null instead of a deserialized object.
            if (string.IsNullOrEmpty(json))
                return null;
            // Create a stream to serialize the object to.  
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (ProjectFolderItems)new DataContractJsonSerializer(typeof(ProjectFolderItems)).ReadObject(ms);
            }
        }

        public static string[] DeserializeData(byte[] data)
        {
            try
            {
                // Bytes are read as ASCII, so any byte above 127 becomes '?'. Every double quote
                // is stripped, which also removes CSV-style quoting.
                string content = new ASCIIEncoding().GetString(data).Replace("\"", "");
                // Splits on CR and LF, drops empty pieces, then drops lines made only of
                // semicolons. For example, "a;b\r\n;;\r\n" yields just "a;b".
                return content.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(x => x.Replace(";", "").Length > 0).ToArray();
            }
            catch (Exception)
            {
                // Any failure, such as null data, yields an empty array.
                return new string[0];
            }
        }

        public static string DeserializeDataToString(byte[] data)
        {
            try
            {
                return new ASCIIEncoding().GetString(data).Replace("\"", "");
            }
            catch (Exception)
            {
                // Any failure, such as null data, yields an empty string.
                return "";
            }
        }

        #endregion

    }

}
