#region using

using System;
using System.Linq;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Validation;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Diese Klasse repräsentiert einen Datentyp.
    /// </summary>
    public class DataType : NamedObjectBase
    {
        /// <summary>
        /// Initialisert eine neue Instanz der <see cref="DataType"/> Klasse.
        /// </summary>
        public DataType() : this(string.Empty, Guid.NewGuid(), new PropertyMappingCollection()) { }
        /// <summary>
        /// Initialisert eine neue Instanz der <see cref="DataType"/> Klasse.
        /// </summary>
        /// <param name="name">Ein <see cref="string"/> mit dem Namen.</param>
        /// <param name="guid">Die <see cref="System.Guid"/> des Eintrages.</param>
        /// <param name="properties">Ein Array von Datenfeldern</param>
        public DataType(string name, Guid guid, PropertyMappingCollection properties) : base (name, guid) { Properties = properties; }

        #region Eigentschaften

        public override ObjectType ObjectType
        {
            get { return ObjectType.DataType; }
        }

        /// <summary>
        /// Gibt eine Beschreibung für den Eintrag zurück oder legt diese fest.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gibt an, ob der Eintrag ein Systemeintrag ist.
        /// </summary>
        public bool IsSystemObject { get; set; }

        /// <summary>
        /// Gibt die <see cref="PropertyMapping"/>s zurück oder legt diese fest, welche zu diesem <see cref="DataType"/> gehören.
        /// </summary>
        public PropertyMappingCollection Properties { get; set; }
        #endregion

        #region Methoden

        /// <summary>
        /// Erstellt einen Klon der Instanz auf die die Methode angewendet wurde.
        /// </summary>
        public DataType Clone()
        {
            // The clone keeps the same Guid, so both objects are found by the same Guid lookups.
            DataType clone = new DataType();
            clone.Description = Description;
            clone.Guid = Guid;
            clone.IsSystemObject = IsSystemObject;
            clone.Name = Name;

            foreach (PropertyMapping p in Properties)
            {
                // The constructor stores p's own Guid as PropertyGuid. The next line replaces it
                // with p's PropertyGuid, so the clone points at the same underlying property
                // instead of at the mapping.
                PropertyMapping propertyToClone = new PropertyMapping(p as DataProperty);
                propertyToClone.PropertyGuid = p.PropertyGuid;

                // The constructor does not take over FieldName, Required or the mapping-level
                // IsSystemObject, so they are copied here.
                propertyToClone.FieldName = p.FieldName;
                propertyToClone.Format = p.Format;
                propertyToClone.IsSystemObject = p.IsSystemObject;
                propertyToClone.Name = p.Name;
                propertyToClone.Required = p.Required;

                clone.Properties.Add(propertyToClone);
            }

            return clone;
        }

        /// <summary>
        /// Erstellt einen Standardeintrag für den <see cref="DataType"/>.
        /// </summary>
        /// <returns>Ein <see cref="Default"/> Objekt</returns>
        public Default CreateDefault()
        {
            // The Default is built from this DataType.
            return new Default(this);
        }

        /// <summary>
        /// Returns one ValidationTask per mapping, in list order. An empty Properties list gives an
        /// empty summary.
        /// </summary>
        public ValidationSummary Validate()
        {
            return new ValidationSummary(Properties.Select(
                    property => property.Validate()).ToList());
        }
        #endregion
    }
}
