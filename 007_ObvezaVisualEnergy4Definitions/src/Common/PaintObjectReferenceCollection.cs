namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Collections.Generic;

    using Obveza.VisualEnergy4.Definitions.Base;

    /// <summary>
    /// Defines a collection of paintobject reference objects.
    /// </summary>
    [Serializable]
    public class PaintObjectReferenceCollection : List<PaintObjectReference>, IObject
    {
        /// <summary>
        /// Guid is regenerated per instance; Clone copies it over.
        /// </summary>
        private Guid guid = Guid.NewGuid();

        [ThreadStatic]
        private static Guid guidToFind = Guid.Empty;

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
            get { return ObjectType.PaintObjectReferenceCollection; }
        }

        private static bool ObjectHasGuid(PaintObjectReference match)
        {
            if (match == null) return false;

            return match.Guid.Equals(guidToFind);
        }

        /// <summary>
        /// Finds the specified GUID.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <returns></returns>
        public PaintObjectReference Find(Guid guid)
        {
            guidToFind = guid;
            return Find(ObjectHasGuid);
        }

        public Boolean Exists(Guid guid)
        {
            guidToFind = guid;
            return Exists(ObjectHasGuid);
        }

        /// <summary>
        /// Deep-copies each item but keeps the collection's and each item's Guids; call
        /// ChangeAllGuids for new identities.
        /// </summary>
        public new PaintObjectReferenceCollection Clone()
        {
            var result = new PaintObjectReferenceCollection();
            result.Guid = this.Guid;
            foreach (var item in this)
            {
                result.Add(item.Clone());
            }
            return result;
        }

        /// <summary>
        /// Change all guids of this objects.
        /// </summary>
        internal void ChangeAllGuids()
        {
            foreach (var paintObjectReference in this)
            {
                paintObjectReference.ChangeAllGuids();
            }
        }
    }
}
