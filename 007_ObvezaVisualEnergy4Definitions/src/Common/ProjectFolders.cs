/*
 * Project folder node that forms a tree through ParentFolderId, ParentFolder and ChildFolders, and
 * holds its files in FolderItems. The constructor starts both collections as empty HashSets and
 * stamps Created and Changed with the current UTC time. The read, edit and delete rules are kept
 * as plain strings. Serialize and Deserialize convert a folder to JSON and back with
 * DataContractJsonSerializer over UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Obveza.VisualEnergy4.Definitions.Common
{
    public class ProjectFolders
    {

        #region Constructors
        public ProjectFolders()
        {
            // Collections start empty so children and items can be added without a null check. The
            // class defines no Equals, so a HashSet compares by reference and ignores adding the
            // same instance twice.
            ChildFolders = new HashSet<ProjectFolders>();
            FolderItems = new HashSet<ProjectFolderItems>();
            Changed = DateTime.UtcNow;
            Created = DateTime.UtcNow;
        }
        #endregion

        #region Properties
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, unlike ProjectFolderItems.ParentFolderId, so a folder can carry no parent id
        /// at all.
        /// </summary>
        public Guid? ParentFolderId { get; set; }
        public Guid ProjectId { get; set; }
        public string ReadRule { get; set; }
        public string EditRule { get; set; }
        public string DeleteRule { get; set; }
        public DateTime Created { get; set; }
        public DateTime Changed { get; set; }
        public string ChangedBy { get; set; }
        public string Path { get; set; } // extra Eigenschaft

        public ProjectFolders ParentFolder { get; set; }
        public ICollection<ProjectFolders> ChildFolders { get; set; }

        public ICollection<ProjectFolderItems> FolderItems { get; set; }
        #endregion

        #region Serializing

        /// <summary>
        /// Erzeugt aus <see cref="Obveza.VisualEnergy4.Definitions.Common.ProjectFolders"/>-Objekt einen String JSON regelkonform
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        public static string Serialize(ProjectFolders folder)
        {
            // Create a stream to serialize the object to.  
            using (var ms = new System.IO.MemoryStream())
            {
                // Serializer the object to the stream.  
                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(ProjectFolders));
                ser.WriteObject(ms, folder);

                byte[] json = ms.ToArray();
                ms.Close();
                // The full byte array is decoded as UTF-8, matching the serializer's default
                // output encoding.
                return Encoding.UTF8.GetString(json, 0, json.Length);
            }
        }

        /// <summary>
        /// Erzeugt aus JSON regelkonformen String <see cref="Obveza.VisualEnergy4.Definitions.Common.ProjectFolders"/>-Objekt
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        public static ProjectFolders Deserialize(string json)
        {
            // Null or empty JSON returns null instead of a deserialized object.
            if (string.IsNullOrEmpty(json))
                return null;
            // Create a stream to serialize the object to.  
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (ProjectFolders)new DataContractJsonSerializer(typeof(ProjectFolders)).ReadObject(ms);
            }
        }
        #endregion
    }
}
