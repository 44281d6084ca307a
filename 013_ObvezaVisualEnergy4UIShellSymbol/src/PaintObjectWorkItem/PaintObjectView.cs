using System.Drawing.Printing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.PaintObjectWorkItem
{
    /// <summary>A paint object; the work item stores it.</summary>
    public class PaintObjectView : EditorView
    {
        private PaintObjectController controller;
        private PaintObject model;

        [CreateNew]
        public PaintObjectController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("PaintObject")]
        public PaintObject Model
        {
            set { model = value; Bind(model); }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new PaintObjectPrintDocument { Paintobject = model };
        }

        public override bool CanSaveAs() { return true; }

        /// <summary>The work item stores the paint object once it is valid.</summary>
        public bool ValidateItem(bool showMessage)
        {
            return Stored(ValidateName(showMessage));
        }

        /// <summary>Keeps the stored image: this view draws nothing yet.</summary>
        public void CreateImage()
        {
            model.SetImage(model.GetImage());
        }

        public void SymbolAdded(Symbol symbol) { }
        public void SymbolChanged(Symbol symbol) { }
        public void SymbolDeleted(Symbol symbol) { }
    }
}
