namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Collections.Generic;

    using Obveza.VisualEnergy4.Definitions.Base;

    /// <summary>
    /// Defines a collection of folder objects.
    /// </summary>
    [Serializable]
    public class FolderCollection : List<Folder>, IObject
    {
        /// <summary>
        /// Each collection gets a fresh Guid on construction; deserialisation or the setter may
        /// replace it.
        /// </summary>
        private Guid guid = Guid.NewGuid();

        [ThreadStatic]
        private static Guid guidToFind;

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        public Guid Guid
        {
            get { return this.guid; }

            set { this.guid = value; }
        }

        /// <summary>
        /// Gets the type of the ds object.
        /// </summary>
        /// <value>The type of the ds object.</value>
        public ObjectType ObjectType
        {
            get { return ObjectType.FolderCollection; }
        }

        private static bool ObjectHasGuid(Folder match)
        {
            if (match == null) return false;

            return match.Guid.Equals(guidToFind);
        }

        /// <summary>
        /// Finds the specified GUID.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <returns></returns>
        public Folder Find(Guid guid)
        {
            guidToFind = guid;
            return Find(ObjectHasGuid);
        }

        /// <summary>
        /// Uses the same per-thread static key as Find.
        /// </summary>
        public Boolean Exists(Guid guid)
        {
            guidToFind = guid;
            return Exists(ObjectHasGuid);
        }
    }
}
