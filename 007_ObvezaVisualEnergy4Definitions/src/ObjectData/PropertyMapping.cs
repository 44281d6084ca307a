#region using

using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Obveza.VisualEnergy4.Definitions.Base;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Diese Klasse repräsentiert die Zuordnung einer <see cref="DataProperty"/> zu einem <see cref="DataType"/>.
    /// </summary>
    public class PropertyMapping : DataProperty
    {
        // Fields
        private Guid propertyGuid = Guid.Empty;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string fieldName = "";

        // Constructors
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="PropertyMapping"/> Klasse.
        /// </summary>
        public PropertyMapping() { }
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="PropertyMapping"/> Klasse.
        /// </summary>
        internal PropertyMapping(DataProperty property) : this()
        {
            // PropertyGuid records the Guid of the DataProperty this mapping refers to.
            propertyGuid = property.Guid;

            DataType = property.DataType;
            Description = property.Description;
            Format = property.Format;
            // IsSystemObject is hidden in this class. This line sets the base value from the
            // source, while the mapping's own flag is set to false below.
            base.IsSystemObject = property.IsSystemObject;
            Name = property.Name;
            RegularExpression = property.RegularExpression;
            Unit = property.Unit;
            ValidationErrorMessage = property.ValidationErrorMessage;
            // Assigns the hiding property, so a new mapping is never a system object by itself.
            IsSystemObject = false;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.PropertyMapping; }
        }

        /// <summary>
        /// Gibt die <see cref="System.Guid"/> der Eigenschaft zurück in der das <see cref="PropertyMapping"/>-Objekt verwendet wird oder legt diese fest. 
        /// </summary>
        public Guid PropertyGuid
        {
            get { return propertyGuid; }
            set { propertyGuid = value; }
        }

        /// <summary>
        /// Declared with `new` semantics over the base member. Code that sees a DataProperty reads
        /// the base flag, not this one.
        /// </summary>
        public bool IsSystemObject { get; set; } 

        public bool Required { get; set; }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }

        /// <summary>
        /// Erstellt einen Klon der Instanz auf die die Methode angewendet wurde.
        /// </summary>
        public PropertyMapping Clone()
        {
            // Deep copy by XML round trip. Only public read/write members are kept.
            return Deserialize(Serialize(this));
        }
        private static string Serialize(PropertyMapping item)
        {
            var sb = new StringBuilder();

            using (var writer = new StringWriter(sb, System.Globalization.CultureInfo.InvariantCulture))
            {
                var formatter = new XmlSerializer(typeof(PropertyMapping));

                formatter.Serialize(writer, item);
            }
            return sb.ToString();
        }
        private static PropertyMapping Deserialize(string xml)
        {
            PropertyMapping item;
            var formatter = new XmlSerializer(typeof(PropertyMapping));

            using (var reader = new StringReader(xml))
            {
                item = (PropertyMapping)formatter.Deserialize(reader);
            }
            return item;
        }
        /// <summary>
        /// The resulting default starts with this mapping's default values as its current values.
        /// </summary>
        public DefaultProperty CreateDefaultProperty()
        {
            return new DefaultProperty(this);
        }
    }
}
