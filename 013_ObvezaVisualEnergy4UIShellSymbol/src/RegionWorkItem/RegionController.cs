/*
 * Controls the region work item. The block injects the work item, the symbol library service and
 * the shell extension service into this class. The class also caches the parent MainWorkItem and
 * holds the view it is given. Its internal methods forward dirty-state, app-context and shell-menu
 * calls to the work item, so the work item must be injected before any of them is used.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Common;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.RegionWorkItem
{   
    public class RegionController : Controller 
    {
        private RegionWorkItem workItem;
        private MainWorkItem.MainWorkItem mainWorkItem;
       
        private SymbolLibService symbolLibService = null; // injected by the CAB.

        private IShellExtensionService shellService = null; // injected by the CAB.

        private RegionView view ;

        #region intialization
        [ServiceDependency(Type = typeof(WorkItem))]
        public RegionWorkItem RegionWorkItem
        {
            set
            {
                workItem = value;
                // Caches the parent as MainWorkItem; the field stays null if the parent is some
                // other type or if the injected value is null.
                if (workItem != null) mainWorkItem = workItem.Parent as MainWorkItem.MainWorkItem;
            }
        }        

        [ServiceDependency]
        public SymbolLibService SymbolLibService
        {
            internal get { return symbolLibService; }
            set { symbolLibService = value; }
        }


        [ServiceDependency]
        public IShellExtensionService IShellExtensionService
        {
            internal get { return shellService; }
            set { shellService = value; }
        }
        #endregion

        /// <summary>
        /// Write-only; the view is stored when it is assigned to this controller.
        /// </summary>
        internal RegionView View
        {
            set 
            { 
                view = value;                 
            }
        } 
        
        /// <summary>
        /// Delegates to the work item, so it throws if the work item was never injected.
        /// </summary>
        internal bool IsDirty()
        {           
            return this.workItem.IsDirty(); 
        }

        internal IAppContext GetAppContext()  
        {
            return this.workItem.GetAppContext();
        }
        
          
        internal void SetShellMenuState()
        {
            workItem.SetShellMenuState();
        }
    }
}
