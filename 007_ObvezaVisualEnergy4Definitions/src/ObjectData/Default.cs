#region using

using System;
using System.Linq;
using Obveza.VisualEnergy4.Definitions.Base;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Diese Klasse repräsentiert eine Datenvorgabe: die Werte der Eigenschaften eines <see cref="DataType"/>s.
    /// </summary>
    public class Default : DataType
    {
        /// <summary>
        /// Initialisert eine neue Instanz der <see cref="Default"/> Klasse.
        /// </summary>
        public Default()
        {
            DefaultProperties = new DefaultPropertyCollection();
        }

        /// <summary>
        /// A new default of the data type: its properties, each with the data type's default value.
        /// </summary>
        public Default(DataType dataType) : base(dataType.Name, Guid.NewGuid(), dataType.Properties)
        {
            DataTypeGuid = dataType.Guid;
            Description = dataType.Description;
            DefaultProperties = new DefaultPropertyCollection();
            DefaultProperties.AddRange(dataType.Properties.Select(mapping => mapping.CreateDefaultProperty()));
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.Default; }
        }

        /// <summary>
        /// Die <see cref="System.Guid"/> des <see cref="DataType"/>s der Vorgabe.
        /// </summary>
        public Guid DataTypeGuid { get; set; }

        public DefaultPropertyCollection DefaultProperties { get; set; }

        /// <summary>
        /// Die Position der Vorgabe in ihrer Sammlung.
        /// </summary>
        public int Ordinal { get; set; }

        /// <summary>
        /// Erstellt einen Verweis auf diese Vorgabe.
        /// </summary>
        public DefaultReference CreateReference()
        {
            return new DefaultReference(this);
        }

        /// <summary>
        /// The values of the properties in the given format ("S" or "L"), separated by ", ".
        /// </summary>
        public string ToString(string format)
        {
            return string.Join(", ", DefaultProperties.Select(property => property.ToString(format)));
        }
    }
}
