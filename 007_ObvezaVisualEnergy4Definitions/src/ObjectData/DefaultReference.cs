#region using

using System;
using Obveza.VisualEnergy4.Definitions.Base;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Der Verweis eines Symbols auf eine <see cref="Default"/>.
    /// </summary>
    public class DefaultReference : Default
    {
        public DefaultReference()
        {
        }

        internal DefaultReference(Default source)
        {
            DefaultGuid = source.Guid;
            DataTypeGuid = source.DataTypeGuid;
            Name = source.Name;
            Description = source.Description;
            Properties = source.Properties;
            Ordinal = source.Ordinal;
            DefaultProperties.AddRange(source.DefaultProperties);
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.DefaultReference; }
        }

        /// <summary>
        /// Die <see cref="System.Guid"/> der <see cref="Default"/>, auf die verwiesen wird.
        /// </summary>
        public Guid DefaultGuid { get; set; }
    }
}
