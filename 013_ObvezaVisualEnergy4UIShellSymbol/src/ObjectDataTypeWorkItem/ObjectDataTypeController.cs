using Microsoft.Practices.CompositeUI;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem
{
    /// <summary>
    /// Controller für das ObjectDataTypeWorkItem.
    /// </summary>
    public class ObjectDataTypeController : Controller
    {
        /// <summary>
        /// Every action below is passed to this work unit, so calling one before the
        /// ObjectDataTypeWorkItem setter has run throws a NullReferenceException.
        /// </summary>
        private ObjectDataTypeWorkItem workItem;
        private MainWorkItem.MainWorkItem mainWorkItem;
        private SymbolLibService symbolLibService;
        private IShellExtensionService shellService;
        private ObjectDataTypeView view;

        /// <summary>
        /// Setzt das ObjectDataTypeWorkItem.
        /// </summary>
        [ServiceDependency(Type = typeof(WorkItem))]
        public ObjectDataTypeWorkItem ObjectDataTypeWorkItem
        { 
            set
            {
                this.workItem = value;

                // A null value clears workItem but keeps the previously stored mainWorkItem.
                if (this.workItem != null)
                {
                    // The parent is only kept if it is a MainWorkItem; any other parent leaves
                    // mainWorkItem null.
                    this.mainWorkItem = this.workItem.Parent as MainWorkItem.MainWorkItem;
                }
            }
        }

        /// <summary>
        /// Stellt den SymbolLibService bereit.
        /// </summary>
        [ServiceDependency]
        public SymbolLibService SymbolLibService
        {
            internal get { return this.symbolLibService; }
            set { this.symbolLibService = value; }
        }

        /// <summary>
        /// Stellt den IShellExtensionService bereit.
        /// </summary>
        [ServiceDependency]
        public IShellExtensionService IShellExtensionService
        {
            internal get { return shellService; }
            set { this.shellService = value; }
        }

        /// <summary>
        /// Write-only: the view is stored here but no member of this controller reads it back.
        /// </summary>
        internal ObjectDataTypeView View
        {
            set
            {
                this.view = value;
            }
        }

        /// <summary>
        /// Event-Handler für den Aufruf des 'Löschen'-MenuItem-Befehls aus der ContextMenuStrip
        /// </summary>
        /// <remarks>Der Aufruf wird an das WorkItem weitergereicht.</remarks>
        internal void OnDeleteObjectDataTypeWorkItem()
        {
            this.workItem.FireOnDeleteWorkItem();
        }

        /// <summary>
        /// Liefert die Properties des ObjectDataType.
        /// </summary>
        internal DataPropertyCollection GetObjectDataProperties()
        {
            return this.workItem.GetObjectDataProperties();
        }

        /// <summary>
        /// Liefert, ob der ObjectDataType geändert wurde.
        /// </summary>
        internal bool IsDirty()
        {
            return this.workItem.IsDirty();
        }

        /// <summary>
        /// Liefert, ob der Datentyp gelöscht werden kann.
        /// </summary>
        internal bool CanDeleteObjectDataDefault(System.Guid guid)
        {
            // The guid is passed through as is; which default may be deleted is decided by the
            // work unit.
            return this.workItem.canDeleteObjectDataDefault(guid);
        }

        /// <summary>
        /// Informiert den Aufrufer über geänderte Eigenschaften.
        /// </summary>
        internal void FireOnObjectDataPropertiesChanged()
        {
            this.workItem.FireOnObjectDataPropertiesChanged();
        }

        /// <summary>
        /// Löst die Bearbeitung der Standardwerte des Datentyps aus.
        /// </summary>
        internal void EditDataTypeDefaults()
        {
            this.workItem.FireOnEditDataTypeDefaults();
        }

        private DataType GetDataType()
        {
            // Returns null when the state entry is missing or holds something other than a
            // DataType.
            return this.State["ObjectDataType"] as DataType;
        }

        internal void SetShellMenuState()
        {
            this.workItem.SetShellMenuState();
        }
    }
}
