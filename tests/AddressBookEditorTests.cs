using System;
using System.Linq;
using System.Windows.Forms;
using Obveza.Utility.Obis;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Xunit;
using static Obveza.Tests.ShellDriver;
using Region = Obveza.VisualEnergy4.Definitions.Common.Region;

namespace Obveza.Tests
{
    /// <summary>
    /// 013: the editors of countries, regions, network operators and energy suppliers, opened from
    /// the side panel "Stammdaten" and saved with the shell's commands.
    /// </summary>
    [Collection("Program database")]
    public class AddressBookEditorTests
    {
        private readonly SymbolLibService symbolLib = ProgramDatabase.Service<SymbolLibService>(ProgramDatabase.Login());

        public AddressBookEditorTests()
        {
            EnsureDefaultUsers();
        }

        #region helpers

        private Country NewCountry()
        {
            var country = new Country(Unique("Land"), "L");
            foreach (ObisGroupA medium in Enum.GetValues(typeof(ObisGroupA)))
                country.PeriodLengths[medium] = 60;
            Assert.True(symbolLib.UpdateCountry(country));
            return country;
        }

        /// <summary>A stored object of the editor's kind, by the editor's view name.</summary>
        private NamedObjectBase NewObject(string view)
        {
            switch (view)
            {
                case "CountryView":
                    return NewCountry();
                case "RegionView":
                    var region = new Region(Unique("Region"), "R", NewCountry());
                    Assert.True(symbolLib.UpdateRegion(region));
                    return region;
                case "NetworkOperatorView":
                    var networkOperator = new NetworkOperator { Name = Unique("Netzbetreiber") };
                    Assert.True(symbolLib.UpdateNetworkOperator(networkOperator));
                    return networkOperator;
                default:
                    var energySupplier = new EnergySupplier { Name = Unique("Energieversorger") };
                    Assert.True(symbolLib.UpdateEnergySupplier(energySupplier));
                    return energySupplier;
            }
        }

        private NamedObjectBase Stored(NamedObjectBase item)
        {
            if (item is Country)
                return symbolLib.GetCountry(item.Guid);
            if (item is Region)
                return symbolLib.GetRegion(item.Guid);
            if (item is NetworkOperator)
                return symbolLib.GetNetworkOperator(item.Guid);
            return symbolLib.GetEnergySupplier(item.Guid);
        }

        /// <summary>Enters the editor (which makes its work item the active one) and acts on it.</summary>
        private static Func<bool> InEditor(string viewType, Action<Control> action)
        {
            return OnView(viewType, view =>
            {
                Find<Control>(view, "nameTextBox").Focus();
                action(view);
            });
        }

        #endregion

        #region jobs

        [Fact]
        public void ACountryGetsItsShortNameAndShowsItsHolidays()
        {
            Country country = NewCountry();
            var holiday = new Holiday(Guid.NewGuid(), "Neujahr", new DateTime(2026, 1, 1));
            Assert.True(symbolLib.UpdateHoliday(holiday));
            Assert.True(symbolLib.AddHoliday(country, holiday.Guid));
            string[] holidays = null;
            RunShell(
                LogIn(),
                OnNode(country.Name, "editMenuItem"),
                InEditor("CountryView", view =>
                {
                    holidays = ((ListView)Find<Control>(view, "holidaysListView")).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    Find<Control>(view, "shortNameTextBox").Text = "NL";
                }),
                OnMainForm(Click("fileSaveMenuItem")),
                OnMainForm(Click("fileExitMenuItem")));

            Assert.Equal(new[] { "Neujahr" }, holidays);
            Assert.Equal("NL", symbolLib.GetCountry(country.Guid).ShortName);
        }

        [Fact]
        public void ARegionGetsItsShortNameAndMovesToAnotherCountry()
        {
            var region = (Region)NewObject("RegionView");
            Country other = NewCountry();
            RunShell(
                LogIn(),
                OnNode(region.Name, "editMenuItem"),
                InEditor("RegionView", view =>
                {
                    Find<Control>(view, "shortNameTextBox").Text = "NW";
                    var countries = (ComboBox)Find<Control>(view, "countryComboBox");
                    countries.SelectedItem = countries.Items.Cast<Country>().Single(c => c.Guid == other.Guid);
                }),
                OnMainForm(Click("fileSaveMenuItem")),
                OnMainForm(Click("fileExitMenuItem")));

            Region stored = symbolLib.GetRegion(region.Guid);
            Assert.Equal("NW", stored.ShortName);
            Assert.Equal(other.Guid, stored.CountryId);
        }

