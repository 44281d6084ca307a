using System;
using System.Linq;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Xunit;
using static Obveza.Tests.ShellDriver;

namespace Obveza.Tests
{
    /// <summary>
    /// 013: the editors of a data type (its properties) and of its defaults, opened through the
    /// module's side panel, saved through the shell's menu and read back through the service.
    /// </summary>
    [Collection("Program database")]
    public class DataTypeEditorTests
    {
        private readonly SymbolLibService symbolLib = ProgramDatabase.Service<SymbolLibService>(ProgramDatabase.Login());

        public DataTypeEditorTests()
        {
            EnsureDefaultUsers();
        }

        /// <summary>Clicks the button of the shown view (or form) of that type once it is there.</summary>
        private static Func<bool> ClickIn(string typeName, string button)
        {
            return () =>
            {
                Control owner = Open(typeName) ?? (Open("MainForm") == null ? null : Descendants(Open("MainForm")).FirstOrDefault(c => c.GetType().Name == typeName && c.Visible));
                if (owner == null)
                    return false;
                owner.BeginInvoke((Action)(() => Field<Button>(owner, button).PerformClick()));
                return true;
            };
        }

        /// <summary>The view of that type in the main window, shown or in a tab behind.</summary>
        private static Control AnyView(string typeName)
        {
            return Descendants(Open("MainForm")).First(c => c.GetType().Name == typeName);
        }

        /// <summary>A data type with one text property, stored through the service.</summary>
        private DataType StoredDataType(bool required)
        {
            var property = new DataProperty { Name = "Farbe", DataType = DataTypes.String, RegularExpression = "", ValidationErrorMessage = "" };
            Assert.True(symbolLib.StoreObjectDataProperty(property));
            var dataType = new DataType { Name = "Typ " + Guid.NewGuid().ToString("N").Substring(0, 6) };
            PropertyMapping mapping = symbolLib.GetObjectDataProperties().Find(property.Guid).CreateMapping();
            mapping.FieldName = "String1";
            mapping.Required = required;
            dataType.Properties.Add(mapping);
            Assert.True(symbolLib.StoreDataType(dataType, false));
            return dataType;
        }

        [Fact]
        public void APropertysDefaultSurvivesTwoSavesOfItsDataType()
        {
            string name = "Typ " + Guid.NewGuid().ToString("N").Substring(0, 6);
            Func<DataType> stored = () => symbolLib.GetObjectDataTypes().FirstOrDefault(t => t.Name == name);
            RunShell(
                LogIn(),
                OnPanel(ClickPanel("newObjectDataTypeMenuItem")),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", name),
                ClickIn("ObjectDataTypeView", "newPropertyButton"),
                Answer("DataPropertyForm", DialogResult.OK, "nameTextBox", "Hersteller", "defaultValueTextBox", "Obveza"),
                OnMainForm(Click("fileSaveMenuItem")),
                ClickIn("DoChangesForm", "okButton"),
                () => !TabTitle(AnyView("ObjectDataTypeView")).EndsWith("*"),
                OnView("ObjectDataTypeView", view => Field<ListView>(view, "propertiesListView").Items[0].Selected = true),
                ClickIn("ObjectDataTypeView", "editPropertyButton"),
                Answer("DataPropertyForm", DialogResult.OK, "unitTextBox", "Firma"),
                OnMainForm(Click("fileSaveMenuItem")),
                ClickIn("DoChangesForm", "okButton"),
                () => symbolLib.GetObjectDataType(stored().Guid).Properties.Single().Unit == "Firma",
                OnMainForm(Click("fileExitMenuItem")));

            PropertyMapping mapping = symbolLib.GetObjectDataType(stored().Guid).Properties.Single();
            Assert.Equal(new[] { "Hersteller", "Firma", "Obveza", "String1" }, new[] { mapping.Name, mapping.Unit, mapping.DefaultTextValue, mapping.FieldName });
            Assert.Contains(symbolLib.GetObjectDataProperties(), p => p.Guid == mapping.PropertyGuid && p.Name == "Hersteller");
        }

        [Fact]
        public void ACancelledBatchWriteLeavesTheDataTypeUnsaved()
        {
            DataType dataType = StoredDataType(false);
            RunShell(
                LogIn(),
                OnNode(dataType.Name, "editMenuItem"),
                ClickIn("ObjectDataTypeView", "newPropertyButton"),
                Answer("DataPropertyForm", DialogResult.OK, "nameTextBox", "Spannung"),
                OnMainForm(Click("fileSaveMenuItem")),
                Answer("DoChangesForm", DialogResult.Cancel),
                () => TabTitle(AnyView("ObjectDataTypeView")).EndsWith("*"),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No));

