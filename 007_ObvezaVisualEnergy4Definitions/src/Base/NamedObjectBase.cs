using System;

namespace Obveza.VisualEnergy4.Definitions.Base
{
    /// <summary>
    /// Base of every object with a name.
    /// </summary>
    [Serializable]
    public abstract class NamedObjectBase : ObjectBase, INamedItem
    {
        private string name;

        protected NamedObjectBase()
        {
        }

        protected NamedObjectBase(string name, Guid guid) : base(guid)
        {
            this.name = name;
        }

        /// <summary>
        /// Der Name des aktuellen Objektes.
        /// </summary>
        public virtual string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }
}