        /// <summary>The network operator's editor saves only when it is the active one (it acted only when inactive).</summary>
        [Theory]
        [InlineData("NetworkOperatorView")]
        [InlineData("EnergySupplierView")]
        public void ASupplierOrOperatorGetsItsNumberMediumAndWebAddress(string editor)
        {
            NamedObjectBase item = NewObject(editor);
            RunShell(
                LogIn(),
                OnNode(item.Name, "editMenuItem"),
                InEditor(editor, view =>
                {
                    Find<Control>(view, "numberTextBox").Text = "9907";
                    ((ComboBox)Find<Control>(view, "mediumComboBox")).SelectedItem = ObisGroupA.Gas;
                    Find<Control>(view, "urlTextBox").Text = "http://example.org";
                }),
                OnMainForm(Click("fileSaveMenuItem")),
                OnMainForm(Click("fileExitMenuItem")));

            NamedObjectBase stored = Stored(item);
            var networkOperator = stored as NetworkOperator;
            var energySupplier = stored as EnergySupplier;
            Assert.Equal(new object[] { "9907", ObisGroupA.Gas, "http://example.org" }, networkOperator != null
                ? new object[] { networkOperator.Number, networkOperator.ObisGroupA, networkOperator.Url }
                : new object[] { energySupplier.Number, energySupplier.ObisGroupA, energySupplier.Url });
        }

        #endregion

        #region closing, saving and help

        /// <summary>A save that fails (empty name) on closing the tab keeps the tab, its "*" and the stored object.</summary>
        [Theory]
        [InlineData("CountryView")]
        [InlineData("RegionView")]
        [InlineData("NetworkOperatorView")]
        [InlineData("EnergySupplierView")]
        public void AFailedSaveOnClosingTheTabKeepsTheEditorDirty(string editor)
        {
            NamedObjectBase item = NewObject(editor);
            string title = null;
            RunShell(
                LogIn(),
                OnNode(item.Name, "editMenuItem"),
                InEditor(editor, view => Find<Control>(view, "nameTextBox").Text = ""),
                OnMainForm(Click("closeMenuItem")),
                MessageBoxAnswered(DialogResult.Yes),
                MessageBoxAnswered(DialogResult.OK, text => Assert.Equal("Bitte geben Sie eine Bezeichnung ein!", text)),
                OnView(editor, view => title = view.Parent.Text),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No));

            Assert.Equal("*", title);
            Assert.Equal(item.Name, Stored(item).Name);
        }

        /// <summary>
        /// The first editor's Cancel on exit or logout holds, though clean editors opened after it
        /// answer the same question; they stay open.
        /// </summary>
        [Theory]
        [InlineData("fileExitMenuItem")]
        [InlineData("fileDoLoginMenuItem")]
        public void ACancelledExitOrLogoutKeepsTheShellAndEveryEditor(string menuItem)
        {
            string[] editors = { "CountryView", "RegionView", "NetworkOperatorView", "EnergySupplierView" };
            NamedObjectBase[] items = editors.Select(NewObject).ToArray();
            int open = 0;
            string user = null;
            RunShell(
                LogIn(),
                OnNode(items[0].Name, "editMenuItem"),
                InEditor(editors[0], view => Find<Control>(view, "shortNameTextBox").Text = "X"),
                OnNode(items[1].Name, "editMenuItem"),
                OnView(editors[1], view => { }),
                OnNode(items[2].Name, "editMenuItem"),
                OnView(editors[2], view => { }),
                OnNode(items[3].Name, "editMenuItem"),
                OnView(editors[3], view => { }),
                OnMainForm(Click(menuItem)),
                MessageBoxAnswered(DialogResult.Cancel, text => Assert.Contains(items[0].Name, text)),
                OnMainForm(main =>
                {
                    open = Descendants(main).Count(c => editors.Contains(c.GetType().Name));
                    user = UserStatus(main);
                }),
                OnMainForm(Click("fileExitMenuItem")),
                MessageBoxAnswered(DialogResult.No));

            Assert.Equal(4, open);
            Assert.Contains(Support, user);
        }

        /// <summary>Help opens for the active editor (the energy supplier's had no command handler).</summary>
        [Theory]
        [InlineData("NetworkOperatorView", "Netzbetreiber")]
        [InlineData("EnergySupplierView", "Energieversorger")]
        public void HelpOpensForTheActiveEditor(string editor, string kind)
        {
            NamedObjectBase item = NewObject(editor);
            RunShell(
                LogIn(),
                OnNode(item.Name, "editMenuItem"),
                InEditor(editor, view => { }),
                OnMainForm(Click("helpMenuItem")),
                ClosedWindow(f => f.Text == "Hilfe - Eigenschaften von " + kind + " bearbeiten"),
                OnMainForm(Click("fileExitMenuItem")));
        }

        #endregion
    }
}
