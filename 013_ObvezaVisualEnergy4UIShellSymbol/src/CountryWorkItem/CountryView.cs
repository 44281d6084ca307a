using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.CountryWorkItem
{
    /// <summary>
    /// A country: its name and short name, and the holidays linked to it (shown only); saved
    /// through the symbol library service.
    /// </summary>
    public class CountryView : EditorView
    {
        private readonly TextBox shortNameTextBox = new TextBox { Location = new Point(110, 40), Width = 260, Name = "shortNameTextBox" };
        private readonly ListView holidaysListView = new ListView { Location = new Point(110, 68), Size = new Size(260, 150), View = View.Details, FullRowSelect = true, Name = "holidaysListView" };
        private CountryController controller;
        private Country model;
        private bool binding;

        public CountryView()
        {
            Controls.Add(new Label { Text = "Kurzbezeichnung:", Location = new Point(12, 43), AutoSize = true });
            Controls.Add(shortNameTextBox);
            Controls.Add(new Label { Text = "Feiertage:", Location = new Point(12, 71), AutoSize = true });
            holidaysListView.Columns.Add("Bezeichnung", 170);
            holidaysListView.Columns.Add("Datum", 80);
            Controls.Add(holidaysListView);
            shortNameTextBox.TextChanged += delegate
            {
                if (binding)
                    return;
                model.ShortName = shortNameTextBox.Text;
                SetDirty(true);
            };
        }

        [CreateNew]
        public CountryController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("Country")]
        public Country Model
        {
            set
            {
                model = value;
                Bind(model);
                binding = true;
                shortNameTextBox.Text = model == null ? "" : model.ShortName;
                binding = false;
            }
        }

        /// <summary>The holidays are read once the service is injected and the view is shown.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (model == null)
                return;
            foreach (Holiday holiday in SymbolLibService.GetHolidaysOfCountry(model.Guid))
                holidaysListView.Items.Add(new ListViewItem(new[] { holiday.Name, holiday.Date.ToShortDateString() }));
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new CountryPrintDocument { Country = model, RegionCount = SymbolLibService.GetRegions(model.Guid).Count };
        }

        /// <summary>Stores the country; false (after telling the user) when the name is empty or the store fails.</summary>
        public bool SaveItem()
        {
            if (!ValidateName(true))
                return false;
            return Stored(() => SymbolLibService.UpdateCountry(model));
        }
    }
}
