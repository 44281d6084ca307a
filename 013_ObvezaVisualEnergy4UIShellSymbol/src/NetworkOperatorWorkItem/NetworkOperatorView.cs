using System.Drawing.Printing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.NetworkOperatorWorkItem
{
    /// <summary>A network operator; saved through the symbol library service.</summary>
    public class NetworkOperatorView : EditorView
    {
        private NetworkOperatorController controller;
        private NetworkOperator model;

        [CreateNew]
        public NetworkOperatorController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("NetworkOperator")]
        public NetworkOperator Model
        {
            set { model = value; Bind(model); }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new NetworkOperatorPrintDocument { NetworkOperator = model };
        }

        public bool SaveItem()
        {
            return Stored(SymbolLibService.UpdateNetworkOperator(model));
        }
    }
}
