/*
 * Controller for a symbol library tree in a CompositeUI shell. It connects the tree's menu items
 * and reload button to named work item commands and handles those commands by activating the work
 * item and passing the request to the view. It creates folders, symbols, paint objects, data
 * types, countries, regions, network operators and energy suppliers through a name dialog, and
 * renames, moves, copies and deletes them. Every change goes through symbolLibService, then raises
 * a matching work item event and usually writes a status line through shellService.
 * SetShellMenuState copies the view's abilities into command statuses. mainWorkItem must be
 * injected before View is assigned, because the View setter reads its commands straight away.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;

using Obveza.Utility.Obis;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Services;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem
{
  /// <summary>
  /// Keeps no data of its own apart from the four references below. Each operation works from its
  /// arguments or from the view's current selection.
  /// </summary>
  public class MainController : Controller
  {
    #region private member

    /// <summary>
    /// Owning work item, set by injection. Command statuses, activation state and the object events
    /// all come from it, so every other member depends on it being set.
    /// </summary>
    private MainWorkItem mainWorkItem;
    /// <summary>
    /// Library store. All creates, renames, moves, copies and deletes in this controller go through
    /// it.
    /// </summary>
    private SymbolLibService symbolLibService;
    /// <summary>
    /// Shell service used for the status bar text and for placing the view in the toolbox
    /// workspace.
    /// </summary>
    private IShellExtensionService shellService;
    /// <summary>
    /// Null until the View property is assigned. The command handlers and Add methods use it
    /// without a null check.
    /// </summary>
    private MainView view;

    #endregion

    #region public properties

    /// <summary>
    /// Requests the dependency by the WorkItem type and receives the owning MainWorkItem. The
    /// property is write-only, so only the injector sets it.
    /// </summary>
    [ServiceDependency (Type = typeof (WorkItem))]
    public MainWorkItem MainWorkItem
    {
      set
      {
        mainWorkItem = value;
      }
    }

    /// <summary>
    /// The framework sets this by injection. The getter is internal, so only code in this assembly
    /// can read the service back.
    /// </summary>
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

    /// <summary>
    /// Injected in the same way as SymbolLibService. The name repeats the interface name, but the
    /// value is stored in shellService.
    /// </summary>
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
    /// Write-only. Assigning a view connects its controls to the work item's commands and syncs
    /// their Enabled flags. Because this reads mainWorkItem.Commands, the work item must already be
    /// injected.
    /// </summary>
    public MainView View
    {
      set
      {
        view = value;

        // Assigning null only clears the reference. No invokers are added and no Enabled flags
        // change.
        if (view == null)
          return;

        // Each AddInvoker makes the control's Click event run the command named in the indexer.
        // That runs the handler below marked with the same name, so the strings here and in the
        // CommandHandler attributes must match.
        mainWorkItem.Commands ["New"].AddInvoker (view.newMenuItem, "Click");
        mainWorkItem.Commands ["NewFolder"].AddInvoker (view.newFolderMenuItem, "Click");
        mainWorkItem.Commands ["NewSymbol"].AddInvoker (view.newSymbolMenuItem, "Click");
        mainWorkItem.Commands ["NewPaintObject"].AddInvoker (view.newPaintObjectMenuItem, "Click");
        mainWorkItem.Commands ["NewDataType"].AddInvoker (view.newObjectDataTypeMenuItem, "Click");
        mainWorkItem.Commands ["NewCountry"].AddInvoker (view.newCountryMenuItem, "Click");
        mainWorkItem.Commands ["NewRegion"].AddInvoker (view.newRegionMenuItem, "Click");
        mainWorkItem.Commands["NewEnergySupplier"].AddInvoker(view.newEnergySupplierMenuItem, "Click");
        mainWorkItem.Commands["NewNetworkOperator"].AddInvoker(view.newNetworkOperatorMenuItem, "Click");
        mainWorkItem.Commands["Cut"].AddInvoker(view.cutMenuItem, "Click");
        mainWorkItem.Commands["Copy"].AddInvoker(view.copyMenuItem, "Click");
        mainWorkItem.Commands["Paste"].AddInvoker(view.pasteMenuItem, "Click");
        mainWorkItem.Commands ["Rename"].AddInvoker (view.renameMenuItem, "Click");
        mainWorkItem.Commands["Edit"].AddInvoker(view.editMenuItem, "Click");
        mainWorkItem.Commands ["Delete"].AddInvoker (view.deleteMenuItem, "Click");

        // Reload has two invokers, the toolbar button and the menu item, so either one runs the
        // same Reload handler.
        mainWorkItem.Commands["Reload"].AddInvoker(view.reloadButton, "Click");
        mainWorkItem.Commands["Reload"].AddInvoker(view.reloadMenuItem, "Click");

        // Copies each command's current status onto its control once, when the view is assigned.
        // Controls start enabled only if the command is Enabled at that moment.
        view.newMenuItem.Enabled = (mainWorkItem.Commands["New"].Status == CommandStatus.Enabled);
        view.newFolderMenuItem.Enabled = (mainWorkItem.Commands["NewFolder"].Status == CommandStatus.Enabled);
        view.newSymbolMenuItem.Enabled = (mainWorkItem.Commands["NewSymbol"].Status == CommandStatus.Enabled);
        view.newPaintObjectMenuItem.Enabled = (mainWorkItem.Commands["NewPaintObject"].Status == CommandStatus.Enabled);
        view.newObjectDataTypeMenuItem.Enabled = (mainWorkItem.Commands["NewDataType"].Status == CommandStatus.Enabled);
        view.newCountryMenuItem.Enabled = (mainWorkItem.Commands["NewCountry"].Status == CommandStatus.Enabled);
        view.newRegionMenuItem.Enabled = (mainWorkItem.Commands["NewRegion"].Status == CommandStatus.Enabled);
        view.newEnergySupplierMenuItem.Enabled = (mainWorkItem.Commands["NewEnergySupplier"].Status == CommandStatus.Enabled);
        view.newNetworkOperatorMenuItem.Enabled = (mainWorkItem.Commands["NewNetworkOperator"].Status == CommandStatus.Enabled);
        view.cutMenuItem.Enabled = (mainWorkItem.Commands["Cut"].Status == CommandStatus.Enabled);
        view.copyMenuItem.Enabled = (mainWorkItem.Commands["Copy"].Status == CommandStatus.Enabled);
        view.pasteMenuItem.Enabled = (mainWorkItem.Commands["Paste"].Status == CommandStatus.Enabled);
        view.renameMenuItem.Enabled = (mainWorkItem.Commands["Rename"].Status == CommandStatus.Enabled);
        view.editMenuItem.Enabled = (mainWorkItem.Commands["Edit"].Status == CommandStatus.Enabled);
        view.deleteMenuItem.Enabled = (mainWorkItem.Commands["Delete"].Status == CommandStatus.Enabled);

        view.reloadButton.Enabled = (mainWorkItem.Commands["Reload"].Status == CommandStatus.Enabled);
        view.reloadMenuItem.Enabled = (mainWorkItem.Commands["Reload"].Status == CommandStatus.Enabled);
      }
    }

    #endregion

    #region internal methods

    /// <summary>
    /// Hands the symbol to the work item. This method and the other WorkWith methods add no logic
    /// of their own.
    /// </summary>
    internal void WorkWithSymbol (Symbol symbol)
    {
      mainWorkItem.WorkWithSymbol (symbol);
    }

    internal void WorkWithPaintObject (PaintObject paintObject)
    {
      mainWorkItem.WorkWithPaintObject (paintObject);
    }

    internal void WorkWithObjectDataType (DataType objectDataType)
    {
      mainWorkItem.WorkWithObjectDataType (objectDataType);
    }

    internal void WorkWithDefaultCollection (DataType objectDataType)
    {
      mainWorkItem.WorkWithDefaultCollection (objectDataType);
    }

    /// <summary>
    /// The renamed event fires only when the service reports success. A false result ends quietly.
    /// An exception is shown in a message box and logged, and is not rethrown, so callers never see
    /// it.
    /// </summary>
    internal void RenameItem (NamedObjectBase namedObjectBase, string newName)
    {
      try
      {
        if (symbolLibService.RenameItem (namedObjectBase, newName))
        {
          mainWorkItem.FireOnObjectRenamed (namedObjectBase);
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);
      }
    }

    /// <summary>
    /// Returns true only after the service has moved the object and the moved event has fired. It
    /// returns false both when the service refuses and when it throws; in the second case the error
    /// is also shown and logged.
    /// </summary>
    internal bool MoveItem (ObjectBase objectBase, Guid newParent)
    {
      try
      {
        if (symbolLibService.MoveItem (objectBase, newParent))
        {
          mainWorkItem.FireOnObjectMoved (objectBase);

          return true;
        }

        return false;
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);

        return false;
      }
    }

    /// <summary>
    /// Copies paint objects, symbols and data types by cloning the source, prefixing the name and
    /// giving the clone a new Guid. For example, "Pump" becomes "Kopie von Pump". The ref argument
    /// is written only when the save succeeds; otherwise it keeps the caller's value.
    /// </summary>
    internal bool CopyItem (ObjectBase objectBase, Guid newParent, ref NamedObjectBase clonedNamedObjectBase)
    {
      try
      {
        if (objectBase.ObjectType == ObjectType.PaintObject)
        {
          PaintObject autoObject = objectBase as PaintObject;
          autoObject = autoObject.Clone ();
          autoObject.Name = "Kopie von " + autoObject.Name;
          // A fresh Guid, so the saved clone does not share the source object's identity.
          autoObject.Guid = Guid.NewGuid ();
          // The paint object clone is placed under the target given by the caller.
          autoObject.Parent = newParent;

          bool success = symbolLibService.SavePaintObject (autoObject);

          if (success)
          {
            clonedNamedObjectBase = autoObject;
            mainWorkItem.FireOnObjectBaseAdded (autoObject);
          }

          return success;
        }
        else if (objectBase.ObjectType == ObjectType.Symbol)
        {
          Symbol autoObject = objectBase as Symbol;

          autoObject = autoObject.Clone ();
          autoObject.Name = "Kopie von " + autoObject.Name;
          // The copy gets a new library id built from the current symbol count plus one, padded to
          // three digits. With 41 symbols stored, the id becomes "9-9-99-042". If that id is
          // already used, the number is raised until a free id is found.
          autoObject.SymbolLibId = getFreeSymbolLibId ();
          autoObject.Guid = Guid.NewGuid ();
          autoObject.Parent = newParent;

          bool success = symbolLibService.SaveSymbol (autoObject);

          if (success)
          {
            clonedNamedObjectBase = autoObject;
            mainWorkItem.FireOnObjectBaseAdded (autoObject);
          }

          return success;
        }
        else if (objectBase.ObjectType == ObjectType.DataType)
        {
          // For data types, only the name and Guid change before storing. newParent is not applied
          // in this branch.
          DataType autoObject = objectBase as DataType;

          autoObject = autoObject.Clone ();
          autoObject.Name = "Kopie von " + autoObject.Name;
          autoObject.Guid = Guid.NewGuid ();

          bool success = symbolLibService.StoreDataType (autoObject, false);

          if (success)
          {
            clonedNamedObjectBase = autoObject;
            mainWorkItem.FireOnObjectBaseAdded (autoObject);
          }

          return success;
        }

        // Any other object type, such as folders or countries, is not copied. The result is false
        // and the ref argument is left unchanged.
        return false;
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);

        return false;
      }
    }

    /// <summary>
    /// Deletes by object type. Errors are shown with the view as owner and echoed in the status
    /// bar. Unlike the other methods here, this method does not log them.
    /// </summary>
    internal void DeleteObjectBase (ObjectBase objectBase)
    {
      try
      {
        switch (objectBase.ObjectType)
        {
          case ObjectType.Folder:
            Folder folder = objectBase as Folder;
            // Folders, symbols, paint objects and data types are deleted only if the store still
            // has them. If one is already gone, the delete is skipped, but the event and status
            // text below still run.
            if (symbolLibService.FolderExists (folder.Guid))
            {
              symbolLibService.DeleteFolder (folder);
            }
            break;
          case ObjectType.Symbol:
            Symbol symbol = objectBase as Symbol;
            if (symbolLibService.SymbolExists (symbol.Guid))
            {
              symbolLibService.DeleteSymbol (symbol);
            }
            break;
          case ObjectType.PaintObject:
            PaintObject paintObject = objectBase as PaintObject;
            if (symbolLibService.PaintObjectExists (paintObject.Guid))
            {
              symbolLibService.DeletePaintObject (paintObject);
            }
            break;
          case ObjectType.DataType:
            DataType dataType = objectBase as DataType;
            if (symbolLibService.DataTypeExists (dataType.Guid))
            {
              symbolLibService.DeleteDataType (dataType.Guid);
            }
            break;

            // Countries, regions, network operators and energy suppliers are deleted by Guid with
            // no prior existence check.
            case ObjectType.Country:
              Country country = objectBase as Country;

              symbolLibService.DeleteCountry (country.Guid);
              break;

            case ObjectType.Region:
              Region region = objectBase as Region;

              symbolLibService.DeleteRegion (region.Guid);
              break;

            case ObjectType.NetworkOperator:
              NetworkOperator network = objectBase as NetworkOperator;

              symbolLibService.DeleteNetworkOperator (network.Guid);
              break;

            case ObjectType.EnergySupplier:
              EnergySupplier supplier = objectBase as EnergySupplier;

              symbolLibService.DeleteEnergySupplier (supplier.Guid);

              break;
        }

        // Runs after every branch, including types not listed in the switch. The cast requires a
        // NamedObjectBase; any other type ends in the general catch after the delete step has run.
        mainWorkItem.FireOnObjectBaseDeleted (objectBase);
        shellService.SetStatusText (String.Format ("Das Objekt '{0}' wurde gelöscht", ((NamedObjectBase) objectBase).Name));
      }
      catch (SqlException ex)
      {
        // SQL Server raises error 547 when a statement conflicts with a constraint, such as a
        // foreign key that still points at the row. The user is told to make sure the object is no
        // longer in use.
        if (ex.Number == 547)
        {
          string statusText = String.Format ("Das Objekt '{0}' konnte nicht gelöscht werden. Bitte stellen Sie vor dem Löschen sicher, daß dieses Objekt nicht verwendet wird!", ((NamedObjectBase) objectBase).Name);

          MessageBox.Show (view, statusText, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
          shellService.SetStatusText (statusText);
        }
        else
        {
          MessageBox.Show (view, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
          shellService.SetStatusText (String.Format ("Fehler: {0}", ex.Message));
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show (view, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        shellService.SetStatusText (String.Format("Fehler: {0}", ex.Message));
      }
    }

    /// <summary>
    /// Forwards status text from the view to the shell's status bar.
    /// </summary>
    internal void OnStatusTextUpdate (string statusText)
    {
      shellService.SetStatusText (statusText);
    }

    /// <summary>
    /// Both this and mayManageSymbolLib only forward to the work item, so their results depend on
    /// it alone.
    /// </summary>
    internal IAppContext GetAppContext ()
    {
      return mainWorkItem.getAppContext ();
    }

    internal bool mayManageSymbolLib ()
    {
      return mainWorkItem.mayManageSymbolLib ();
    }

    internal void WorkWithCountry (Country country)
    {
      mainWorkItem.WorkWithCountry (country);
    }

    internal void WorkWithRegion (Region region)
    {
      mainWorkItem.WorkWithRegion (region);
    }

    internal void WorkWithNetworkOperator (NetworkOperator networkOperator)
    {
      mainWorkItem.WorkWithNetworkOperator (networkOperator);
    }

    internal void WorkWithEnergySupplier (EnergySupplier energySupplier)
    {
      mainWorkItem.WorkWithEnergySupplier (energySupplier);
    }
    #endregion

    #region private methods

    /// <summary>
    /// Each New handler activates the work item if needed, shows the view in the toolbox workspace
    /// and then asks the view whether the action is allowed. Here the selected object must be a
    /// Folder. The new folder goes under it and takes its FolderObjectType.
    /// </summary>
    [CommandHandler ("NewFolder")]
    public void AddFolder (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        mainWorkItem.Activate ();
      }

      shellService.ShowInWorkspace ((Control) this.view, ShellWorkspaceType.Toolbox);

      if (!view.CanAddFolder ())
        return;

      Folder folder = view.GetObjectBase () as Folder;

      if (folder == null)
        return;

      AddFolder (folder.Guid, folder.FolderObjectType);
    }

    /// <summary>
    /// Does not pass a parent. AddSymbol reads it from view.getParentGuid when it saves.
    /// </summary>
    [CommandHandler ("NewSymbol")]
    public void AddSymbol (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        mainWorkItem.Activate ();
      }

      shellService.ShowInWorkspace ((Control) this.view, ShellWorkspaceType.Toolbox);

      if (!view.CanAddSymbol ())
        return;

      AddSymbol ();
    }

    [CommandHandler ("NewPaintObject")]
    public void AddPaintObject (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        mainWorkItem.Activate ();
      }

      shellService.ShowInWorkspace ((Control) this.view, ShellWorkspaceType.Toolbox);

      if (!view.CanAddPaintObject ())
        return;

      AddPaintObject ();
    }

    [CommandHandler ("NewDataType")]
    public void AddObjectDataType (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        mainWorkItem.Activate ();
      }

      shellService.ShowInWorkspace ((Control) this.view, ShellWorkspaceType.Toolbox);

      if (!view.CanAddDataType ())
        return;

      AddObjectDataType ();
    }

    [CommandHandler ("NewCountry")]
    public void AddCountry (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        mainWorkItem.Activate ();
      }

      shellService.ShowInWorkspace ((Control) this.view, ShellWorkspaceType.Toolbox);

      if (!view.CanAddCountry ())
        return;

      AddCountry ();
    }

    [CommandHandler ("NewRegion")]
    public void AddRegion (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        mainWorkItem.Activate ();
      }

      shellService.ShowInWorkspace ((Control) this.view, ShellWorkspaceType.Toolbox);

      if (!view.CanAddRegion ())
        return;

      // A region can be created only under a selected Country. Any other selection ends the
      // handler without a dialog.
      Country country = view.GetObjectBase () as Country;

      if (country == null)
        return;

      AddRegion (country);
    }

    [CommandHandler ("NewNetworkOperator")]
    public void AddNetworkOperator (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        mainWorkItem.Activate ();
      }

      shellService.ShowInWorkspace ((Control) this.view, ShellWorkspaceType.Toolbox);

      if (!view.CanAddNetworkOperator ())
        return;

      AddNetworkOperator ();
    }

    [CommandHandler ("NewEnergySupplier")]
    public void AddEnergySupplier (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        mainWorkItem.Activate ();
      }

      shellService.ShowInWorkspace ((Control) this.view, ShellWorkspaceType.Toolbox);

      if (!view.CanAddEnergySupplier ())
        return;

      AddEnergySupplier ();
    }

    /// <summary>
    /// Unlike the New handlers, this one does not activate the work item. If the work item is
    /// inactive, Reload does nothing.
    /// </summary>
    [CommandHandler ("Reload")]
    public void Reload (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        return;
      }

      view.Reload ();
    }

    /// <summary>
    /// Edit, Rename, Cut, Copy, Paste and Delete follow the same rule: they are ignored while the
    /// work item is inactive, and otherwise delegate to the view, which acts on its own selection.
    /// </summary>
    [CommandHandler ("Edit")]
    public void Edit (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        return;
      }

      view.EditItem ();
    }

    [CommandHandler ("Rename")]
    public void Rename (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        return;
      }

      view.BeginRename ();
    }

    [CommandHandler ("Cut")]
    public void Cut (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        return;
      }

      view.CutItem ();
    }

    [CommandHandler ("Copy")]
    public void Copy (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        return;
      }

      view.CopyItem ();
    }

    [CommandHandler ("Paste")]
    public void Paste (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        return;
      }

      view.PasteItem ();
    }

    [CommandHandler ("Delete")]
    public void Delete (object sender, EventArgs e)
    {
      if (mainWorkItem.Status != WorkItemStatus.Active)
      {
        return;
      }

      view.DeleteItem ();
    }

    /// <summary>
    /// Show and Hide pass straight to the work item without any status check.
    /// </summary>
    [CommandHandler ("ShowSymbolLibEditor")]
    public void ShowEditor (object sender, EventArgs e)
    {
      mainWorkItem.ShowEditor ();
    }

    [CommandHandler ("HideSymbolLibEditor")]
    public void HideEditor (object sender, EventArgs e)
    {
      mainWorkItem.HideEditor ();
    }

    /// <summary>
    /// Shows the name dialog, then saves the folder, raises the added event and selects it in the
    /// view. Cancelling returns before anything is stored. The finally block disposes the form and
    /// resets the cursor on every path, including cancel and exceptions.
    /// </summary>
    private void AddFolder (Guid parentGuid, ObjectType folderObjectType)
    {
      string name = "";

      RenameForm renameForm = null;

      try
      {
        renameForm = new RenameForm ();
        renameForm.Text = "Neuer Ordner...";
        renameForm.Label.Text = "Bezeichnung:";
        renameForm.ObjectName = "Neuer Ordner";

        // The view is the dialog's owner, so the dialog stays modal to it. Any result other than
        // OK counts as cancel.
        if (renameForm.ShowDialog (this.view) != DialogResult.OK)
        {
          return;
        }

        name = renameForm.ObjectName;
        // The wait cursor is set only after the dialog is accepted, so it never shows while the
        // user is typing.
        view.Cursor = Cursors.WaitCursor;

        Folder folder = new Folder ();
        folder.Name = name;
        folder.Parent = parentGuid;
        folder.FolderObjectType = folderObjectType;

        symbolLibService.UpdateFolder (folder);

        mainWorkItem.FireOnObjectBaseAdded (folder);

        view.ShowNamedObjectBase (folder);
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);
      }
      finally
      {
        if (renameForm != null)
        {
          renameForm.Dispose ();
        }
        view.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Two dialogs in a row use one form: first the name, then the library id. Cancelling either
    /// one stores nothing. On success the symbol is saved, announced, selected and opened for
    /// editing.
    /// </summary>
    private void AddSymbol ()
    {
      string name = "";

      RenameForm renameForm = null;

      try
      {
        renameForm = new RenameForm ();

        renameForm.Text = "Neues Symbol...";
        renameForm.Label.Text = "Bezeichnung:";
        // The default name numbers from the current symbol count: with 41 symbols it offers "neues
        // Symbol 42". The number is not checked against existing names.
        renameForm.ObjectName = String.Format ("neues Symbol {0}", symbolLibService.GetAllSymbols ().Count + 1);

        if (renameForm.ShowDialog (this.view) != DialogResult.OK)
        {
          return;
        }

        name = renameForm.ObjectName;

        // The form is reused, so title, label and text are set again before the second ShowDialog.
        // Cancelling here discards the name entered in the first step.
        renameForm.Text = "Neues Symbol...";
        renameForm.Label.Text = "Symbol-ID:";
        renameForm.ObjectName = getFreeSymbolLibId ();

        if (renameForm.ShowDialog (this.view) != DialogResult.OK)
        {
          return;
        }

        // The id is used exactly as typed. The free id from getFreeSymbolLibId is only the
        // proposed default.
        string symbolLibId = renameForm.ObjectName;
        view.Cursor = Cursors.WaitCursor;

        Symbol symbol = new Symbol (symbolLibId);
        symbol.Name = name;
        // The parent comes from the view's current position, not from an argument.
        symbol.Parent = view.getParentGuid ();

        symbolLibService.SaveSymbol (symbol);

        mainWorkItem.FireOnObjectBaseAdded (symbol);

        view.ShowNamedObjectBase (symbol);

        shellService.SetStatusText (String.Format ("Symbol '{0}' wurde gespeichert", symbol.Name));

        WorkWithSymbol (symbol);
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);
      }
      finally
      {
        if (renameForm != null)
        {
          renameForm.Dispose ();
        }
        view.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// One dialog sets the name; the label keeps the form's default text. The new paint object gets
    /// group A AbstractObject and the view's current parent, then it is saved, announced, selected
    /// and opened.
    /// </summary>
    private void AddPaintObject ()
    {
      RenameForm renameForm = null;

      try
      {
        renameForm = new RenameForm ();
        renameForm.Text = "Neues Zeichenobjekt...";
        // Numbered like symbols: with 7 paint objects stored, the default name is "neues
        // Zeichenobjekt 8".
        renameForm.ObjectName = String.Format ("neues Zeichenobjekt {0}", symbolLibService.GetAllPaintObjects ().Count + 1);

        if (renameForm.ShowDialog (this.view) != DialogResult.OK)
        {
          return;
        }
        view.Cursor = Cursors.WaitCursor;

        PaintObject paintObject = new PaintObject ();
        paintObject.ObisGroupA = ObisGroupA.AbstractObject;
        paintObject.Name = renameForm.ObjectName;
        paintObject.Parent = view.getParentGuid ();

        symbolLibService.SavePaintObject (paintObject);

        mainWorkItem.FireOnObjectBaseAdded (paintObject);

        view.ShowNamedObjectBase (paintObject);

        shellService.SetStatusText (String.Format ("Zeichenobjekt '{0}' wurde gespeichert", paintObject.Name));

        WorkWithPaintObject (paintObject);
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);
      }
      finally
      {
        if (renameForm != null)
        {
          renameForm.Dispose ();
        }
        view.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Creates a data type from one dialog, numbered from the data type count. No parent is set
    /// before it is stored, announced, selected and opened.
    /// </summary>
    private void AddObjectDataType ()
    {
      RenameForm renameForm = null;

      try
      {
        renameForm = new RenameForm ();
        renameForm.Text = "Neuer Objektdatentyp...";
        renameForm.ObjectName = String.Format ("neuer Objektdatentyp {0}", symbolLibService.GetObjectDataTypes ().Count + 1);

        if (renameForm.ShowDialog (this.view) != DialogResult.OK)
        {
          return;
        }
        view.Cursor = Cursors.WaitCursor;

        DataType dataType = new DataType ();

        dataType.Name = renameForm.ObjectName;

        symbolLibService.StoreDataType (dataType, false);

        mainWorkItem.FireOnObjectBaseAdded (dataType);

        view.ShowNamedObjectBase (dataType);

        shellService.SetStatusText (String.Format ("Objektdatentyp '{0}' wurde gespeichert", dataType.Name));

        WorkWithObjectDataType (dataType);
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);
      }
      finally
      {
        if (renameForm != null)
        {
          renameForm.Dispose ();
        }
        view.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Creates a country from one name dialog, sets its default period lengths, then saves it,
    /// announces it, selects it and opens it.
    /// </summary>
    private void AddCountry ()
    {
      RenameForm  renameForm = null;

      try
      {
        renameForm = new RenameForm ();
        renameForm.Text = "Neues Land...";
        renameForm.Label.Text = "Bezeichnung:";
        renameForm.ObjectName = "neues Land";

        if (renameForm.ShowDialog (this.view) != DialogResult.OK)
        {
          return;
        }

        string name = renameForm.ObjectName;
        view.Cursor = Cursors.WaitCursor;

        // The entered text is passed for both constructor arguments.
        Country country = new Country (name, name);
        // Clear first, so that only the defaults below remain. Add throws if a key is already
        // present, so this keeps the Add calls from clashing with entries the constructor may have
        // set. Electricity and Oil default to 15; every other group defaults to 60.
        country.PeriodLengths.Clear ();
        country.PeriodLengths.Add (ObisGroupA.Electricity, 15);
        country.PeriodLengths.Add (ObisGroupA.Oil, 15);
        country.PeriodLengths.Add (ObisGroupA.HeatCost, 60);
        country.PeriodLengths.Add (ObisGroupA.Gas, 60);
        country.PeriodLengths.Add (ObisGroupA.HotWater, 60);
        country.PeriodLengths.Add (ObisGroupA.ColdWater, 60);
        country.PeriodLengths.Add (ObisGroupA.Heat, 60);
        country.PeriodLengths.Add (ObisGroupA.Cooling, 60);
        country.PeriodLengths.Add (ObisGroupA.AbstractObject, 60);
        country.PeriodLengths.Add (ObisGroupA.AirPressure, 60);
        country.PeriodLengths.Add (ObisGroupA.Nitrogen, 60);

        // The country is stored with its period lengths before listeners are told, so handlers of
        // the added event see the stored values.
        symbolLibService.UpdateCountry (country);

        mainWorkItem.FireOnObjectBaseAdded (country);

        view.ShowNamedObjectBase (country);

        shellService.SetStatusText (String.Format ("Land '{0}' wurde gespeichert", country.Name));

        WorkWithCountry (country);
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);
      }
      finally
      {
        if (renameForm != null)
        {
          renameForm.Dispose ();
        }
        view.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// The default name is a fixed text with no counter, so repeated creations all propose the same
    /// name. No parent is set.
    /// </summary>
    private void AddNetworkOperator ()
    {
      string name = "";

      RenameForm renameForm = null;

      try
      {
        renameForm = new RenameForm ();
        renameForm.Text = "Neuer Netzbetreiber...";
        renameForm.Label.Text = "Bezeichnung:";
        renameForm.ObjectName = "Netzbetreiber";

        if (renameForm.ShowDialog (this.view) != DialogResult.OK)
        {
          return;
        }

        name = renameForm.ObjectName;
        view.Cursor = Cursors.WaitCursor;

        NetworkOperator networkOperator = new NetworkOperator ();
        networkOperator.Name = name;

        symbolLibService.UpdateNetworkOperator (networkOperator);

        mainWorkItem.FireOnObjectBaseAdded (networkOperator);

        view.ShowNamedObjectBase (networkOperator);

        shellService.SetStatusText (String.Format ("Netzbetreiber '{0}' wurde gespeichert", networkOperator.Name));

        WorkWithNetworkOperator (networkOperator);
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);
      }
      finally
      {
        if (renameForm != null)
        {
          renameForm.Dispose ();
        }
        view.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Same flow as AddNetworkOperator: a fixed default name, no parent, then store, announce,
    /// select and open.
    /// </summary>
    private void AddEnergySupplier ()
    {
      string name = "";

      RenameForm renameForm = null;

      try
      {
        renameForm = new RenameForm ();
        renameForm.Text = "Neuer Energieversorger...";
        renameForm.Label.Text = "Bezeichnung:";
        renameForm.ObjectName = "Energieversorger";

        if (renameForm.ShowDialog (this.view) != DialogResult.OK)
        {
          return;
        }

        name = renameForm.ObjectName;
        view.Cursor = Cursors.WaitCursor;

        EnergySupplier energySupplier = new EnergySupplier ();

        energySupplier.Name = name;
        
        symbolLibService.UpdateEnergySupplier (energySupplier);

        mainWorkItem.FireOnObjectBaseAdded (energySupplier);

        view.ShowNamedObjectBase (energySupplier);

        shellService.SetStatusText (String.Format ("Energieversorger '{0}' wurde gespeichert", energySupplier.Name));

        WorkWithEnergySupplier (energySupplier);
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);
      }
      finally
      {
        if (renameForm != null)
        {
          renameForm.Dispose ();
        }
        view.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Creates a region under the country chosen by the handler. Unlike the other Add methods, it
    /// selects the region before raising the added event, and it does not open the region for
    /// editing afterwards.
    /// </summary>
    private void AddRegion (Country country)
    {
      string name = "";

      RenameForm renameForm = null;

      try
      {
        renameForm = new RenameForm ();
        renameForm.Text = "Neue Region...";
        renameForm.Label.Text = "Bezeichnung:";
        renameForm.ObjectName = "Region";

        if (renameForm.ShowDialog (this.view) != DialogResult.OK)
        {
          return;
        }

        name = renameForm.ObjectName;
        view.Cursor = Cursors.WaitCursor;

        Region region = new Region ();

        // Links the region to the selected country object itself, not only to its Guid.
        region.Country = country;
        region.Name = name;
        region.ShortName = "";

        symbolLibService.UpdateRegion (region);

        view.ShowNamedObjectBase (region);

        mainWorkItem.FireOnObjectBaseAdded (region);
      }
      catch (Exception ex)
      {
        MessageBox.Show (ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        Log.LogEntry (99, ex.ToString (), LogCategories.Exeption, TraceEventType.Error);
      }
      finally
      {
        if (renameForm != null)
        {
          renameForm.Dispose ();
        }
        view.Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Turns each of the view's Can checks into Enabled or Disabled on the matching command.
    /// Commands such as Open, Save, Print or Undo are set here even though this controller has no
    /// handler for them.
    /// </summary>
    internal void SetShellMenuState ()
    {
      mainWorkItem.Commands["New"].Status = view.CanAdd () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Open"].Status = view.CanOpen () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Save"].Status = view.CanSave () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["SaveAs"].Status = view.CanSaveAs () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["SaveAll"].Status = view.CanSaveAll () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Print"].Status = view.CanPrint () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["PageSetup"].Status = view.CanPageSetup () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["PrintPreview"].Status = view.CanPrintPreview () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Undo"].Status = view.CanUndo () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Redo"].Status = view.CanRedo () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Cut"].Status = view.CanCut () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Copy"].Status = view.CanCopy () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Paste"].Status = view.CanPaste () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Delete"].Status = view.CanDelete () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["SelectAll"].Status = view.CanSelectAll () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["ContextHelp"].Status = view.CanContextHelp () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Edit"].Status = view.CanEdit () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Rename"].Status = view.CanRename () ? CommandStatus.Enabled : CommandStatus.Disabled;
      mainWorkItem.Commands["Reload"].Status = view.CanReload () ? CommandStatus.Enabled : CommandStatus.Disabled;

      // Uses the helper below to set the Add commands for each object kind in the same way.
      setShellMenuState ("NewCountry", view.CanAddCountry ());
      setShellMenuState ("NewDataType", view.CanAddDataType ());
      setShellMenuState ("NewEnergySupplier", view.CanAddEnergySupplier ());
      setShellMenuState ("NewFolder", view.CanAddFolder ());
      setShellMenuState ("NewNetworkOperator", view.CanAddNetworkOperator ());
      setShellMenuState ("NewPaintObject", view.CanAddPaintObject ());
      setShellMenuState ("NewRegion", view.CanAddRegion ());
      setShellMenuState ("NewSymbol", view.CanAddSymbol ());
    }

    /// <summary>
    /// Starts from the symbol count and increments before formatting, so an empty library proposes
    /// "9-9-99-001". If ids 004 and 005 are taken with 3 symbols stored, the loop tries 004, then
    /// 005, and returns "9-9-99-006". The 000 format sets only a minimum width, so number 1000
    /// gives "9-9-99-1000".
    /// </summary>
    private string getFreeSymbolLibId ()
    {
      SymbolCollection symbols = symbolLibService.GetAllSymbols ();
      int number = symbols.Count;
      string id;
      do
      {
        id = String.Format ("9-9-99-{0:000}", ++number);
      } while (symbols.Exists (symbol => symbol.SymbolLibId == id));

      return id;
    }

    private bool workItemIsActive ()
    {
      return mainWorkItem.Status == WorkItemStatus.Active;
    }

    /// <summary>
    /// Looks up the command by name and sets its status. An unknown name goes to the work item's
    /// command collection in the same way as the literal lookups above.
    /// </summary>
    private void setShellMenuState (string commandName, bool enable)
    {
      mainWorkItem.Commands[commandName].Status = enable ? CommandStatus.Enabled : CommandStatus.Disabled;
    }
    #endregion
  }
}
