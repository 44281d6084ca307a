using System;

namespace Obveza.VisualEnergy4.Definitions.Base
{
    /// <summary>
    /// Base of every object identified by type and Guid.
    /// </summary>
    [Serializable]
    public abstract class ObjectBase : IObject
    {
        private Guid guid;

        /// <summary>
        /// Gives the new object a new Guid.
        /// </summary>
        protected ObjectBase() : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Writes the field, not the virtual setter: overrides of Guid touch derived state that is
        /// not built yet.
        /// </summary>
        protected ObjectBase(Guid guid)
        {
            this.guid = guid;
        }

        /// <summary>
        /// Der Type des aktuellen Objektes.
        /// </summary>
        public abstract ObjectType ObjectType { get; }

        /// <summary>
        /// Der eindeutige Identifizierungschlüssel des aktuellen Objektes.
        /// </summary>
        public virtual Guid Guid
        {
            get { return this.guid; }
            set { this.guid = value; }
        }
    }
}
