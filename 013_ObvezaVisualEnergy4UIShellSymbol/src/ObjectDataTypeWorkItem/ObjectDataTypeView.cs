using System.Drawing.Printing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem
{
    /// <summary>A data type; the work item stores it.</summary>
    public class ObjectDataTypeView : EditorView
    {
        private ObjectDataTypeController controller;
        private DataType model;

        [CreateNew]
        public ObjectDataTypeController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("ObjectDataType")]
        public DataType Model
        {
            set { model = value; Bind(model); }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new DataTypePrintDocument { DataType = model };
        }

        /// <summary>The work item stores the data type once it is valid.</summary>
        public bool ValidateObjects(bool showMessage)
        {
            return Stored(ValidateName(showMessage));
        }

        /// <summary>The data properties changed elsewhere; the name is all this view shows of them.</summary>
        public void UpdateObjectDataProperties()
        {
            Bind(model);
        }
    }
}
