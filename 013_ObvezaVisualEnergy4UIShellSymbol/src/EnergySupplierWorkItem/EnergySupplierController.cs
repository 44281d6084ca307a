/*
 * Gives the energy supplier view a controller that passes dirty checks, address and contact
 * selection, and shell menu updates on to its work item. The composite UI framework injects the
 * work item, the symbol library service and the shell extension service through the
 * ServiceDependency setters. Setting the work item also records its parent when that parent is a
 * MainWorkItem. Every forwarding method reads the stored work item, so the work item must be
 * injected before any of them is called.
 */
using System;
using Microsoft.Practices.CompositeUI;

using Obveza.VisualEnergy4.UI.Library.Interfaces;              // interface IShellExtensionService
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.UI.Shell.Services;                  // services

using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.EnergySupplierWorkItem
{
    public class EnergySupplierController : Controller
    {
        #region Fields

        EnergySupplierWorkItem workItem = null;                 // our workitem
        MainWorkItem.MainWorkItem mainWorkItem = null;          // our parentworkitem
        SymbolLibService symbolLibService;                      // our symbollibservice
        IShellExtensionService shellService;                    // interface IShellExtensionService
        EnergySupplierView view = null;                         // our view

        #endregion

        #region Properties

        /// <summary>
        /// Asks the framework for the service registered as WorkItem. A non-null value also has its
        /// Parent cast with as, so mainWorkItem becomes null when the parent is some other work
        /// item type.
        /// </summary>
        [ServiceDependency(Type = typeof(WorkItem))]
        public EnergySupplierWorkItem EnergySupplierWorkItem
        {
            set
            {
                workItem = value;
                if (workItem != null)
                {
                    mainWorkItem = workItem.Parent as MainWorkItem.MainWorkItem;
                }
            }
        }

        /// <summary>
        /// The setter is public so injection can reach it, while the getter is internal and only
        /// callable inside this assembly.
        /// </summary>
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

        internal EnergySupplierView View
        {
            set
            {
                view = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// This method and the three after it call the work item with no null check, so calling any
        /// of them before injection throws a NullReferenceException.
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
