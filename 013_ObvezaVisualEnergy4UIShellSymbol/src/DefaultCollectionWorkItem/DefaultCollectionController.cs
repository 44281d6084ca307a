/*
 * Connects a default-collection work item to its view and services. The framework injects the
 * owning work item, the SymbolLibService and the shell extension service through setters, and
 * injecting the work item also resolves its parent main work item. The view is handed in through a
 * write-only property. The dirty check, the delete check and the menu-state refresh are passed
 * straight through to the work item.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.WinForms;


using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.EnergySupplierWorkItem;


namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.DefaultCollectionWorkItem
{
	public class DefaultCollectionController : Controller
	{
        #region Fields

		private DefaultCollectionWorkItem workItem;
		private MainWorkItem.MainWorkItem mainWorkItem;
		private SymbolLibService symbolLibService;
		private IShellExtensionService shellService;
        private DefaultCollectionView view;

        #endregion

		#region ServiceDependency

        /// <summary>
        /// This write-only setter is how the work item arrives. Its parent is cast to MainWorkItem,
        /// so mainWorkItem stays null if the value is null or the parent is of another type.
        /// </summary>
        [ServiceDependency(Type = typeof(WorkItem))]
		public DefaultCollectionWorkItem DefaultCollectionWorkItem
		{
			set 
			{ 
				workItem = value;
				if (workItem != null)
				{
					mainWorkItem = this.workItem.Parent as MainWorkItem.MainWorkItem;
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

        #endregion

        #region Properties

        internal DefaultCollectionView View
		{
			set
			{
                view = value;
			}
		}

		/// <summary>
		/// These three members call workItem directly. The DefaultCollectionWorkItem setter must
		/// therefore have run first, because until then workItem is null.
		/// </summary>
		internal bool CanDeleteObjectDataDefault(Guid guid)
		{
			return workItem.canDeleteObjectDataDefault(guid);
		}

		internal bool IsDirty()
		{
			return workItem.IsDirty();
		}

        internal void SetShellMenuState()
        {
            workItem.SetShellMenuState();  
        }

        #endregion
    }
}
