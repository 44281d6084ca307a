/*
 * Passes requests from its view through to the paint-object work item that the container injects.
 * When that work item is set, the controller also takes the work item's parent as the main work
 * item. The symbol lookup, the dirty check and the shell menu refresh each go straight to that
 * work item and add no logic of their own. The controller also keeps the symbol library service,
 * the shell extension service and the view it is given.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Utility;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.PaintObjectWorkItem
{
    public class PaintObjectController : Controller
    {
        PaintObjectWorkItem workItem;      // Arbeitsbereich der Anwendung
        
        MainWorkItem.MainWorkItem mainWorkItem;

        [ServiceDependency(Type = typeof(WorkItem))]
        public PaintObjectWorkItem PaintObjectWorkItem
        {
            set
            {
                this.workItem = value;
                if (!object.ReferenceEquals(this.workItem, null))
                {
                    // The parent is cast with `as`, so mainWorkItem becomes null when the parent
                    // is not a MainWorkItem. Injecting null skips this step and leaves the
                    // previous mainWorkItem in place.
                    this.mainWorkItem = this.workItem.Parent as MainWorkItem.MainWorkItem;
                }
            }
        }


        #region Service dependencies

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

        SymbolLibService symbolLibService;
        IShellExtensionService shellService;
        PaintObjectView view;

        internal PaintObjectView View
        {
            set
            {
                view = value;
            }
        }


        /// <summary>
        /// The three delegating methods read workItem without a null check, so they need the work
        /// item to be injected first.
        /// </summary>
        internal Symbol getSymbol(Guid guid)
        {
            return workItem.getSymbol(guid);
        }

        internal Boolean IsDirty()
        {
            return this.workItem.IsDirty();
        }

        internal void SetShellMenuState()
        {
            this.workItem.SetShellMenuState();
        }

    }
}
