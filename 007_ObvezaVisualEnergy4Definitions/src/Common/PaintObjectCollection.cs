namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Collections.Generic;

    using Obveza.VisualEnergy4.Definitions.Base;

    /// <summary>
    /// Defines a collection of <see cref="PaintObject"/>.
    /// </summary>
    [Serializable]
    public class PaintObjectCollection : List<PaintObject>, IObject
    {
        #region fields

        private Guid guid = Guid.NewGuid();

        [ThreadStatic]
        private static Guid guidToFind = Guid.Empty;

        #endregion fields

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        public Guid Guid { get { return this.guid; } set { this.guid = value; } }

        /// <summary>
        /// Gets the type of the ds object.
        /// </summary>
        /// <value>The type of the ds object.</value>
        public ObjectType ObjectType
        {
            get
            {
                return ObjectType.PaintObjects;
            }
        }

        private static bool ObjectHasGuid(PaintObject match)
        {
            if (match == null) return false;

            return match.Guid.Equals(guidToFind);
        }

        /// <summary>
        /// Finds the specified GUID.
        /// </summary>
        /// <param name="guid">The GUID.</param>
        /// <returns></returns>
        public PaintObject Find(Guid guid)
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
        /// Deep copy that keeps the collection and item Guids; use Copy on items for new ids.
        /// </summary>
        public new PaintObjectCollection Clone()
        {
            var result = new PaintObjectCollection();
            result.Guid = this.Guid;
            foreach (var item in this)
            {
                result.Add(item.Clone());
            }
            return result;
        }
    }
}
