using System.Drawing.Printing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.RegionWorkItem
{
    /// <summary>A region of a country; saved through the symbol library service.</summary>
    public class RegionView : EditorView
    {
        private RegionController controller;
        private Region model;

        [CreateNew]
        public RegionController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("Regio")]
        public Region Model
        {
            set { model = value; Bind(model); }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new RegionPrintDocument { Region = model, CitiesCount = SymbolLibService.GetCities(model).Count };
        }

        public bool SaveItem()
        {
            return Stored(SymbolLibService.UpdateRegion(model));
        }

        /// <summary>Shows the stored state of the region again.</summary>
        public void RefreshView()
        {
            Bind(model);
        }
    }
}
