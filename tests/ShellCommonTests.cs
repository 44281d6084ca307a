using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Data;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>The shell's common dialogs (012) on the services over the database stand-in, driven as a user does (under Xvfb).</summary>
    [Collection("Program database")]
    public class ShellCommonTests
    {
        private readonly IAppContext login = ProgramDatabase.Login();
        private readonly string unique = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();

        /// <summary>Answers the modal windows the next clicks open, one after the other, each once it is shown.</summary>
        private static void Answer(params (string type, Action<Form> act)[] steps)
        {
            int next = 0;
            Form answered = null;
            var timer = new Timer { Interval = 20 };
            timer.Tick += (s, e) =>
            {
                if (answered != null && answered.Visible)
                    return;
                answered = null;
                Form form = next < steps.Length ? Application.OpenForms.Cast<Form>().ToList().LastOrDefault(f => f.Visible && f.GetType().Name == steps[next].type) : null;
                if (form != null)
                    steps[next++].act(answered = form);
                else if (next == steps.Length)
                    timer.Dispose();
            };
            timer.Start();
        }

        private static (string, Action<Form>) Enter(string name, string identification) => ("MeteringPointForm", form =>
        {
            form.Controls["nameTextBox"].Text = name;
            form.Controls["identificationTextBox"].Text = identification;
            ((Button)form.Controls["okButton"]).PerformClick();
        });

        private static void Click(Form form, string button) => ((Button)form.Controls[button]).PerformClick();

        private MeteringPoint Stored(Guid guid) => ProgramDatabase.Service<ProjectService>(login).getMeteringPoints().Single(m => m.Guid == guid);

        [Fact]
        public void MeteringPointsAreListedAddedEditedAndSelected()
        {
            var projects = ProgramDatabase.Service<ProjectService>(login);
            var location = new Location { Name = "Werk", ParentGuid = Guid.NewGuid() };
            var heating = new MeteringPoint { Name = "Heizung", Identification = "H" + unique, LocationID = location.Guid, ProjectID = location.ParentGuid, DataSourceType = DataSourceType.File };
            Assert.True(projects.SaveMeteringPoint(heating));

            using (var dialog = new SelectMeteringPointDlg(projects, ProgramDatabase.Service<SymbolLibService>(login), location) { SelectionMode = true })
            {
                dialog.Show();
                var list = (ListView)dialog.Controls["listView"];
                ListViewItem row = list.Items[heating.Guid.ToString("N")];
                Assert.Equal(new[] { "Heizung", "Datei", "H" + unique }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text));

                Answer(Enter("Kälte", "k" + unique));
                Click(dialog, "addButton");
                MeteringPoint added = dialog.SelectedMeteringPoint;
                Assert.Equal("Kälte", added.Name);
                Assert.Equal(("Kälte", "K" + unique, location.Guid, location.ParentGuid), (Stored(added.Guid).Name, Stored(added.Guid).Identification, Stored(added.Guid).LocationID, Stored(added.Guid).ProjectID));

                Answer(Enter("Kälte Nord", "k" + unique));
                Click(dialog, "editButton");
                Assert.Equal("Kälte Nord", Stored(added.Guid).Name);
                Assert.Same(added, dialog.SelectedMeteringPoint);
                Assert.Equal("Kälte Nord", list.SelectedItems[0].Text);
            }
        }

        [Fact]
        public void ATakenIdentificationIsRefusedAndCancellingKeepsThePoint()
        {
            var projects = ProgramDatabase.Service<ProjectService>(login);
            var location = new Location { Name = "Werk", ParentGuid = Guid.NewGuid() };
            var first = new MeteringPoint { Name = "Strom", Identification = "S" + unique, LocationID = location.Guid, ProjectID = location.ParentGuid };
            var second = new MeteringPoint { Name = "Gas", Identification = "G" + unique, LocationID = location.Guid, ProjectID = location.ParentGuid };
            Assert.True(projects.SaveMeteringPoint(first) && projects.SaveMeteringPoint(second));

            using (var dialog = new SelectMeteringPointDlg(projects, ProgramDatabase.Service<SymbolLibService>(login), location))
            {
                dialog.Show();
                ((ListView)dialog.Controls["listView"]).Items[second.Guid.ToString("N")].Selected = true;
                Answer(Enter("Gas", "s" + unique), ("MessageBoxForm", box => box.Close()), ("MeteringPointForm", form => Click(form, "cancelButton")));
                Click(dialog, "editButton");
            }
            Assert.Equal("G" + unique, second.Identification);
            Assert.Equal("G" + unique, Stored(second.Guid).Identification);
        }

        [Fact]
        public void NetworkOperatorsAreFilteredByNumberAndSelected()
        {
            var symbols = ProgramDatabase.Service<SymbolLibService>(login);
            var passau = new NetworkOperator(Guid.NewGuid(), "Netz Passau") { Number = unique + "-1" };
            var linz = new NetworkOperator(Guid.NewGuid(), "Netz Linz") { Number = unique + "-2" };
            Assert.True(symbols.UpdateNetworkOperator(passau) && symbols.UpdateNetworkOperator(linz));

            using (var form = new SelectNetworkOperatorsForm(symbols))
            {
                form.Show();
                var list = (ListView)form.Controls["networkOperatorsListView"];
                form.Controls["filterTextBox"].Text = unique + "-2";
                for (var watch = Stopwatch.StartNew(); list.Items.Count != 1 && watch.ElapsedMilliseconds < 5000;)
                    Application.DoEvents();
                Assert.Equal("Netz Linz", list.Items.Cast<ListViewItem>().Single().Text);
                Assert.False(form.Controls["okButton"].Enabled);

                list.Items[0].Selected = true;
                Assert.Equal(linz.Guid, form.SelectedNetworkOperators.Single().Guid);
                Assert.True(form.Controls["okButton"].Enabled);
            }
        }
    }
}
