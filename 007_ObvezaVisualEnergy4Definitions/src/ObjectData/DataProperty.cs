#region using

using System;
using System.Text.RegularExpressions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Validation;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Diese Klasse repräsentiert eine Eigenschaft eines <see cref="DataType"/>s mit ihren Vorgabewerten.
    /// </summary>
    public class DataProperty : NamedObjectBase
    {
        public override ObjectType ObjectType
        {
            get { return ObjectType.Property; }
        }

        public DataTypes DataType { get; set; }
        public string Description { get; set; }
        public string Format { get; set; }
        public string RegularExpression { get; set; }
        public string Unit { get; set; }
        public string ValidationErrorMessage { get; set; }
        public bool IsSystemObject { get; set; }

        public bool DefaultBoolValue { get; set; }
        public DateTime DefaultDateTimeValue { get; set; } = DateTime.Today;
        public decimal DefaultDecimalValue { get; set; }
        public double DefaultDoubleValue { get; set; }
        public Guid DefaultGuidValue { get; set; }
        public int DefaultIntValue { get; set; }
        public string DefaultTextValue { get; set; } = "";

        /// <summary>
        /// Erstellt eine Zuordnung dieser Eigenschaft zu einem <see cref="DataType"/>.
        /// </summary>
        public PropertyMapping CreateMapping()
        {
            return new PropertyMapping(this);
        }

        /// <summary>
        /// Checks the definition: a name, a pattern that compiles, and a text default that fits
        /// the pattern and, for String, the 256 characters.
        /// </summary>
        public virtual ValidationTask Validate()
        {
            const string key = "Gültigkeit einer Eigenschaft";
            if (string.IsNullOrEmpty(Name))
                return new ValidationTask(key, ValidationResults.Error, "Die Eigenschaft muss einen Namen haben!", Name);
            if (DataType == DataTypes.String && (DefaultTextValue ?? "").Length > 256)
                return new ValidationTask(key, ValidationResults.Error,
                    string.Format("Der Vorgabewert von '{0}' darf höchstens 256 Zeichen beinhalten!", Name), Name);
            if (!string.IsNullOrEmpty(RegularExpression))
            {
                Regex regex;
                try
                {
                    regex = new Regex(RegularExpression);
                }
                catch (ArgumentException)
                {
                    return new ValidationTask(key, ValidationResults.Error,
                        string.Format("Das Prüfmuster von '{0}' ist ungültig!", Name), Name);
                }
                if ((DataType == DataTypes.String || DataType == DataTypes.NText) && !string.IsNullOrEmpty(DefaultTextValue)
                    && !regex.Match(DefaultTextValue).Success)
                    return new ValidationTask(key, ValidationResults.Error,
                        string.IsNullOrEmpty(ValidationErrorMessage)
                            ? string.Format("Der Vorgabewert '{0}' ist für '{1}' ungültig!", DefaultTextValue, Name)
                            : ValidationErrorMessage, Name);
            }
            return new ValidationTask(key, ValidationResults.Success, "", Name);
        }

        /// <summary>
        /// "S" gives the name, "L" the name with type and unit, e.g. "Leistung (Decimal, kW)".
        /// </summary>
        public string ToString(string format)
        {
            switch (format.ToUpper())
            {
                case "S":
                    return Name;
                case "L":
                    return string.IsNullOrEmpty(Unit) ? $"{Name} ({DataType})" : $"{Name} ({DataType}, {Unit})";
                default:
                    throw new ArgumentOutOfRangeException("format", Properties.Resources.DataProperty_ToString_The_method_DataProperty_ToString___accepts_only_the_formats__S__and__L_);
            }
        }
    }
}
