/*
 * Extends ObjectInfo with the Guid of a parent folder, for plant objects.
 */
namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using Obveza.VisualEnergy4.Definitions.Base;

    [Serializable]
    public class PlantObjectInfo : ObjectInfo
    {
        public Guid ParentFolderGuid { get; set; }

        /// <summary>
        /// Unlike the base, always prints the parent: ParentGuid appears labelled as Medium-ID even
        /// when it is Guid.Empty, followed by the folder Guid.
        /// </summary>
        public override string ToString() =>  $"{this.Name} [{this.ObjectType}], Medium-ID: {this.ParentGuid}, Folder-ID: {this.ParentFolderGuid} ";

        /// <summary>
        /// Base defaults apply, and ParentFolderGuid stays Guid.Empty.
        /// </summary>
        public PlantObjectInfo()
        {
        }

        public PlantObjectInfo(ObjectType objectType, string name, Guid guid)
            : base(objectType, name, guid)
        {
            this.ParentFolderGuid = Guid.Empty;
        }

        public PlantObjectInfo(ObjectType objectType, string name, Guid guid, Guid parentGuid, ObjectType parentObjectType, Guid parentFolderGuid)
            : base(objectType, name, guid, parentGuid, parentObjectType)
        {
            this.ParentFolderGuid = parentFolderGuid;
        }
    }
}
