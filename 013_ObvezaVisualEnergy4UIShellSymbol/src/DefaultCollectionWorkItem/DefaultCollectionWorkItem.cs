/*
 * Runs the editor for one data type's default collection. The creator puts the data type and its
 * defaults into State, and Show reads them, builds the view and opens it as a tab in the given
 * workspace. The dirty flag follows the view's DirtyChanged event, and each change redraws the tab
 * title with or without a trailing star. Saves go through SaveModel, which asks the view to save,
 * clears the flag and publishes DefaultCollectionSaved; this item also subscribes to that topic
 * and reloads the defaults from the service when it arrives. Shell closing, logout and tab closing
 * ask about unsaved changes, and disposing the last view or deleting the data type terminates the
 * item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.UI.Library;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.DefaultCollectionWorkItem
{
  public class DefaultCollectionWorkItem : WorkItem
  {
    #region Members


    /// <summary>
    /// Mirrors the view's unsaved-changes state; write it through Dirty so that the tab title
    /// follows.
    /// </summary>
    bool dirty = false;

    MainWorkItem.MainWorkItem mainWorkItem = null;

    DefaultCollectionView view = null;
    IWorkspace workspace = null;
    /// <summary>
    /// Tab settings for the shown view. It stays null until Show opens the tab, and SetTabTitle
    /// does nothing while it is null.
    /// </summary>
    TabSmartPartInfo tspi = null;

    SymbolLibService symbolLibService = null;
    IShellExtensionService shellService = null;

    /// <summary>
    /// Both are read from State in Show and compared by Guid in the broker handlers to pick out
    /// events that concern this editor's data.
    /// </summary>
    DataType dataType = null;
    DefaultCollection defaults = null;



    #endregion

    #region Events

    [EventPublication("topic://DeleteWorkItem", PublicationScope.Global)]
    public event EventHandler<DataEventArgs<WorkItem>> DeleteWorkItemEvent;
    internal void FireOnDeleteWorkItem()
    {
      if (DeleteWorkItemEvent != null)
      {
        DeleteWorkItemEvent(this, new DataEventArgs<WorkItem>(this));
      }
    }
    [EventPublication("topic://DefaultCollectionSaved", PublicationScope.Global)]
    public event EventHandler<DataEventArgs<DefaultCollection>> DefaultCollectionSavedEvent;
    internal virtual void FireOnDefaultCollectionSaved(DefaultCollection list)
    {
      if (DefaultCollectionSavedEvent != null)
      {
        DefaultCollectionSavedEvent(this, new DataEventArgs<DefaultCollection>(list));
      }
    }
    [EventPublication("topic://WorkItemTerminating", PublicationScope.Global)]
    public event EventHandler<DataEventArgs<WorkItem>> WorkItemTerminatingEvent;
    internal virtual void FireOnWorkItemTerminating()
    {
      if (WorkItemTerminatingEvent != null)
      {
        WorkItemTerminatingEvent(this, new DataEventArgs<WorkItem>(this));
      }
    }

    #endregion

    #region Eventbroker


    [EventSubscription("topic://ShellClosing")]
    public void OnShellClosing(object sender, System.Windows.Forms.FormClosingEventArgs args)
    {
      // Once a subscriber has cancelled, the shell stays open, so this editor neither asks nor
      // closes.
      if (Status == WorkItemStatus.Terminated || args.Cancel)
        return;
      // querySaveModel returns true when the item must stay open, which vetoes the shell close.
      args.Cancel = querySaveModel();
    }

    /// <summary>
    /// Decides whether closing may go on; true means keep the item open. Unchanged data terminates
    /// and returns false. No terminates without saving. Cancel returns true. Yes lets the view
    /// save: success terminates, failure keeps the item open.
    /// </summary>
    private bool querySaveModel()
    {
      if (IsDirty() == false)
      {
        base.Terminate();
        return false;
      }

      switch (MessageBox.Show(view, string.Format("Sollen Ihre Änderungen an den Vorgaben '{0}' gespeichert werden?", dataType.Name), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
      {
        case System.Windows.Forms.DialogResult.No:
          base.Terminate();
          return false;
        case System.Windows.Forms.DialogResult.Cancel:
          return true;
        case System.Windows.Forms.DialogResult.Yes:
          // Calls the view's SaveItem directly rather than SaveModel, so this path neither clears
          // Dirty nor publishes DefaultCollectionSaved before the item is terminated.
          if (view.SaveItem())
          {
            base.Terminate();
            return false;
          }
          return true;
      }
      // Reached only if the dialog returns something other than Yes, No or Cancel; the item then
      // stays open.
      return true;
    }

    [EventSubscription("topic://BeforeLogout")]
    public void OnLogout(object sender, System.ComponentModel.CancelEventArgs args)
    {
      // Applies the same veto logic as the shell-closing handler, here to logout.
      if (Status == WorkItemStatus.Terminated || args.Cancel)
        return;
      args.Cancel = querySaveModel();
    }

    [EventSubscription("topic://NamedObjectBaseSaved")]
    public void OnNamedObjectBaseSaved(object sender, DataEventArgs<NamedObjectBase> args)
    {
      try
      {
        // Only a save of this editor's own data type matters. Its fresh copy replaces both the
        // field and the State entry, so later reads of either see it.
        if (args.Data.Guid.Equals(dataType.Guid))
        {
          dataType = symbolLibService.GetObjectDataType(dataType.Guid);
          State["ObjectDataType"] = dataType;
        }
      }
      catch (Exception ex)
      {
        // Failures are reported in a message box and the status bar and are not rethrown to the
        // publisher.
        MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
      }
    }

    [EventSubscription("topic://DefaultCollectionSaved")]
    public void OnDefaultCollectionSaved(object sender, DataEventArgs<DefaultCollection> args)
    {
      try
      {
        // Matched by the collection's Guid. This also fires for this item's own saves, because
        // SaveModel publishes the same global topic. The State entry is reloaded by data-type Guid
        // while the defaults field keeps its old object, and clearing Dirty drops the star from
        // the tab.
        if (args.Data.Guid.Equals(defaults.Guid))
        {
          State["ObjectDataDefaults"] = symbolLibService.GetDefaults(args.Data.DataTypeGuid);
          Dirty = false;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
      }
    }

    [EventSubscription("topic://LoginChanged")]
    public void LoginChanged(object sender, DataEventArgs<IAppContext> args)
    {
    }

    [EventSubscription("topic://ObjectBaseDeleted")]
    public void ObjectBaseDeleted(object sender, DataEventArgs<ObjectBase> args)
    {
      // Only deletions of data types are handled. When the deleted one is this editor's, the item
      // terminates at once without asking about unsaved changes.
      if (args.Data.ObjectType == ObjectType.DataType)
      {
        if (args.Data.Guid.Equals(dataType.Guid))
        {
          base.Terminate();
        }
        return;
      }
    }

    [EventSubscription("topic://ObjectDataPropertiesChanged")]
    public void OnObjectDataPropertiesChanged(object sender, EventArgs args)
    {
      // Passed on to the view on every publication, with no check of which data type changed.
      view.UpdateObjectDataProperties();
    }
    [EventSubscription("topic://NamedObjectBaseRenamed")]
    public void ObjectRenamed(object sender, DataEventArgs<NamedObjectBase> args)
    {
      // Only the group box caption follows the rename; the tab title keeps using dataType.Name.
      if (args.Data.Guid.Equals(dataType.Guid))
      {
        view.defaultsGroupBox.Text = string.Format("Vorgaben für Datentyp '{0}'", args.Data.Name);
      }
    }
    #endregion

    #region Properties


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

    /// <summary>
    /// Set by state injection. Show still reloads both fields from explicit State keys, so those
    /// keys must be filled before Show runs.
    /// </summary>
    [State]
    public DataType DataType
    {
      set
      {
        this.dataType = value;
      }
    }
    [State]
    public DefaultCollection Defaults
    {
      set
      {
        this.defaults = value;
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Must run after the State entries are set. If defaults is missing nothing opens, and Dirty
    /// changes then leave the tab alone because tspi stays null.
    /// </summary>
    public void Show(IWorkspace workspace)
    {
      try
      {
        this.workspace = workspace;
        this.workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);
        mainWorkItem = Parent as MainWorkItem.MainWorkItem;
        dataType = State["ObjectDataType"] as DataType;
        defaults = State["ObjectDataDefaults"] as DefaultCollection;


        {
          if (defaults != null)
          {
            // The view is registered under the data type's Guid as its id and is reused if this
            // item has already created one.
            if (view == null)
              view = Items.AddNew<DefaultCollectionView>(dataType.Guid.ToString());
            view.Dock = System.Windows.Forms.DockStyle.Fill;
            // Disposing the view can end the work item, and DirtyChanged keeps Dirty in step with
            // the view.
            view.Disposed += new EventHandler(objectDataTypeView_Disposed);
            view.DirtyChanged += defaultCollectionView_DirtyChanged;
            tspi = new TabSmartPartInfo();
            tspi.Title = dataType.Name;
            tspi.Description = dataType.Name;
            tspi.Position = TabPosition.End;
            // this will open the workspace
            workspace.Show(view, tspi);
            shellService.SetTabIcon(view, "Note", Properties.Resources.Note16);
          }
        }
      }
      catch (Exception ex)
      {
        // Errors while opening are shown and logged instead of being passed to the caller.
        MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry(99, ex.ToString(), LogCategories.All, TraceEventType.Error);
      }
    }

    private void objectDataTypeView_Disposed(object sender, EventArgs e)
    {
      // Drops the disposed view from SmartParts. When none remain, the editor terminates, so
      // closing its tab ends the work item; the status check skips Terminate for an item that is
      // already terminated.
      if (SmartParts.ContainsObject(sender))
        SmartParts.Remove(sender);
      if (SmartParts.Count == 0 && Status != WorkItemStatus.Terminated)
      {
        Terminate();
      }
    }

    private void workspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
    {
      // Prompts only when the closing part is this editor's view and it has unsaved changes;
      // otherwise the tab simply closes.
      if (e.SmartPart.Equals(view) && Dirty)
      {
        switch (MessageBox.Show(view, string.Format("Möchten Sie die Änderungen an '{0}' speichern?", dataType.Name), "Vorgabeneditor schliessen",MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
        {
          // Cancel vetoes the close. No discards the changes by clearing Dirty. Yes lets the tab
          // close only if SaveModel succeeds.
          case DialogResult.Cancel: { e.Cancel = true; return; }
          case DialogResult.No:
            Dirty = false;
            break;
          case DialogResult.Yes:
            if (!SaveModel())
            {
              e.Cancel = true; 
              return;
            }
            FireOnDefaultCollectionSaved(defaults);
            Dirty = false;
            break;
        }
      }
    }
    

    protected override void OnActivated()
    {
      base.OnActivated();

      // Whenever this item becomes active, it takes over the shell title, the status text and the
      // menu states.
      shellService.SetApplicationText("Vorgabeneditor");
      shellService.SetStatusText(string.Format("Bearbeiten der Datenvorgaben von '{0}'", dataType.Name));
      view.SetMenuStates();
    }

    protected override void OnDeactivated()
    {
      base.OnDeactivated();
    }

    protected override void OnTerminated()
    {
      base.OnTerminated();
    }

    protected override void OnTerminating()
    {
      // Published before base.OnTerminating runs its teardown.
      FireOnWorkItemTerminating();
      base.OnTerminating();
    }

    private void defaultCollectionView_DirtyChanged(object sender, bool dirty)
    {
      Dirty = dirty;
    }
    private void defaultCollectionView_NameChanged(object sender)
    {
      Dirty = true;
    }

    public bool Dirty
    {
      get { return dirty; }
      internal set
      {
        // Every assignment redraws the tab title, even when the value is unchanged.
        dirty = value;
        SetTabTitle();
      }
    }
    public bool IsDirty()
    {
      return dirty;
    }
    private void SetTabTitle()
    {
      // For a data type named Gas, the title reads "Gas*" while dirty and "Gas" otherwise.
      // ApplyTabSmartPartInfo pushes the change to the open tab.
      if (tspi == null) return;
      if (IsDirty())
      {
        tspi.Title = dataType.Name + "*";
      }
      else
      {
        tspi.Title = dataType.Name;
      }
      shellService.ApplyTabSmartPartInfo(view, tspi);
    }
    internal bool canDeleteObjectDataDefault(Guid guid)
    {
      try
      {
        // Any service error is shown and counted as not deletable, so callers get false instead of
        // an exception.
        return symbolLibService.CanDeleteObjectDataDefault(guid);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
        return false;
      }
    }

    #endregion

    #region Commands

    [CommandHandler("Save")]
    public void Save(object sender, EventArgs e)
    {
      // Save acts only for the active editor, while SaveAll below saves every editor that is not
      // terminated. Both skip unchanged data.
      if (Status != WorkItemStatus.Active)
        return;
      if (IsDirty() == false)
        return;
      SaveModel();
    }
    [CommandHandler("SaveAll")]
    public void SaveAll(object sender, EventArgs e)
    {
      if (Status == WorkItemStatus.Terminated)
        return;
      if (IsDirty() == false)
        return;
      SaveModel();
    }
    [CommandHandler("Print")]
    public void Print(object sender, EventArgs e)
    {
      // Print, preview and page setup reach the view only when this is the active editor.
      if (Status != WorkItemStatus.Active)
        return;
      view.Print();
    }
    [CommandHandler("PrintPreview")]
    public void PrintPreview(object sender, EventArgs e)
    {
      if (Status != WorkItemStatus.Active)
        return;
      view.PrintPreview();
    }
    [CommandHandler("PageSetup")]
    public void PageSetup(object sender, EventArgs e)
    {
      if (Status != WorkItemStatus.Active)
        return;
      view.PageSetup();
    }
    [CommandHandler("Help")]
    public void Help(object sender, EventArgs e)
    {
      if (Status != WorkItemStatus.Active)
        return;
       // The help text comes from the DefaultCollectionEditorHelp resource and is shown as a modal
       // 600 by 400 window centred on its parent. The control is disposed once ShowInWorkspace
       // returns.
       ContextHelp help = new ContextHelp();
      help.Dock = DockStyle.Fill;
      help.SetHtmlHelpText(Properties.Resources.DefaultCollectionEditorHelp);

      WindowSmartPartInfo spi = new WindowSmartPartInfo();
      spi.ControlBox = true;
      spi.Height = 400;
      spi.MaximizeBox = true;
      spi.MinimizeBox = true;
      spi.Modal = true;
      spi.StartPosition = FormStartPosition.CenterParent;
      spi.Title = "Hilfe - Eigenschaften von Datenvorgaben bearbeiten";
      spi.Width = 600;
      shellService.ShowInWorkspace(help,spi,ShellWorkspaceType.Dialog);
      help.Dispose();
    }

    #endregion
    #region ShellMenu
    internal void SetShellMenuState()
    {
      // Maps each capability query of the view onto the matching command of the parent main work
      // item. It needs mainWorkItem and view, which Show sets up.
      mainWorkItem.Commands["New"].Status = view.CanAdd() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Open"].Status = view.CanOpen() ? CommandStatus.Enabled : CommandStatus.Disabled;

     mainWorkItem.Commands["Save"].Status = view.CanSave() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["SaveAs"].Status = view.CanSaveAs() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["SaveAll"].Status = view.CanSaveAll() ? CommandStatus.Enabled : CommandStatus.Disabled;

      mainWorkItem.Commands["Print"].Status = view.CanPrint() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["PageSetup"].Status = view.CanPageSetup() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["PrintPreview"].Status = view.CanPrintPreview() ? CommandStatus.Enabled : CommandStatus.Disabled;

      mainWorkItem.Commands["Undo"].Status = view.CanUndo() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Redo"].Status = view.CanRedo() ? CommandStatus.Enabled : CommandStatus.Disabled;

      mainWorkItem.Commands["Cut"].Status = view.CanCut() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Copy"].Status = view.CanCopy() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Paste"].Status = view.CanPaste() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Delete"].Status = view.CanDelete() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["SelectAll"].Status = view.CanSelectAll() ? CommandStatus.Enabled : CommandStatus.Disabled;

      mainWorkItem.Commands["ContextHelp"].Status = view.CanContextHelp() ? CommandStatus.Enabled : CommandStatus.Disabled;

      mainWorkItem.Commands["Edit"].Status = view.CanEdit() ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Rename"].Status = view.CanRename() ? CommandStatus.Enabled : CommandStatus.Disabled;

      // The commands that create library objects are always disabled while this editor sets the
      // menu.
      mainWorkItem.Commands["NewCountry"].Status = CommandStatus.Disabled;
      mainWorkItem.Commands["NewDataType"].Status = CommandStatus.Disabled;
      mainWorkItem.Commands["NewEnergySupplier"].Status = CommandStatus.Disabled;
      mainWorkItem.Commands["NewFolder"].Status = CommandStatus.Disabled;
      mainWorkItem.Commands["NewNetworkOperator"].Status = CommandStatus.Disabled;
      mainWorkItem.Commands["NewPaintObject"].Status = CommandStatus.Disabled;
      mainWorkItem.Commands["NewRegion"].Status = CommandStatus.Disabled;
      mainWorkItem.Commands["NewSymbol"].Status = CommandStatus.Disabled;
    }
    #endregion

    #region Methods

    /// <summary>
    /// Versucht die Metadaten zu speichern
    /// </summary>
    private bool SaveModel()
    {
      // Any exception from the view counts as a failed save: Dirty stays set and false is
      // returned.
      try
      {
        // A save that fails keeps Dirty and is not published.
        if (!view.SaveItem())
          return false;
        // On success, the flag, tab title and menu are updated before DefaultCollectionSaved goes
        // out. This item also receives that event and answers by reloading the defaults into
        // State.
        Dirty = false;
        SetShellMenuState();
        this.FireOnDefaultCollectionSaved(defaults);
        return true;
      }
      catch
      {
        return false;
      }
      finally
      {
        // Resets the cursor on every outcome, including an exception or a failed save.
        view.Cursor = Cursors.Default;
      }
    }

    #endregion
  }
}
