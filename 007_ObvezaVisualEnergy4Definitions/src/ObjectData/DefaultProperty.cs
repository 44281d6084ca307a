/*
 * Holds a concrete value for one PropertyMapping, with one storage slot per supported DataType,
 * and turns the slot selected by DataType into display text or a validation result. The internal
 * constructor copies the mapping's definition, seeds every value slot from the mapping's defaults
 * and keeps the mapping's own Guid apart from its PropertyGuid. ToString(format) adds an optional
 * name label around GetValueString, Clone copies the instance by an XML round-trip, and Validate
 * checks only String and NText values.
 */
#region using

using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Properties;
using Obveza.VisualEnergy4.Definitions.Validation;
using System.Text.RegularExpressions;
using System.Globalization;

#endregion

namespace Obveza.VisualEnergy4.Definitions.ObjectData
{
    /// <summary>
    /// Diese Klasse repräsentiert eine Datenmehode, welche einem <see cref="DataType"/> zugewiesen sein kann.
    /// </summary>
    public sealed class DefaultProperty : PropertyMapping
    {
        // Fields
        private decimal decimalValue;
        private Guid guidValue = Guid.Empty;
        /// <summary>
        /// A fresh instance shows the day it was built rather than DateTime.MinValue.
        /// </summary>
        private DateTime dateTimeValue = DateTime.Today;
        /// <summary>
        /// Starts empty, not null, so String and NText rendering return text on a fresh instance.
        /// </summary>
        private string textValue = "";
        /// <summary>
        /// Has no setter; only the internal constructor fills it, so it stays Guid.Empty on any
        /// other construction path.
        /// </summary>
        private Guid propertyMappingGuid = Guid.Empty;

        // Constructors
        public DefaultProperty()
        {
            // XmlSerializer needs this public parameterless constructor to rebuild instances in
            // Deserialize.
            BoolValue = false;
            DoubleValue = 0;
            IntValue = 0;
        }
        internal DefaultProperty(PropertyMapping mapping)
        {
            // Two identifiers are kept: PropertyGuid names the underlying property, which
            // DefaultPropertyCollection.Find(DataProperty) compares, while the mapping's own Guid
            // goes to PropertyMappingGuid.
            PropertyGuid = mapping.PropertyGuid;
            propertyMappingGuid = mapping.Guid;

            DataType = mapping.DataType;
            DefaultBoolValue = mapping.DefaultBoolValue;
            DefaultDateTimeValue = mapping.DefaultDateTimeValue;
            DefaultDecimalValue = mapping.DefaultDecimalValue;
            DefaultDoubleValue = mapping.DefaultDoubleValue;
            DefaultGuidValue = mapping.DefaultGuidValue;
            DefaultIntValue = mapping.DefaultIntValue;
            DefaultTextValue = mapping.DefaultTextValue;
            Description = mapping.Description;
            Format = mapping.Format;
            IsSystemObject = mapping.IsSystemObject;
            Name = mapping.Name;
            RegularExpression = mapping.RegularExpression;
            Unit = mapping.Unit;
            ValidationErrorMessage = mapping.ValidationErrorMessage;
            Required = mapping.Required;
            FieldName = mapping.FieldName;

            // Every value slot is seeded from its matching default whatever DataType is, so a
            // later change of DataType still finds the mapping's default in the new slot.
            BoolValue = mapping.DefaultBoolValue;
            DateTimeValue = mapping.DefaultDateTimeValue;
            DecimalValue = mapping.DefaultDecimalValue;
            DoubleValue = mapping.DefaultDoubleValue;
            GuidValue = mapping.DefaultGuidValue;
            IntValue = mapping.DefaultIntValue;
            TextValue = mapping.DefaultTextValue;
        }

        public override ObjectType ObjectType
        {
            get { return ObjectType.DefaultProperty; }
        }

        /// <summary>
        /// Read-only link back to the mapping this value was created from.
        /// </summary>
        public Guid PropertyMappingGuid
        {
            get { return propertyMappingGuid; }
        }

