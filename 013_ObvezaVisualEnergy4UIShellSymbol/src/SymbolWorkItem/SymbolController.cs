/*
 * Connects the symbol view to its work item and the symbol library service. The CompositeUI
 * container injects the work item and both services through the ServiceDependency setters, and the
 * view is assigned separately through View. Dirty checks, copy notifications and shell menu state
 * are passed straight to the work item. Object data types and symbol existence are looked up
 * through the library service. The work item must be injected before any of these methods run.
 */
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Microsoft.Practices.CompositeUI;
using System;

using System.Diagnostics;
using System.Windows.Forms;

using CWI = Microsoft.Practices.CompositeUI.WorkItem;
using MWI = Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.Definitions.Base;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
    public class SymbolController : Controller
    {
        private SymbolWorkItem workItem;
        private MWI.MainWorkItem mainWorkItem;
        private SymbolLibService symbolLibService;
        private IShellExtensionService shellService;
        private SymbolView view;

        [ServiceDependency(Type = typeof(CWI))]
        public SymbolWorkItem SymbolWorkItem
        {
            set
            {
                workItem = value;

                if (workItem != null)
                {
                    // The parent is kept only when it is a MainWorkItem, otherwise the field
                    // becomes null; a null work item leaves the earlier parent in place.
                    mainWorkItem = workItem.Parent as MWI.MainWorkItem;
                }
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

        internal SymbolView View { set { view = value; } }

        internal DataTypeCollection GetObjectTypes()
        {
            DataTypeCollection types = new DataTypeCollection();

            try
            {
                types = symbolLibService.GetObjectDataTypes();
            }
            catch (Exception e)
            {
                // Failures are logged under the application exception category and then thrown
                // again, so callers still see them.
                Log.LogEntry(99, e.ToString(), LogCategories.EXCEPTION_APP, TraceEventType.Error);

                throw e;
            }

            return types;
        }

        internal void FireOnSvgElementCopied(SvgElement element)
        {
            workItem.FireOnSvgElementCopied(element);
        }

        internal bool IsDirty()
        {
            return workItem.IsDirty();
        }

        internal bool SymbolExists()
        {
            // Returns false when the work item state has no entry under "Symbol" or holds a
            // non-Symbol there. Otherwise the service decides by the symbol's Guid.
            Symbol symbol = workItem.State["Symbol"] as Symbol;

            if (symbol == null)
            {
                return false;
            }

            Guid id = symbol.Guid;

            return symbolLibService.SymbolExists(id);
        }

        internal void SetShellMenuState()
        {
            workItem.SetShellMenuState();
        }
    }
}
