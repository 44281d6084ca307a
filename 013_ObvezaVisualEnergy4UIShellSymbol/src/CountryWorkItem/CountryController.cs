/*
 * Controller for the country view. CAB injects the owning work item and two services through the
 * property setters, and the view arrives through its own setter. IsDirty and SetShellMenuState
 * pass through to the work item, and GetAppContext reads from the root work item's state, so all
 * three need the work item to be injected first.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using System.Windows.Forms;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions;
namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.CountryWorkItem
{
  public class CountryController : Controller
  {
    #region Members

    private CountryWorkItem workItem = null;
    private MainWorkItem.MainWorkItem mainWorkItem = null;

    SymbolLibService symbolLibService = null;
    IShellExtensionService shellService = null;
    CountryView view = null;
    #endregion

    #region Properties

    [ServiceDependency(Type = typeof(WorkItem))]
    public CountryWorkItem CountryWorkItem
    {
      set
      {
        workItem = value;
        if (workItem != null)
        {
          // The `as` cast leaves mainWorkItem null when the parent is not a MainWorkItem.
          mainWorkItem = workItem.Parent as MainWorkItem.MainWorkItem;
        }
      }
    }

    [ServiceDependency]
    public SymbolLibService SymbolLibService
    {
      internal get
      {
        return symbolLibService;
      }
      set
      {
        symbolLibService = value;
      }
    }

    [ServiceDependency]
    public IShellExtensionService IShellExtensionService
    {
      internal get
      { 
        return shellService;
      }
      set
      {
        shellService = value;
      }
    }
    internal CountryView View
    {
      set
      {
        view = value;
      }
    }

    #endregion

    internal bool IsDirty()
    {
      return workItem.IsDirty();
    }
    internal IAppContext GetAppContext()
    {
      // Returns null when the "AppContext" entry holds something other than an IAppContext.
      return workItem.RootWorkItem.State["AppContext"] as IAppContext;
    }
    internal void SetShellMenuState()
    {
      workItem.SetShellMenuState();
    }
  }
}
