/*
 * Acts as the controller between NetworkOperatorView and its NetworkOperatorWorkItem. CompositeUI
 * injects the work item and two services through the ServiceDependency setters, and the work item
 * setter also looks up the parent MainWorkItem. The view-facing methods add no logic of their own.
 * They forward dirty checks, address and contact selection and menu-state updates to the work
 * item, so the work item must be injected before any of them runs.
 */
#region Using directives

using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Commands;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.UI.Library;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
#endregion

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.NetworkOperatorWorkItem
{
    public class NetworkOperatorController : Controller
    {
        #region private and internal members

        NetworkOperatorWorkItem workItem;
        // the parent workitem
        MainWorkItem.MainWorkItem mainWorkItem;

        /// <summary>
        /// The dependency is requested under the service type WorkItem rather than under the
        /// property's own type.
        /// </summary>
        [ServiceDependency(Type = typeof(WorkItem))]
        public NetworkOperatorWorkItem NetworkOperatorWorkItem
        {
            set
            {
                workItem = value;
                // The parent is looked up only for a non-null work item. If the parent is not a
                // MainWorkItem, the as-cast leaves mainWorkItem null.
                if (workItem != null) mainWorkItem = workItem.Parent as MainWorkItem.MainWorkItem;
            }
        }

        [ServiceDependency]
        public SymbolLibService SymbolLibService
        {
            internal get { return symbolLibService; }
            set { symbolLibService = value; }
        }
        SymbolLibService symbolLibService;

        [ServiceDependency]
        public IShellExtensionService IShellExtensionService
        {
            internal get { return shellService; }
            set { shellService = value; }
        }
        IShellExtensionService shellService;

        // our view
        private NetworkOperatorView view;
        internal NetworkOperatorView View
        {
            set
            {
                view = value;
            }
        }

        /// <summary>
        /// Reports the work item's own dirty state and throws if called before the work item has
        /// been injected.
        /// </summary>
        internal bool IsDirty()
        {
            return workItem.IsDirty();
        }

        internal void FireOnSelectAddress()
        {
            workItem.FireOnSelectAddress();
        }

        internal void FireOnSelectContact()
        {
            workItem.FireOnSelectContact();
        }

        internal void SetShellMenuState()
        {
            workItem.SetShellMenuState();
        }
        #endregion
    }
}