        public string TextValue
        {
            get { return textValue; }
            set { textValue = value; }
        }
        public DateTime DateTimeValue
        {
            get { return dateTimeValue; }
            set { dateTimeValue = value; }
        }
        public decimal DecimalValue
        {
            get { return decimalValue; }
            set { decimalValue = value; }
        }
        public int IntValue { get; set; }
        public Guid GuidValue
        {
            get { return guidValue; }
            set { guidValue = value; }
        }
        public double DoubleValue { get; set; }
        public bool BoolValue { get; set; }

        
        /// <summary>
        /// Formats only the slot that matches DataType; text types return the string unchanged and
        /// any unlisted type falls back to the text slot. For numbers a non-empty Format is a .NET
        /// format string applied in the current culture, and a non-empty Unit is appended after one
        /// space. Example: DecimalValue 12.5 with Format "0.00" and Unit "kWh" gives "12.50 kWh"
        /// under an English culture.
        /// </summary>
        private string GetValueString()
        {
            try
            {
                switch (DataType)
                {
                    case DataTypes.String:
                        return textValue;
                    case DataTypes.DateTime:
                        // A custom Format wins; otherwise the current culture's default date and
                        // time pattern is used.
                        if (!string.IsNullOrEmpty(Format))
                            return dateTimeValue.ToString(Format);
                        return dateTimeValue.ToString(CultureInfo.CurrentCulture);
                    case DataTypes.Decimal:
                        // The inner if-else is one statement, so the else below belongs to the
                        // Unit test: unit with format, unit without format, format only, then
                        // plain text.
                        if (!string.IsNullOrEmpty(Unit))
                            if (!string.IsNullOrEmpty(Format))
                                return decimalValue.ToString(Format) + " " + Unit;
                            else
                                return decimalValue.ToString() + " " + Unit;
                        else if (!string.IsNullOrEmpty(Format))
                            return decimalValue.ToString(Format);
                        return decimalValue.ToString(CultureInfo.CurrentCulture);
                    case DataTypes.Double:
                        if (!string.IsNullOrEmpty(Unit))
                            if (!string.IsNullOrEmpty(Format))
                                return DoubleValue.ToString(Format) + " " + Unit;
                            else
                                return DoubleValue.ToString() + " " + Unit;
                        else if (!string.IsNullOrEmpty(Format))
                            return DoubleValue.ToString(Format);
                        return DoubleValue.ToString(CultureInfo.CurrentCulture);
                    case DataTypes.Int:
                        if (!string.IsNullOrEmpty(Unit))
                            if (!string.IsNullOrEmpty(Format))
                                return IntValue.ToString(Format) + " " + Unit;
                            else
                                return IntValue.ToString() + " " + Unit;
                        else if (!string.IsNullOrEmpty(Format))
                            return IntValue.ToString(Format);
                        return IntValue.ToString();
                    case DataTypes.Guid:
                        // Guid.ToString accepts only the standard specifiers such as N, D, B, P or
                        // X; any other Format throws FormatException, which the catch below turns
                        // into text.
                        if (!string.IsNullOrEmpty(Format))
                            return guidValue.ToString(Format);
                        return guidValue.ToString();
                    case DataTypes.NText:
                        return textValue;
                    case DataTypes.Bool:
                        if (!string.IsNullOrEmpty(Format))
                            return BoolValue.ToString();
                        return BoolValue.ToString(CultureInfo.CurrentCulture);
                    default:
                        return textValue;
                }
            }
            catch (FormatException fException)
            {
                // Formatting errors come back as part of the returned text instead of propagating,
                // so a bad Format shows up in the display.
                return "Formatfehler: " + fException.Message;
            }
            catch (Exception ex)
            {
                // Any other exception is reported the same way, with a different prefix.
                return "Fehler: " + ex.Message;
            }
        }
        public string ToString(string format)
        {
            var output = "";

            // Matching is case-insensitive; a null format throws NullReferenceException here, and
            // any value other than S or L throws ArgumentOutOfRangeException.
            switch (format.ToUpper())
            {
                case "L":
                    // L prepends the bracketed name, then jumps to S for the value. Example: Name
                    // "Temp" and value "21 °C" give "[Temp] - 21 °C".
                    output += $"[{Name}] - ";
                    goto case "S";
                case "S":
                    output += GetValueString();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("format", Resources.DataProperty_ToString_The_method_DataProperty_ToString___accepts_only_the_formats__S__and__L_);
            }

            return output;
        }
        public DefaultProperty Clone()
        {
            // Copies by serializing to XML and reading it back, so only what XmlSerializer writes,
            // the public read-write members, reaches the copy.
            return Deserialize(Serialize(this));
        }
        private static string Serialize(DefaultProperty item)
        {
            var sb = new StringBuilder();

            using (var writer = new StringWriter(sb, CultureInfo.InvariantCulture))
            {
                var formatter = new XmlSerializer(typeof(DefaultProperty));

                formatter.Serialize(writer, item);
            }
            return sb.ToString();
        }
        private static DefaultProperty Deserialize(string xml)
        {
            DefaultProperty item;
            var formatter = new XmlSerializer(typeof(DefaultProperty));

            using (var reader = new StringReader(xml))
            {
                item = (DefaultProperty)formatter.Deserialize(reader);
            }
            return item;
        }
        public override ValidationTask Validate()
        {
            // Checks run in order and the first failing one decides: required but empty, then the
            // 256-character limit for String only (NText has none), then the regular expression.
            switch (DataType)
            {
                case DataTypes.NText:
                case DataTypes.String:
                    {
                        // Both sides of & are evaluated, and string.IsNullOrEmpty treats null and
                        // "" alike, so an empty or null text fails here only when Required is set.
                        if (Required & (string.IsNullOrEmpty(TextValue)))
                            return new ValidationTask(
                                validationKey: "Gültigkeit einer Eigenschaft",
                                result: ValidationResults.Error,
                                innerText: string.Format("'{0}' ist eine erforderliche Eigenschaft. Bitte geben Sie einen Wert an!",
                                    Name),
                                parentName: Name);
                        else if (DataType == DataTypes.String & TextValue.Length > 256)
                            return new ValidationTask(
                                validationKey: "Gültigkeit einer Eigenschaft",
                                result: ValidationResults.Error,
                                innerText: string.Format("'{0}' darf höchstens 256 Zeichen beinhalten! Bitte ändern Sie den Wert!",
                                    Name),
                                parentName: Name);
                        else if (!string.IsNullOrEmpty(RegularExpression))
                        {
                            try
                            {
                                // The pattern is built on every call; Match succeeds when it
                                // matches anywhere in the text, so an unanchored pattern such as
                                // \d+ accepts abc1.
                                var r = new Regex(RegularExpression);
                                // A non-empty ValidationErrorMessage replaces the generated
                                // message that quotes the value and the name.
                                if (!r.Match(TextValue).Success)
                                    return new ValidationTask(
                                        validationKey: "Gültigkeit einer Eigenschaft",
                                        result: ValidationResults.Error,
                                        innerText: string.IsNullOrEmpty(ValidationErrorMessage) ? string.Format("Der Wert '{0}' ist für '{1}' ungültig! Bitte ändern Sie den Wert!", TextValue, Name) : ValidationErrorMessage,
                                        parentName: Name);
                                else
                                    return new ValidationTask(
                                        validationKey: "Gültigkeit einer Eigenschaft",
                                        result: ValidationResults.Success,
                                        innerText: "",
                                        parentName: Name);
                            }
                            catch (Exception)
                            {
                                // An exception here, such as an invalid pattern, ends in Success,
                                // so the value passes whenever the pattern cannot be used.
                                return new ValidationTask(
                                    validationKey: "Gültigkeit einer Eigenschaft",
                                    result: ValidationResults.Success,
                                    innerText: "",
                                    parentName: Name);
                            }
                        }
                        else
                            return new ValidationTask(
                                validationKey: "Gültigkeit einer Eigenschaft",
                                result: ValidationResults.Success,
                                innerText: "",
                                parentName: Name);
                    }
                case DataTypes.DateTime:
                case DataTypes.Decimal:
                case DataTypes.Double:
                case DataTypes.Int:
                case DataTypes.Guid:
                default:
                    // Every other DataType, including unlisted ones, returns Success without
                    // inspecting any value slot.
                    return new ValidationTask(
                        validationKey: "Gültigkeit einer Eigenschaft",
                        result: ValidationResults.Success,
                        innerText: "",
                        parentName: Name);
            }
        }
    }
}
