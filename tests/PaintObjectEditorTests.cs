using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Xunit;
using static Obveza.Tests.ShellDriver;

namespace Obveza.Tests
{
    /// <summary>
    /// 013: the paint object editor ("Zeichenobjekt"), opened from the side panel "Stammdaten" and
    /// driven through its fields and the shell's commands, on the program database.
    /// </summary>
    [Collection("Program database")]
    public class PaintObjectEditorTests
    {
        private readonly SymbolLibService symbolLib = ProgramDatabase.Service<SymbolLibService>(ProgramDatabase.Login());

        public PaintObjectEditorTests()
        {
            EnsureDefaultUsers();
        }

        /// <summary>Clicks into the shown paint object editor once it shows that object, and runs the action on it.</summary>
        private static Func<bool> OnEditor(string name, Action<Control> action)
        {
            bool done = false;
            Func<bool> step = OnView("PaintObjectView", view =>
            {
                Control nameTextBox = view.Controls.Find("nameTextBox", true).Single();
                if (nameTextBox.Text != name)
                    return;
                nameTextBox.Focus();
                action(view);
                done = true;
            });
            return () => step() && done;
        }

        private static void Choose(Control view, string comboBox, string item)
        {
            ComboBox box = Find<ComboBox>(view, comboBox);
            box.SelectedItem = box.Items.Cast<object>().Single(i => i.ToString() == item);
        }

        private static Func<bool> OnTabs(Action<string[]> action)
        {
            return OnMainForm(main => action(Field<TabControl>(main, "tabWorkspace").TabPages.Cast<TabPage>().Select(p => p.Text).ToArray()));
        }

        private Symbol StoredSymbol(ObisGroupA medium, Color color)
        {
            var symbol = new Symbol(Unique("Schalter"), Guid.NewGuid(), "9-9-99-" + new Random().Next(100, 999)) { ObisGroupA = medium };
            using (var image = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(image))
                    g.Clear(color);
                symbol.SetImage(image);
            }
            Assert.True(symbolLib.SaveSymbol(symbol));
            return symbol;
        }

        private PaintObject StoredPaintObject(string name)
        {
            var paintObject = new PaintObject { Name = name, ObisGroupA = ObisGroupA.Electricity };
            Assert.True(symbolLib.SavePaintObject(paintObject));
            return paintObject;
        }

        private PaintObject Stored(string name)
        {
            return symbolLib.GetAllPaintObjects().SingleOrDefault(p => p.Name == name);
        }

        [Fact]
        public void ANewPaintObjectGetsSymbolBAndAMeteringPointAndIsSavedWithItsImage()
        {
            Symbol symbol = StoredSymbol(ObisGroupA.Electricity, Color.Red);
            string name = Unique("Abgang");
            string[] tabs = null;
            RunShell(
                LogIn(),
                OnPanel(ClickPanel("newPaintObjectMenuItem")),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", name),
                OnEditor(name, view =>
                {
                    Choose(view, "mediumComboBox", "Electricity");
                    Choose(view, "symbolBComboBox", symbol.SymbolIndicator);
                    Find<CheckBox>(view, "meteringPointCheckBox").Checked = true;
                }),
                OnTabs(t => Assert.Contains(name + "*", t)),
                OnMainForm(Click("fileSaveMenuItem")),
                OnTabs(t => tabs = t),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.Contains(name, tabs);
            PaintObject stored = Stored(name);
            Assert.Equal(ObisGroupA.Electricity, stored.ObisGroupA);
            Assert.Equal(symbol.Guid, stored.SymbolB.SymbolGuid);
            Assert.Null(stored.SymbolC);
            Assert.True(stored.HasMeteringPoint);
            using (var image = (Bitmap)stored.GetImage())
            {
                Assert.Equal(new Size(40, 30), image.Size);
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(20, 15).ToArgb());
            }
        }

        [Fact]
        public void SaveAsStoresACopyUnderTheNewNameAndOpensIt()
        {
            string name = Unique("Einspeisung");
            string copyName = name + " Kopie";
            string[] tabs = null;
            RunShell(
                LogIn(),
                OnPanel(ClickPanel("newPaintObjectMenuItem")),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", name),
                OnEditor(name, view => Find<CheckBox>(view, "meteringPointCheckBox").Checked = true),
                OnMainForm(Click("fileSaveAsMenuItem")),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", copyName),
                OnEditor(copyName, view => Assert.True(Find<CheckBox>(view, "meteringPointCheckBox").Checked)),
                OnTabs(t => tabs = t),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No, text => Assert.Contains(name, text)));

