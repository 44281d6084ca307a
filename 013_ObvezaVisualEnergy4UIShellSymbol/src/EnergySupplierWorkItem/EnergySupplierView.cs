using System.Drawing.Printing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.EnergySupplierWorkItem
{
    /// <summary>An energy supplier; saved through the symbol library service.</summary>
    public class EnergySupplierView : EditorView
    {
        private EnergySupplierController controller;
        private EnergySupplier model;

        [CreateNew]
        public EnergySupplierController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("EnergySupplier")]
        public EnergySupplier Model
        {
            set { model = value; Bind(model); }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new EnergySupplierPrintDocument { EnergySupplier = model };
        }

        public bool SaveItem()
        {
            return Stored(SymbolLibService.UpdateEnergySupplier(model));
        }
    }
}
