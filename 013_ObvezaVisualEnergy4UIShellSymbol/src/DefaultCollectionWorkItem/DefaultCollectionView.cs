using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Validation;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.DefaultCollectionWorkItem
{
    /// <summary>
    /// The defaults of a data type: one row per default, one column per property of the data type.
    /// Saved through the symbol library service.
    /// </summary>
    public class DefaultCollectionView : EditorView
    {
        private DefaultCollectionController controller;
        private DefaultCollection model;
        private DataType dataType;
        private bool binding;

        internal readonly GroupBox defaultsGroupBox = new GroupBox { Location = new Point(12, 44), Size = new Size(600, 320), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, Name = "defaultsGroupBox" };
        internal readonly DataGridView defaultsGridView = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false, Name = "defaultsGridView" };
        internal readonly Button addDefaultButton = new Button { Text = "Hinzufügen", Name = "addDefaultButton", AutoSize = true };
        internal readonly Button removeDefaultButton = new Button { Text = "Entfernen", Name = "removeDefaultButton", AutoSize = true };

        public DefaultCollectionView()
        {
            Size = new Size(640, 400);
            nameTextBox.ReadOnly = true;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { addDefaultButton, removeDefaultButton });
            defaultsGroupBox.Controls.Add(defaultsGridView);
            defaultsGroupBox.Controls.Add(buttons);
            Controls.Add(defaultsGroupBox);

            defaultsGridView.CellValueChanged += defaultsGridView_CellValueChanged;
            addDefaultButton.Click += delegate { AddDefault(); };
            removeDefaultButton.Click += delegate { RemoveDefault(); };
        }

        [CreateNew]
        public DefaultCollectionController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("ObjectDataDefaults")]
        public DefaultCollection Model
        {
            set { model = value; ShowDefaults(); }
        }

        [State("ObjectDataType")]
        public DataType DataType
        {
            set
            {
                dataType = value;
                SetNewName(dataType == null ? "" : dataType.Name);
                defaultsGroupBox.Text = string.Format("Vorgaben für Datentyp '{0}'", dataType == null ? "" : dataType.Name);
                ShowDefaults();
            }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new DefaultCollectionPrintDocument { DefaultCollection = model, DataTypeName = dataType.Name };
        }

        /// <summary>Checks every value and stores the defaults; a failure is shown and answers false.</summary>
        public bool SaveItem()
        {
            defaultsGridView.EndEdit();
            ValidationTask error = model.SelectMany(defaultObject => defaultObject.DefaultProperties)
                .Select(property => property.Validate()).FirstOrDefault(task => task.Result == ValidationResults.Error);
            if (error != null)
            {
                MessageBox.Show(this, error.InnerText, "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return Stored(() => SymbolLibService.StoreDefaults(dataType.Guid, model));
        }

        /// <summary>Property definitions were written elsewhere: the column captions follow their names.</summary>
        public void UpdateObjectDataProperties()
        {
            DataType stored = SymbolLibService.GetObjectDataType(dataType.Guid);
            if (stored == null)
                return;
            foreach (DataGridViewColumn column in defaultsGridView.Columns)
            {
                PropertyMapping mapping = stored.Properties.Find((Guid)column.Tag);
                if (mapping != null)
                    column.HeaderText = mapping.Name;
            }
        }

        #region defaults

        private void ShowDefaults()
        {
            if (model == null || dataType == null)
                return;
            binding = true;
            defaultsGridView.Rows.Clear();
            defaultsGridView.Columns.Clear();
            foreach (PropertyMapping mapping in dataType.Properties)
            {
                int index = defaultsGridView.Columns.Add(mapping.FieldName, mapping.Name);
                defaultsGridView.Columns[index].Tag = mapping.Guid;
            }
            foreach (Default defaultObject in model)
                AddRow(defaultObject);
            binding = false;
        }

        private void AddRow(Default defaultObject)
        {
            int index = defaultsGridView.Rows.Add();
            DataGridViewRow row = defaultsGridView.Rows[index];
            row.Tag = defaultObject;
            for (int i = 0; i < defaultsGridView.Columns.Count && i < defaultObject.DefaultProperties.Count; i++)
                row.Cells[i].Value = ValueText(defaultObject.DefaultProperties[i]);
        }

        private void AddDefault()
        {
            Default defaultObject = dataType.CreateDefault();
            model.Add(defaultObject);
            binding = true;
            AddRow(defaultObject);
            binding = false;
            SetDirty(true);
        }

        /// <summary>A default that something refers to stays.</summary>
        private void RemoveDefault()
        {
            if (defaultsGridView.CurrentRow == null)
                return;
            var defaultObject = (Default)defaultsGridView.CurrentRow.Tag;
            if (!controller.CanDeleteObjectDataDefault(defaultObject.Guid))
            {
                MessageBox.Show(this, "Die Vorgabe wird noch verwendet und kann nicht entfernt werden.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            model.Remove(defaultObject);
            defaultsGridView.Rows.Remove(defaultsGridView.CurrentRow);
            SetDirty(true);
        }

        private void defaultsGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (binding || e.RowIndex < 0 || e.ColumnIndex < 0)
                return;
            DataGridViewRow row = defaultsGridView.Rows[e.RowIndex];
            DefaultProperty property = ((Default)row.Tag).DefaultProperties[e.ColumnIndex];
            string text = row.Cells[e.ColumnIndex].Value as string;
            try
            {
                SetValue(property, DataPropertyForm.ParseValue(property.DataType, text));
                SetDirty(true);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                MessageBox.Show(this, string.Format("Der Wert '{0}' ist für '{1}' ungültig!", text, property.Name), "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            binding = true;
            row.Cells[e.ColumnIndex].Value = ValueText(property);
            binding = false;
        }

        /// <summary>The value as the grid shows it; a value read as empty from the store shows the property's default.</summary>
        private static string ValueText(DefaultProperty property)
        {
            object value;
            switch (property.DataType)
            {
                case DataTypes.Int: value = property.IntValue == int.MinValue ? property.DefaultIntValue : property.IntValue; break;
                case DataTypes.DateTime: value = property.DateTimeValue == DateTime.MinValue ? property.DefaultDateTimeValue : property.DateTimeValue; break;
                case DataTypes.Double: value = property.DoubleValue == double.MinValue ? property.DefaultDoubleValue : property.DoubleValue; break;
                case DataTypes.Decimal: value = property.DecimalValue == decimal.MinValue ? property.DefaultDecimalValue : property.DecimalValue; break;
                case DataTypes.Bool: value = property.BoolValue; break;
                case DataTypes.Guid: value = property.GuidValue; break;
                default: value = property.TextValue; break;
            }
            return DataPropertyForm.FormatValue(property.DataType, value);
        }

        private static void SetValue(DefaultProperty property, object value)
        {
            switch (property.DataType)
            {
                case DataTypes.Int: property.IntValue = (int)value; break;
                case DataTypes.DateTime: property.DateTimeValue = (DateTime)value; break;
                case DataTypes.Double: property.DoubleValue = (double)value; break;
                case DataTypes.Decimal: property.DecimalValue = (decimal)value; break;
                case DataTypes.Bool: property.BoolValue = (bool)value; break;
                case DataTypes.Guid: property.GuidValue = (Guid)value; break;
                default: property.TextValue = (string)value; break;
            }
        }

        #endregion
    }
}
