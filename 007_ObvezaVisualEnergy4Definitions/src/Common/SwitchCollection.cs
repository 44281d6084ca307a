namespace Obveza.VisualEnergy4.Definitions.Common
{
    using System;
    using System.Collections.Generic;

    using Obveza.VisualEnergy4.Definitions.Base;

    /// <summary>
    /// Defines a collection of switch objects.
    /// </summary>
    [Serializable]
    public class SwitchCollection : List<Switch>, IObject
    {
        /// <summary>
        /// Type assignment.
        /// </summary>
        public ObjectType ObjectType
        {
            get
            {
                return ObjectType.Switches;
            }
        }

        /// <summary>
        /// Object assignment.
        /// </summary>
        public Guid Guid { get { return guid; } set { guid = value; } }

        private Guid guid = Guid.NewGuid();
    }
}
