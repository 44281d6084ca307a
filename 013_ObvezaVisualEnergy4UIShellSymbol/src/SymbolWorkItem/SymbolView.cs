using System.Drawing.Printing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
    /// <summary>A symbol; the work item stores it.</summary>
    public class SymbolView : EditorView
    {
        private SymbolController controller;
        private Symbol model;

        [CreateNew]
        public SymbolController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("Symbol")]
        public Symbol Model
        {
            set { model = value; Bind(model); }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new SymbolPrintDocument { Symbol = model };
        }

        public override bool CanSaveAs() { return true; }

        /// <summary>An element copied in another symbol editor, to paste here.</summary>
        public Obveza.VisualEnergy4.Definitions.Svg.SvgElement ElementToPaste { get; set; }

        /// <summary>The work item stores the symbol once it is valid.</summary>
        public bool ValidateItem(bool showMessage)
        {
            return Stored(ValidateName(showMessage));
        }

        /// <summary>Keeps the stored image: this view draws nothing yet.</summary>
        public void CreateImage()
        {
            model.SetImage(model.GetImage());
        }
    }
}
