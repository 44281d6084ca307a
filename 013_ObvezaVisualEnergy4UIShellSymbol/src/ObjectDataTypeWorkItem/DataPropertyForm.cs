using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Validation;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem
{
    /// <summary>
    /// Edits one property of a data type: its definition (shared by every data type that uses the
    /// property; the data type of a stored property stays as it is) and, for this data type,
    /// whether a value is required. OK is refused while the entries are not valid.
    /// </summary>
    public class DataPropertyForm : Form
    {
        private readonly PropertyMapping mapping;
        private readonly TextBox nameTextBox, unitTextBox, formatTextBox, defaultValueTextBox, descriptionTextBox, regularExpressionTextBox, validationErrorMessageTextBox;
        private readonly ComboBox dataTypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "dataTypeComboBox", Width = 220 };
        private readonly CheckBox requiredCheckBox = new CheckBox { Text = "Erforderlich", Name = "requiredCheckBox", AutoSize = true };
        private int top = 12;

        public DataPropertyForm(PropertyMapping mapping, bool isNew)
        {
            this.mapping = mapping;
            Text = isNew ? "Neue Eigenschaft" : "Eigenschaft bearbeiten";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            nameTextBox = Row("Name:", "nameTextBox", mapping.Name);
            dataTypeComboBox.Items.AddRange(new object[] { DataTypes.String, DataTypes.Int, DataTypes.DateTime, DataTypes.Double, DataTypes.Bool, DataTypes.Decimal, DataTypes.Guid, DataTypes.NText });
            dataTypeComboBox.SelectedItem = mapping.DataType;
            dataTypeComboBox.Enabled = isNew;
            Row("Datentyp:", dataTypeComboBox);
            unitTextBox = Row("Einheit:", "unitTextBox", mapping.Unit);
            formatTextBox = Row("Format:", "formatTextBox", mapping.Format);
            defaultValueTextBox = Row("Standardwert:", "defaultValueTextBox", FormatValue(mapping.DataType, DefaultValue(mapping)));
            descriptionTextBox = Row("Beschreibung:", "descriptionTextBox", mapping.Description);
            regularExpressionTextBox = Row("Prüfmuster:", "regularExpressionTextBox", mapping.RegularExpression);
            validationErrorMessageTextBox = Row("Fehlermeldung:", "validationErrorMessageTextBox", mapping.ValidationErrorMessage);
            requiredCheckBox.Checked = mapping.Required;
            Row("", requiredCheckBox);

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(164, top + 8), Name = "okButton" };
            var cancelButton = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(245, top + 8), Name = "cancelButton" };
            Controls.AddRange(new Control[] { okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(334, top + 44);
        }

        private TextBox Row(string caption, string name, string text)
        {
            var textBox = new TextBox { Name = name, Width = 220, Text = text ?? "" };
            Row(caption, textBox);
            return textBox;
        }

        private void Row(string caption, Control control)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(12, top + 3), AutoSize = true });
            control.Location = new Point(100, top);
            Controls.Add(control);
            top += 27;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // The entries go into a copy first, so a refused OK leaves the property untouched.
                var entered = new PropertyMapping();
                string error = Apply(entered);
                if (error == null)
                {
                    ValidationTask task = entered.Validate();
                    if (task.Result == ValidationResults.Error)
                        error = task.InnerText;
                }
                if (error != null)
                {
                    MessageBox.Show(this, error, "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    e.Cancel = true;
                }
                else
                    Apply(mapping);
            }
            base.OnFormClosing(e);
        }

        /// <summary>Writes the entries into the property; answers the message when they don't fit.</summary>
        private string Apply(PropertyMapping target)
        {
            DataTypes dataType = (DataTypes)dataTypeComboBox.SelectedItem;
            object defaultValue;
            try
            {
                defaultValue = ParseValue(dataType, defaultValueTextBox.Text);
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                return string.Format("Der Standardwert '{0}' ist kein Wert vom Typ {1}!", defaultValueTextBox.Text, dataType);
            }
            target.Name = nameTextBox.Text.Trim();
            target.DataType = dataType;
            target.Unit = unitTextBox.Text;
            target.Format = formatTextBox.Text;
            target.Description = descriptionTextBox.Text;
            target.RegularExpression = regularExpressionTextBox.Text;
            target.ValidationErrorMessage = validationErrorMessageTextBox.Text;
            target.Required = requiredCheckBox.Checked;
            SetDefaultValue(target, defaultValue);
            return null;
        }

        #region values by data type

        internal static object DefaultValue(DataProperty property)
        {
            switch (property.DataType)
            {
                case DataTypes.Int: return property.DefaultIntValue;
                case DataTypes.DateTime: return property.DefaultDateTimeValue;
                case DataTypes.Double: return property.DefaultDoubleValue;
                case DataTypes.Bool: return property.DefaultBoolValue;
                case DataTypes.Decimal: return property.DefaultDecimalValue;
                case DataTypes.Guid: return property.DefaultGuidValue;
                default: return property.DefaultTextValue;
            }
        }

        internal static void SetDefaultValue(DataProperty property, object value)
        {
            switch (property.DataType)
            {
                case DataTypes.Int: property.DefaultIntValue = (int)value; break;
                case DataTypes.DateTime: property.DefaultDateTimeValue = (DateTime)value; break;
                case DataTypes.Double: property.DefaultDoubleValue = (double)value; break;
                case DataTypes.Bool: property.DefaultBoolValue = (bool)value; break;
                case DataTypes.Decimal: property.DefaultDecimalValue = (decimal)value; break;
                case DataTypes.Guid: property.DefaultGuidValue = (Guid)value; break;
                default: property.DefaultTextValue = (string)value; break;
            }
        }

        /// <summary>The text of a value as the editors show it (current culture; Ja/Nein).</summary>
        internal static string FormatValue(DataTypes dataType, object value)
        {
            if (dataType == DataTypes.Bool)
                return (bool)value ? "Ja" : "Nein";
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The value of an entered text (an empty number is 0); FormatException or OverflowException
        /// when it is no value of the type.
        /// </summary>
        internal static object ParseValue(DataTypes dataType, string text)
        {
            text = text ?? "";
            if (text.Trim().Length == 0 && (dataType == DataTypes.Int || dataType == DataTypes.Double || dataType == DataTypes.Decimal))
                text = "0";
            switch (dataType)
            {
                case DataTypes.Int: return int.Parse(text.Trim(), CultureInfo.CurrentCulture);
                case DataTypes.DateTime: return DateTime.Parse(text.Trim(), CultureInfo.CurrentCulture);
                case DataTypes.Double: return double.Parse(text.Trim(), CultureInfo.CurrentCulture);
                case DataTypes.Decimal: return decimal.Parse(text.Trim(), CultureInfo.CurrentCulture);
                case DataTypes.Guid: return text.Trim().Length == 0 ? Guid.Empty : new Guid(text.Trim());
                case DataTypes.Bool:
                    if (text.Trim().Equals("Ja", StringComparison.OrdinalIgnoreCase))
                        return true;
                    if (text.Trim().Equals("Nein", StringComparison.OrdinalIgnoreCase))
                        return false;
                    return bool.Parse(text.Trim());
                default: return text;
            }
        }

        #endregion
    }
}
