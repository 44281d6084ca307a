using System;
using System.Linq;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Xunit;
using static Obveza.Tests.ShellDriver;

namespace Obveza.Tests
{
    /// <summary>
    /// 013: the master-data module as the shell loads it from ProfileCatalog.xml, driven through
    /// its side panel ("Stammdaten") on the program database.
    /// </summary>
    [Collection("Program database")]
    public class SymbolLibModuleTests
    {
        private readonly SymbolLibService symbolLib = ProgramDatabase.Service<SymbolLibService>(ProgramDatabase.Login());

        public SymbolLibModuleTests()
        {
            EnsureDefaultUsers();
        }

        private static Func<bool> OnPanel(Action<Control> action)
        {
            return OnView("MainView", action);
        }

        private static Action<Control> ClickPanel(string menuItem)
        {
            return view => view.BeginInvoke((Action)(() => Field<ToolStripMenuItem>(view, menuItem).PerformClick()));
        }

        private static TreeNode Node(Control view, string text)
        {
            return All(Field<TreeView>(view, "treeView").Nodes).FirstOrDefault(n => n.Text == text);
        }

        private static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        [Fact]
        public void ANewCountryIsStoredListedInTheTreeAndOpenedInItsEditor()
        {
            string name = "Land " + Guid.NewGuid().ToString("N").Substring(0, 6);
            bool listed = false;
            RunShell(
                Answer("LoginForm", DialogResult.OK, "userNameTextBox", Support, "passwordTextBox", SupportPassword),
                OnPanel(ClickPanel("newCountryMenuItem")),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", name),
                OnView("CountryView", view => listed = Node(Open("MainForm").Controls.Find("treeView", true).First().Parent, name) != null),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.True(listed);
            Assert.Contains(symbolLib.GetCountries(), c => c.Name == name);
        }
    }
}
