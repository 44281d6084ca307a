using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Validation;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Common;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem
{
    /// <summary>
    /// A data type: its name, description and the properties it consists of. Properties are shared
    /// by all data types; new and changed property definitions wait here until the work item saves
    /// the data type, and are then written in one go through the DoChangesForm.
    /// </summary>
    public class ObjectDataTypeView : EditorView
    {
        private ObjectDataTypeController controller;
        private DataType model;
        private DataPropertyCollection objectDataProperties;
        private readonly DataPropertyCollection addedProperties = new DataPropertyCollection();
        private readonly DataPropertyCollection changedProperties = new DataPropertyCollection();
        private bool binding;

        internal readonly TextBox descriptionTextBox = new TextBox { Location = new Point(110, 40), Width = 260, Name = "descriptionTextBox" };
        internal readonly ListView propertiesListView = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Dock = DockStyle.Fill, Name = "propertiesListView" };
        internal readonly ComboBox availablePropertiesComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200, Name = "availablePropertiesComboBox" };
        internal readonly Button addPropertyButton = new Button { Text = "Hinzufügen", Name = "addPropertyButton", AutoSize = true };
        internal readonly Button newPropertyButton = new Button { Text = "Neu...", Name = "newPropertyButton", AutoSize = true };
        internal readonly Button editPropertyButton = new Button { Text = "Bearbeiten...", Name = "editPropertyButton", AutoSize = true };
        internal readonly Button removePropertyButton = new Button { Text = "Entfernen", Name = "removePropertyButton", AutoSize = true };
        internal readonly Button editDefaultsButton = new Button { Text = "Vorgaben bearbeiten...", Name = "editDefaultsButton", AutoSize = true };

        public ObjectDataTypeView()
        {
            Size = new Size(640, 400);
            Controls.Add(new Label { Text = "Beschreibung:", Location = new Point(12, 43), AutoSize = true });
            Controls.Add(descriptionTextBox);

            propertiesListView.Columns.Add("Name", 140);
            propertiesListView.Columns.Add("Datentyp", 80);
            propertiesListView.Columns.Add("Einheit", 60);
            propertiesListView.Columns.Add("Standardwert", 100);
            propertiesListView.Columns.Add("Feld", 80);
            propertiesListView.Columns.Add("Erforderlich", 80);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { availablePropertiesComboBox, addPropertyButton, newPropertyButton, editPropertyButton, removePropertyButton, editDefaultsButton });
            var propertiesGroupBox = new GroupBox { Text = "Eigenschaften", Location = new Point(12, 70), Size = new Size(600, 300), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            propertiesGroupBox.Controls.Add(propertiesListView);
            propertiesGroupBox.Controls.Add(buttons);
            Controls.Add(propertiesGroupBox);

            descriptionTextBox.TextChanged += delegate
            {
                if (binding)
                    return;
                model.Description = descriptionTextBox.Text;
                SetDirty(true);
            };
            propertiesListView.DoubleClick += delegate { EditProperty(); };
            addPropertyButton.Click += delegate { AddProperty(); };
            newPropertyButton.Click += delegate { NewProperty(); };
            editPropertyButton.Click += delegate { EditProperty(); };
            removePropertyButton.Click += delegate { RemoveProperty(); };
            editDefaultsButton.Click += delegate { EditDefaults(); };
        }

        [CreateNew]
        public ObjectDataTypeController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("ObjectDataType")]
        public DataType Model
        {
            set
            {
                model = value;
                Bind(model);
                binding = true;
                descriptionTextBox.Text = model == null ? "" : model.Description;
                binding = false;
                ShowProperties();
            }
        }

        [State("ObjectDataProperties")]
        public DataPropertyCollection ObjectDataProperties
        {
            set { objectDataProperties = value; ShowProperties(); }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new DataTypePrintDocument { DataType = model };
        }

        /// <summary>The work item saved this data type: nothing is left unsaved here.</summary>
        [EventSubscription("topic://NamedObjectBaseSaved")]
        public void OnNamedObjectBaseSaved(object sender, DataEventArgs<NamedObjectBase> args)
        {
            if (model != null && args.Data.Guid.Equals(model.Guid))
                SetDirty(false);
        }

        /// <summary>
        /// Checks the name and every property; then writes the new and changed property definitions
        /// (the DoChangesForm lists them, OK writes them). The work item stores the data type only
        /// when this answers true.
        /// </summary>
        public bool ValidateObjects(bool showMessage)
        {
            if (!ValidateName(showMessage))
                return false;
            ValidationTask error = model.Validate().GetOperations().FirstOrDefault(task => task.Result == ValidationResults.Error);
            if (error != null)
            {
                if (showMessage)
                    MessageBox.Show(this, error.InnerText, "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (addedProperties.Count + changedProperties.Count == 0)
                return true;

            using (DoChangesForm form = new DoChangesForm())
            {
                form.symbolLibService = SymbolLibService;
                form.addedProperties.AddRange(addedProperties);
                form.changedProperties.AddRange(changedProperties);
                bool done = form.ShowDialog(this) == DialogResult.OK;
                // What the form has written has left its lists.
                int pending = addedProperties.Count + changedProperties.Count;
                addedProperties.RemoveAll(property => !form.addedProperties.Exists(property.Guid));
                changedProperties.RemoveAll(property => !form.changedProperties.Exists(property.Guid));
                if (addedProperties.Count + changedProperties.Count < pending)
                    controller.FireOnObjectDataPropertiesChanged();
                return done;
            }
        }

        /// <summary>
        /// Property definitions were written (here or in another data type's editor): the list of
        /// properties to choose from and this data type's copies of the definitions are read again.
        /// </summary>
        public void UpdateObjectDataProperties()
        {
            DataPropertyCollection properties = controller.GetObjectDataProperties();
            if (properties == null)
                return;
            objectDataProperties = properties;
            foreach (PropertyMapping mapping in model.Properties)
            {
                DataProperty property = properties.Find(mapping.PropertyGuid);
                if (property != null && !addedProperties.Exists(mapping.PropertyGuid) && !changedProperties.Exists(mapping.PropertyGuid))
                    CopyDefinition(property, mapping);
            }
            ShowProperties();
        }

        #region properties

        private void ShowProperties()
        {
            propertiesListView.Items.Clear();
            availablePropertiesComboBox.Items.Clear();
            if (model == null)
                return;
            foreach (PropertyMapping mapping in model.Properties)
            {
                var item = new ListViewItem(mapping.Name) { Tag = mapping };
                item.SubItems.Add(mapping.DataType.ToString());
                item.SubItems.Add(mapping.Unit);
                item.SubItems.Add(DataPropertyForm.FormatValue(mapping.DataType, DataPropertyForm.DefaultValue(mapping)));
                item.SubItems.Add(mapping.FieldName);
                item.SubItems.Add(mapping.Required ? "Ja" : "Nein");
                propertiesListView.Items.Add(item);
            }
            if (objectDataProperties != null)
                foreach (DataProperty property in objectDataProperties)
                    if (!model.Properties.Exists(property))
                        availablePropertiesComboBox.Items.Add(new PropertyItem(property));
            if (availablePropertiesComboBox.Items.Count > 0)
                availablePropertiesComboBox.SelectedIndex = 0;
        }

        private PropertyMapping SelectedMapping()
        {
            return propertiesListView.SelectedItems.Count == 0 ? null : (PropertyMapping)propertiesListView.SelectedItems[0].Tag;
        }

        private void SelectMapping(PropertyMapping mapping)
        {
            foreach (ListViewItem item in propertiesListView.Items)
                item.Selected = item.Tag == mapping;
        }

        /// <summary>Adds the property chosen from the stored ones.</summary>
        private void AddProperty()
        {
            var chosen = availablePropertiesComboBox.SelectedItem as PropertyItem;
            if (chosen == null)
                return;
            PropertyMapping mapping = chosen.Property.CreateMapping();
            CopyDefinition(chosen.Property, mapping);
            Add(mapping);
        }

        /// <summary>Defines a new property and adds it.</summary>
        private void NewProperty()
        {
            var mapping = new PropertyMapping { PropertyGuid = Guid.NewGuid(), Name = "", Unit = "", Format = "", Description = "", RegularExpression = "", ValidationErrorMessage = "" };
            using (var form = new DataPropertyForm(mapping, true))
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
            addedProperties.Add(ToProperty(mapping));
            Add(mapping);
        }

        private void Add(PropertyMapping mapping)
        {
            // Each property of the data type keeps its values of the defaults in a field of its own,
            // named by its data type and a number.
            int number = 1;
            while (model.Properties.Any(other => other.FieldName == mapping.DataType.ToString() + number))
                number++;
            mapping.FieldName = mapping.DataType.ToString() + number;
            model.Properties.Add(mapping);
            ShowProperties();
            SelectMapping(mapping);
            SetDirty(true);
        }

        private void EditProperty()
        {
            PropertyMapping mapping = SelectedMapping();
            if (mapping == null)
                return;
            using (var form = new DataPropertyForm(mapping, false))
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
            DataProperty property = ToProperty(mapping);
            if (addedProperties.Exists(property.Guid))
                addedProperties[addedProperties.FindIndex(added => added.Guid == property.Guid)] = property;
            else
            {
                changedProperties.RemoveAll(changed => changed.Guid == property.Guid);
                changedProperties.Add(property);
            }
            ShowProperties();
            SelectMapping(mapping);
            SetDirty(true);
        }

        /// <summary>Takes the property out of this data type; the property itself stays stored.</summary>
        private void RemoveProperty()
        {
            PropertyMapping mapping = SelectedMapping();
            if (mapping == null)
                return;
            model.Properties.Remove(mapping);
            addedProperties.RemoveAll(added => added.Guid == mapping.PropertyGuid);
            ShowProperties();
            SetDirty(true);
        }

        /// <summary>The defaults editor reads the stored data type, so unsaved changes come first.</summary>
        private void EditDefaults()
        {
            if (CanSave())
            {
                MessageBox.Show(this, "Bitte speichern Sie zuerst die Änderungen am Datentyp.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            controller.EditDataTypeDefaults();
        }

        /// <summary>The shared definition of a property, from this data type's copy of it.</summary>
        private static DataProperty ToProperty(PropertyMapping mapping)
        {
            var property = new DataProperty { Guid = mapping.PropertyGuid };
            CopyDefinition(mapping, property);
            return property;
        }

        private static void CopyDefinition(DataProperty from, DataProperty to)
        {
            to.Name = from.Name;
            to.DataType = from.DataType;
            to.Description = from.Description;
            to.Format = from.Format;
            to.Unit = from.Unit;
            to.RegularExpression = from.RegularExpression ?? "";
            to.ValidationErrorMessage = from.ValidationErrorMessage ?? "";
            to.IsSystemObject = from.IsSystemObject;
            DataPropertyForm.SetDefaultValue(to, DataPropertyForm.DefaultValue(from));
        }

        /// <summary>A stored property in the choice list, shown by name.</summary>
        private sealed class PropertyItem
        {
            internal readonly DataProperty Property;

            internal PropertyItem(DataProperty property)
            {
                Property = property;
            }

            public override string ToString()
            {
                return Property.ToString("L");
            }
        }

        #endregion
    }
}
