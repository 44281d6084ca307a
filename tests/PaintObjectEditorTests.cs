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

        private static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        private static Func<bool> LogIn()
        {
            return Answer("LoginForm", DialogResult.OK, "userNameTextBox", Support, "passwordTextBox", SupportPassword);
        }

        private static Func<bool> OnPanel(Action<Control> action)
        {
            return OnView("MainView", action);
        }

        private static Action<Control> ClickPanel(string menuItem)
        {
            return view => view.BeginInvoke((Action)(() => Field<ToolStripMenuItem>(view, menuItem).PerformClick()));
        }

        /// <summary>Selects the object's node in the panel's tree and clicks the menu item, as its context menu does.</summary>
        private static Func<bool> OnNode(string name, string menuItem)
        {
            return OnPanel(view =>
            {
                TreeView tree = Field<TreeView>(view, "treeView");
                tree.SelectedNode = All(tree.Nodes).First(n => n.Text == name);
                ClickPanel(menuItem)(view);
            });
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        /// <summary>Runs the action on the shown paint object editor once it shows that object.</summary>
        private static Func<bool> OnEditor(string name, Action<Control> action)
        {
            bool done = false;
            Func<bool> step = OnView("PaintObjectView", view =>
            {
                if (view.Controls.Find("nameTextBox", true).Single().Text != name)
                    return;
                action(view);
                done = true;
            });
            return () => step() && done;
        }

        private static T Control<T>(Control view, string name) where T : Control
        {
            return (T)view.Controls.Find(name, true).Single();
        }

        private static void Choose(Control view, string comboBox, string item)
        {
            ComboBox box = Control<ComboBox>(view, comboBox);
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
                    Control<CheckBox>(view, "meteringPointCheckBox").Checked = true;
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
                OnEditor(name, view => Control<CheckBox>(view, "meteringPointCheckBox").Checked = true),
                OnMainForm(Click("fileSaveAsMenuItem")),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", copyName),
                OnEditor(copyName, view => Assert.True(Control<CheckBox>(view, "meteringPointCheckBox").Checked)),
                OnTabs(t => tabs = t),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No, text => Assert.Contains(name, text)));

            Assert.Equal(new[] { name + "*", copyName }, tabs);
            PaintObject original = Stored(name), copy = Stored(copyName);
            Assert.NotEqual(original.Guid, copy.Guid);
            Assert.False(original.HasMeteringPoint);
            Assert.True(copy.HasMeteringPoint);
        }
    }
}