            Assert.Equal(new[] { name + "*", copyName }, tabs);
            PaintObject original = Stored(name), copy = Stored(copyName);
            Assert.NotEqual(original.Guid, copy.Guid);
            Assert.False(original.HasMeteringPoint);
            Assert.True(copy.HasMeteringPoint);
        }
        [Fact]
        public void SaveAndSaveAsActOnTheActiveEditorOnly()
        {
            string first = StoredPaintObject(Unique("Zuleitung")).Name, second = StoredPaintObject(Unique("Abzweig")).Name;
            string[] tabs = null;
            var askedFor = new List<string>();
            RunShell(
                LogIn(),
                OnNode(first, "editMenuItem"),
                OnEditor(first, view => Find<CheckBox>(view, "meteringPointCheckBox").Checked = true),
                OnNode(second, "editMenuItem"),
                OnEditor(second, view => Find<CheckBox>(view, "meteringPointCheckBox").Checked = true),
                OnMainForm(Click("fileSaveMenuItem")),
                OnTabs(t => tabs = t),
                OnMainForm(Click("fileSaveAsMenuItem")),
                CancelRenameForms(askedFor),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No, text => Assert.Contains(first, text)));

            Assert.Equal(new[] { first + "*", second }, tabs);
            Assert.Equal(new[] { second }, askedFor);
            Assert.False(Stored(first).HasMeteringPoint);
            Assert.True(Stored(second).HasMeteringPoint);
        }

        /// <summary>Cancels every RenameForm that opens within a second; records the names they offered.</summary>
        private static Func<bool> CancelRenameForms(List<string> names)
        {
            DateTime start = DateTime.MaxValue;
            return () =>
            {
                if (start == DateTime.MaxValue)
                    start = DateTime.Now;
                Form form = Open("RenameForm");
                if (form != null && form.DialogResult == DialogResult.None)
                {
                    names.Add(form.Controls.Find("nameTextBox", true).Single().Text);
                    form.DialogResult = DialogResult.Cancel;
                }
                return DateTime.Now - start > TimeSpan.FromSeconds(1);
            };
        }

        /// <summary>Help opens for the active editor (it acted on inactive ones).</summary>
        [Fact]
        public void HelpOpensForTheActiveEditor()
        {
            string name = StoredPaintObject(Unique("Vorschau")).Name;
            RunShell(
                LogIn(),
                OnNode(name, "editMenuItem"),
                OnEditor(name, view => { }),
                OnMainForm(Click("helpMenuItem")),
                ClosedWindow(f => f.Text == "Hilfe - Eigenschaften von Zeichenobjekt bearbeiten"),
                OnMainForm(Click("fileExitMenuItem")));
        }

        [Fact]
        public void ACancelledLogoutOrExitKeepsEveryEditorOpen()
        {
            string changed = StoredPaintObject(Unique("Trafo")).Name, clean = StoredPaintObject(Unique("Kupplung")).Name;
            string user = null;
            var tabs = new List<string[]>();
            RunShell(
                LogIn(),
                OnNode(changed, "editMenuItem"),
                OnEditor(changed, view => Find<CheckBox>(view, "meteringPointCheckBox").Checked = true),
                OnNode(clean, "editMenuItem"),
                OnEditor(clean, view => { }),
                OnMainForm(main => user = UserStatus(main)),
                OnMainForm(Click("fileDoLoginMenuItem")),
                MessageBoxAnswered(DialogResult.Cancel, text => Assert.Contains(changed, text)),
                OnMainForm(main => { Assert.Equal(user, UserStatus(main)); }),
                OnTabs(t => tabs.Add(t)),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.Cancel),
                OnTabs(t => tabs.Add(t)),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No));

            Assert.All(tabs, t => Assert.Equal(new[] { changed + "*", clean }, t));
        }

        [Fact]
        public void RenamingOrDeletingThePaintObjectInThePanelUpdatesOrClosesItsEditor()
        {
            string name = StoredPaintObject(Unique("Messfeld")).Name, newName = Unique("Messfeld neu");
            string[] renamedTabs = null, deletedTabs = null;
            RunShell(
                LogIn(),
                OnNode(name, "editMenuItem"),
                OnEditor(name, view => { }),
                OnNode(name, "renameMenuItem"),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", newName),
                OnEditor(newName, view => Find<CheckBox>(view, "meteringPointCheckBox").Checked = true),
                OnMainForm(Click("fileSaveMenuItem")),
                OnTabs(t => renamedTabs = t),
                OnNode(newName, "deleteMenuItem"),
                MessageBoxAnswered(DialogResult.Yes),
                OnTabs(t => deletedTabs = t),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.Equal(new[] { newName }, renamedTabs);
            Assert.Empty(deletedTabs);
            Assert.Null(Stored(name));
            Assert.Null(Stored(newName));
        }

        [Fact]
        public void APaintObjectWithoutNameIsNotSavedAndItsEditorStaysOpen()
        {
            string name = StoredPaintObject(Unique("Reserve")).Name;
            var tabs = new List<string[]>();
            RunShell(
                LogIn(),
                OnNode(name, "editMenuItem"),
                OnEditor(name, view => Find<TextBox>(view, "nameTextBox").Text = ""),
                OnMainForm(Click("fileSaveMenuItem")),
                OnTabs(t => tabs.Add(t)),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.Yes),
                OnTabs(t => tabs.Add(t)),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No));

            Assert.All(tabs, t => Assert.Equal(new[] { "*" }, t));
            Assert.NotNull(Stored(name));
        }
        [Fact]
        public void ReopeningAnOpenPaintObjectKeepsItsChanges()
        {
            string name = StoredPaintObject(Unique("Kuppelfeld")).Name;
            var tabs = new List<string[]>();
            RunShell(
                LogIn(),
                OnNode(name, "editMenuItem"),
                OnEditor(name, view => Find<CheckBox>(view, "meteringPointCheckBox").Checked = true),
                OnNode(name + " *", "editMenuItem"),
                OnEditor(name, view => Assert.True(Find<CheckBox>(view, "meteringPointCheckBox").Checked)),
                OnTabs(t => tabs.Add(t)),
                OnMainForm(Click("fileSaveMenuItem")),
                OnTabs(t => tabs.Add(t)),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.Equal(new[] { new[] { name + "*" }, new[] { name } }, tabs);
            Assert.True(Stored(name).HasMeteringPoint);
        }
    }
}
