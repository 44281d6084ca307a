using System;
using System.Linq;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.Utility.Obis;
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

        /// <summary>Clicks Stammdateneditor > item in the shell's Datei > Neu menu or its New button.</summary>
        private static Func<bool> ShellNew(string site, string item)
        {
            return OnMainForm(main => main.BeginInvoke((Action)(() => Module(main, site, item).PerformClick())));
        }

        private static ToolStripItem Module(Form main, string site, string item)
        {
            var editor = (ToolStripMenuItem)Field<ToolStripDropDownItem>(main, site).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Stammdateneditor");
            return editor.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item);
        }

        private void StoreCountry(string name)
        {
            var country = new Country(name, name);
            foreach (ObisGroupA group in Enum.GetValues(typeof(ObisGroupA)))
                country.PeriodLengths[group] = 60;
            symbolLib.UpdateCountry(country);
        }

        [Fact]
        public void ANewCountryIsStoredListedInTheTreeAndOpenedInItsEditor()
        {
            string name = "Land " + Guid.NewGuid().ToString("N").Substring(0, 6);
            bool listed = false;
            RunShell(
                LogIn(),
                OnPanel(ClickPanel("newCountryMenuItem")),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", name),
                OnView("CountryView", editor => { }),
                OnPanel(view => listed = Node(view, name) != null),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.True(listed);
            Assert.Contains(symbolLib.GetCountries(), c => c.Name == name);
        }

        [Fact]
        public void SymbolsAreFiledCopiedMovedAndRenamedInTheirFolders()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            string folder = "Ordner " + tag, symbol = "Symbol " + tag;
            // The id that the count alone would give the copy (after this one and the new symbol) is taken.
            string taken = string.Format("9-9-99-{0:000}", symbolLib.GetAllSymbols().Count + 3);
            Assert.True(symbolLib.SaveSymbol(new Symbol("Belegt " + Guid.NewGuid().ToString("N"), Guid.NewGuid(), taken)));
            RunShell(
                LogIn(),
                OnNode("Symbole", "newFolderMenuItem"),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", folder),
                OnNode("Symbole", "newSymbolMenuItem"),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", symbol),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", "1-1-01-" + tag),
                OnView("SymbolView", editor => { }),
                OnNode(symbol, "copyMenuItem"),
                OnNode(folder, "pasteMenuItem"),
                OnNode(symbol, "cutMenuItem"),
                OnNode(folder, "pasteMenuItem"),
                OnNode(symbol, "renameMenuItem"),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", symbol + " neu"),
                OnPanel(view => Assert.Equal(folder, Node(view, symbol + " neu").Parent.Text)),
                OnMainForm(Click("fileExitMenuItem")));

            var stored = symbolLib.GetAllSymbols().Cast<Symbol>().Where(s => s.Name.Contains(tag)).ToList();
            Guid folderGuid = symbolLib.GetAllFolders().Cast<Folder>().Single(f => f.Name == folder).Guid;
            Assert.Equal(new[] { "Kopie von " + symbol, symbol + " neu" }, stored.Select(s => s.Name).OrderBy(n => n));
            Assert.All(stored, s => Assert.Equal(folderGuid, s.Parent));
            Assert.NotEqual(stored[0].SymbolLibId, stored[1].SymbolLibId);
            Assert.Single(symbolLib.GetAllSymbols(), s => s.SymbolLibId == taken);
        }

        [Fact]
        public void ACountryIsDeletedOnlyWithoutItsRegions()
        {
            string country = "Land " + Guid.NewGuid().ToString("N").Substring(0, 6), region = "Region von " + country;
            string refusal = null;
            RunShell(
                LogIn(),
                OnPanel(ClickPanel("newCountryMenuItem")),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", country),
                OnNode(country, "newRegionMenuItem"),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", region),
                OnNode(country, "deleteMenuItem"),
                MessageBoxAnswered(DialogResult.Yes),
                MessageBoxAnswered(DialogResult.OK, text => refusal = text),
                OnNode(region, "deleteMenuItem"),
                MessageBoxAnswered(DialogResult.Yes),
                OnPanel(view => Assert.Null(Node(view, region))),
                OnMainForm(Click("fileExitMenuItem")));

            Guid countryGuid = symbolLib.GetCountries().Single(c => c.Name == country).Guid;
            Assert.StartsWith("Das Objekt '" + country + "' konnte nicht gelöscht werden.", refusal);
            Assert.Empty(symbolLib.GetRegions(countryGuid));
        }

        [Fact]
        public void TheShellsNewMenusCreateEachKindAskingItsNameFirst()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            bool emptyRefused = false, regionOutsideACountry = true;
            RunShell(
                LogIn(),
                Select("Zeichenobjekte"),
                ShellNew("fileNewMenuItem", "Zeichenobjekt"),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", "Zeichenobjekt " + tag),
                OnView("PaintObjectView", editor => { }),
                Select("Datentypen"),
                ShellNew("newButton", "Datentyp"),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", "Datentyp " + tag),
                OnView("ObjectDataTypeView", editor => { }),
                Select("Energieversorger"),
                ShellNew("fileNewMenuItem", "Energieversorger"),
                () =>
                {
                    Form form = Open("RenameForm");
                    if (form == null)
                        return false;
                    form.Controls.Find("nameTextBox", true).Single().Text = " ";
                    emptyRefused = !form.Controls.Find("okButton", true).Single().Enabled;
                    return true;
                },
                Answer("RenameForm", DialogResult.OK, "nameTextBox", "Energieversorger " + tag),
                OnView("EnergySupplierView", editor => { }),
                Select("Netzbetreiber"),
                OnMainForm(main => regionOutsideACountry = Module(main, "newButton", "Region").Enabled),
                ShellNew("newButton", "Netzbetreiber"),
                Answer("RenameForm", DialogResult.OK, "nameTextBox", "Netzbetreiber " + tag),
                OnView("NetworkOperatorView", editor => { }),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.True(emptyRefused);
            Assert.False(regionOutsideACountry);
            Assert.Contains(symbolLib.GetAllPaintObjects().Cast<PaintObject>(), o => o.Name == "Zeichenobjekt " + tag);
            Assert.Contains(symbolLib.GetObjectDataTypes().Cast<DataType>(), t => t.Name == "Datentyp " + tag);
            Assert.Contains(symbolLib.GetEnergySuppliers(), e => e.Name == "Energieversorger " + tag);
            Assert.Contains(symbolLib.GetNetworkOperators(), n => n.Name == "Netzbetreiber " + tag);
        }

        [Fact]
        public void WithoutTheSysAdminRoleThePanelOnlyShows()
        {
            string user = "betrachter-" + Guid.NewGuid().ToString("N").Substring(0, 6), country = "Land von " + user;
            SecurityManager.CreateUser(user, user + "@example.org", "geheim", null);
            StoreCountry(country);
            bool mayAdd = true, mayDelete = true;
            RunShell(
                LogIn(user, "geheim"),
                () => { StoreCountry(country + " neu"); return true; },
                OnPanel(view => view.BeginInvoke((Action)(() => Field<ToolStripButton>(view, "reloadButton").PerformClick()))),
                Select(country + " neu"),
                OnNode(country, "copyMenuItem"),
                OnPanel(view =>
                {
                    mayAdd = Field<ToolStripMenuItem>(view, "newCountryMenuItem").Enabled;
                    mayDelete = Field<ToolStripMenuItem>(view, "deleteMenuItem").Enabled;
                }),
                OnNode(country, "editMenuItem"),
                OnView("CountryView", editor => { }),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.False(mayAdd);
            Assert.False(mayDelete);
        }
    }
}