            Assert.Equal("Farbe", symbolLib.GetObjectDataType(dataType.Guid).Properties.Single().Name);
            Assert.DoesNotContain(symbolLib.GetObjectDataProperties(), p => p.Name == "Spannung");
        }

        [Fact]
        public void ADefaultAddedInTheDefaultsEditorIsStoredWhenTheShellSavesIt()
        {
            DataType dataType = StoredDataType(false);
            RunShell(
                LogIn(),
                OnNode(dataType.Name, "editMenuItem"),
                ClickIn("ObjectDataTypeView", "editDefaultsButton"),
                OnView("DefaultCollectionView", view =>
                {
                    Assert.Equal("Vorgaben für Datentyp '" + dataType.Name + "'", Field<GroupBox>(view, "defaultsGroupBox").Text);
                    Field<Button>(view, "addDefaultButton").PerformClick();
                    Field<DataGridView>(view, "defaultsGridView").Rows[0].Cells[0].Value = "rot";
                }),
                OnMainForm(Click("fileSaveMenuItem")),
                () => symbolLib.GetDefaults(dataType.Guid).Count == 1,
                () => !TabTitle(AnyView("DefaultCollectionView")).EndsWith("*"),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.Equal("rot", symbolLib.GetDefaults(dataType.Guid).Single().DefaultProperties.Single().TextValue);
        }

        #region refused save, cancelled closing and deleting

        // A save that the view refuses keeps the tab dirty (and is asked about on exit); the first
        // Cancel on closing keeps the shell and the other editors open; deleting the data type
        // closes its defaults editor. (That Save acts in the shown data type editor, not in the
        // ones behind, the first test shows.)

        [Fact]
        public void ARefusedSaveKeepsTheDefaultsEditorDirty()
        {
            DataType dataType = StoredDataType(true);
            string refusal = null, question = null;
            RunShell(
                LogIn(),
                OnNode(dataType.Name, "editMenuItem"),
                ClickIn("ObjectDataTypeView", "editDefaultsButton"),
                ClickIn("DefaultCollectionView", "addDefaultButton"),
                () => TabTitle(AnyView("DefaultCollectionView")).EndsWith("*"),
                OnMainForm(Click("fileSaveMenuItem")),
                MessageBoxAnswered(DialogResult.OK, text => refusal = text),
                () => TabTitle(AnyView("DefaultCollectionView")).EndsWith("*"),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No, text => question = text));

            Assert.Contains("erforderliche Eigenschaft", refusal);
            Assert.Contains("Vorgaben", question);
            Assert.Empty(symbolLib.GetDefaults(dataType.Guid));
        }

        [Fact]
        public void ClosingTheShellStopsAtTheFirstCancel()
        {
            DataType dataType = StoredDataType(false);
            DateTime cancelled = DateTime.MaxValue;
            RunShell(
                LogIn(),
                OnNode(dataType.Name, "editMenuItem"),
                ClickIn("ObjectDataTypeView", "editDefaultsButton"),
                ClickIn("DefaultCollectionView", "addDefaultButton"),
                () => { AnyView("ObjectDataTypeView").Controls.Find("descriptionTextBox", true).Single().Text = "geändert"; return true; },
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.Cancel),
                () => { cancelled = DateTime.Now; return true; },
                // Half a second for a second question that must not come (answered No, it would
                // let the shell close).
                () =>
                {
                    Form box = Open("MessageBoxForm");
                    if (box != null)
                        box.DialogResult = DialogResult.No;
                    return box != null || DateTime.Now - cancelled > TimeSpan.FromSeconds(0.5);
                },
                () => TabTitle(AnyView("ObjectDataTypeView")).EndsWith("*") && TabTitle(AnyView("DefaultCollectionView")).EndsWith("*"),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No),
                MessageBoxAnswered(DialogResult.No));

            Assert.Empty(symbolLib.GetDefaults(dataType.Guid));
        }

        [Fact]
        public void DeletingADataTypeClosesItsDefaultsEditor()
        {
            DataType dataType = StoredDataType(false);
            bool defaultsEditorOpen = true;
            RunShell(
                LogIn(),
                OnNode(dataType.Name, "editMenuItem"),
                ClickIn("ObjectDataTypeView", "editDefaultsButton"),
                OnView("DefaultCollectionView", view => { }),
                OnNode(dataType.Name, "deleteMenuItem"),
                MessageBoxAnswered(DialogResult.Yes),
                () => !symbolLib.DataTypeExists(dataType.Guid),
                () => { defaultsEditorOpen = Descendants(Open("MainForm")).Any(c => c.GetType().Name == "DefaultCollectionView"); return true; },
                OnMainForm(Click("fileExitMenuItem")));

            Assert.False(defaultsEditorOpen);
        }

        #endregion
    }
}
