using System.Drawing.Printing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.DefaultCollectionWorkItem
{
    /// <summary>The default values of a data type; saved through the symbol library service.</summary>
    public class DefaultCollectionView : EditorView
    {
        private DefaultCollectionController controller;
        private DefaultCollection model;

        [CreateNew]
        public DefaultCollectionController Controller
        {
            set { controller = value; controller.View = this; }
        }

        [State("ObjectDataDefaults")]
        public DefaultCollection Model
        {
            set { model = value; }
        }

        public override void SetShellMenuState()
        {
            controller.SetShellMenuState();
        }

        protected override PrintDocument CreatePrintDocument()
        {
            return new DefaultCollectionPrintDocument { DefaultCollection = model, DataTypeName = dataType.Name };
        }

        private DataType dataType;
        internal readonly System.Windows.Forms.GroupBox defaultsGroupBox = new System.Windows.Forms.GroupBox { Location = new System.Drawing.Point(12, 44), Size = new System.Drawing.Size(360, 60) };

        public DefaultCollectionView()
        {
            nameTextBox.ReadOnly = true;
            Controls.Add(defaultsGroupBox);
        }

        [State("ObjectDataType")]
        public DataType DataType
        {
            set { dataType = value; SetNewName(dataType == null ? "" : dataType.Name); }
        }

        public bool SaveItem()
        {
            return Stored(SymbolLibService.StoreDefaults(dataType.Guid, model));
        }

        /// <summary>The data properties changed elsewhere; the name is all this view shows of them.</summary>
        public void UpdateObjectDataProperties()
        {
            SetNewName(dataType.Name);
        }
    }
}
