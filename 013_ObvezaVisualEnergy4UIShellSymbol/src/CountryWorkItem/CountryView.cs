using System.Drawing.Printing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.CountryWorkItem
{
    /// <summary>A country; saved through the symbol library service.</summary>
    public class CountryView : EditorView
    {
        private CountryController controller;
        private Country model;

        [CreateNew]
        public CountryController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("Country")]
        public Country Model
        {
            set { model = value; Bind(model); }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new CountryPrintDocument { Country = model, RegionCount = SymbolLibService.GetRegions(model.Guid).Count };
        }

        public bool SaveItem()
        {
            return Stored(SymbolLibService.UpdateCountry(model));
        }
    }
}
