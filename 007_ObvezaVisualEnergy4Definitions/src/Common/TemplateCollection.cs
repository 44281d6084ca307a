namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Collections.Generic;

    using Obveza.VisualEnergy4.Definitions.Base;

    /// <summary>
    /// List of templates with its own Guid, newly generated per instance unless overwritten.
    /// </summary>
    [Serializable]
    public class TemplateCollection : List<Template>
    {
        private Guid guid = Guid.NewGuid();

        [ThreadStatic]
        private static Guid guidToFind = Guid.Empty;

        public static ObjectType ObjectType
        {
            get { return ObjectType.TemplateCollection; }
        }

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
        /// The search key goes through a per-thread static field shared by all instances on one
        /// thread. Returns null when nothing matches.
        /// </summary>
        public Template Find(Guid guid)
        {
            guidToFind = guid;
            return Find(ObjectHasGuid);
        }

        private static bool ObjectHasGuid(Template match)
        {
            if (match == null) return false;

            return match.Guid.Equals(guidToFind);
        }
    }
}
