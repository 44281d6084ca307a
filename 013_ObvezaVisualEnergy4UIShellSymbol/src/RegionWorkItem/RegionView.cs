using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;
using Region = Obveza.VisualEnergy4.Definitions.Common.Region;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.RegionWorkItem
{
    /// <summary>A region: its name, short name and country; saved through the symbol library service.</summary>
    public class RegionView : EditorView
    {
        private readonly TextBox shortNameTextBox = new TextBox { Location = new Point(110, 40), Width = 260, Name = "shortNameTextBox" };
        private readonly ComboBox countryComboBox = new ComboBox { Location = new Point(110, 68), Width = 260, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Name = "countryComboBox" };
        private RegionController controller;
        private Region model;
        private bool binding;

        public RegionView()
        {
            Controls.Add(new Label { Text = "Kurzbezeichnung:", Location = new Point(12, 43), AutoSize = true });
            Controls.Add(shortNameTextBox);
            Controls.Add(new Label { Text = "Land:", Location = new Point(12, 71), AutoSize = true });
            Controls.Add(countryComboBox);
            shortNameTextBox.TextChanged += delegate
            {
                if (binding)
                    return;
                model.ShortName = shortNameTextBox.Text;
                SetDirty(true);
            };
            countryComboBox.SelectedIndexChanged += delegate
            {
                if (binding)
                    return;
                model.Country = (Country)countryComboBox.SelectedItem;
                SetDirty(true);
            };
        }

        [CreateNew]
        public RegionController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("Regio")]
        public Region Model
        {
            set { model = value; RefreshView(); }
        }

        /// <summary>The countries are read once the service is injected and the view is shown.</summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            countryComboBox.Items.AddRange(SymbolLibService.GetCountries().ToArray());
            RefreshView();
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new RegionPrintDocument { Region = model, CitiesCount = SymbolLibService.GetCities(model).Count };
        }

        /// <summary>Stores the region; false (after telling the user) when the name is empty or the store fails.</summary>
        public bool SaveItem()
        {
            if (!ValidateName(true))
                return false;
            return Stored(() => SymbolLibService.UpdateRegion(model));
        }

        /// <summary>Shows the region's fields again; its country object is the listed one of its CountryId.</summary>
        public void RefreshView()
        {
            Bind(model);
            if (model == null)
                return;
            binding = true;
            shortNameTextBox.Text = model.ShortName;
            Country country = countryComboBox.Items.Cast<Country>().FirstOrDefault(c => c.Guid == model.CountryId);
            if (country != null)
                model.Country = country;
            countryComboBox.SelectedItem = country;
            binding = false;
        }
    }
}
