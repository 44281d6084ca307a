/*
 * Runs one editor tab for a single network operator model taken from the work item's State, and
 * keeps an unsaved-changes flag that the rest of the shell can see through event-broker topics.
 * Show has to run first, because it sets the model, view, tab info and parent that most other
 * members use. The dirty flag is the shared state: view events and the saved topic set or clear
 * it, and each change re-titles the tab. Closing the tab, closing the shell and logging out all
 * ask whether to save and can cancel. The save commands go through SaveModel, which clears the
 * flag, refreshes the parent's command states and publishes the saved topic.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.UI.Library;
using Obveza.VisualEnergy4.UI.Shell.Common;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using System.Diagnostics;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.Definitions.Base;



namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.NetworkOperatorWorkItem
{
   public class NetworkOperatorWorkItem : WorkItem
   {
   

   #region Member variables

   /// <summary>
   /// Backing field for Dirty. It is only assigned through the Dirty setter, so the tab title and
   /// the dirty topic stay in step with it.
   /// </summary>
   private bool dirty;

   /// <summary>
   /// Set in Show by casting Parent. It is null when the parent is another work item type, and
   /// SetShellMenuState would then throw.
   /// </summary>
   private MainWorkItem.MainWorkItem mainWorkItem = null;

   /// <summary>
   /// Read from State["NetworkOperator"] in Show. If that entry is missing, it stays null and no
   /// view is shown.
   /// </summary>
   private NetworkOperator model = null;

   /// <summary>
   /// Created once in Show under the model Guid's string as its key, and reused if Show runs again.
   /// </summary>
   private NetworkOperatorView view = null;

   private IWorkspace workspace = null;

   /// <summary>
   /// Built in Show. SetTabTitle returns early while this is still null.
   /// </summary>
   private TabSmartPartInfo tspi = null;


   private SymbolLibService symbolLibService;

   private IShellExtensionService shellService;

   #endregion


   #region Public events

   /// <summary>
   /// Publishes this work item itself, not the model, to all global subscribers of the delete
   /// topic.
   /// </summary>
   [EventPublication("topic://DeleteWorkItem", PublicationScope.Global)]
   public event EventHandler<DataEventArgs<WorkItem>> DeleteWorkItemEvent;

  
   internal void FireOnDeleteWorkItem()
   {
      // The event field is null when no subscriber is attached, so the check avoids a
      // NullReferenceException.
      if (DeleteWorkItemEvent != null)
         DeleteWorkItemEvent(this, new DataEventArgs<WorkItem>(this));
   }
 

   [EventPublication("topic://WorkItemTerminating", PublicationScope.Global)]
   public event EventHandler<DataEventArgs<WorkItem>> WorkItemTerminatingEvent;

   
   internal virtual void FireOnWorkItemTerminating()
   {
      if (WorkItemTerminatingEvent != null)
         WorkItemTerminatingEvent(this, new DataEventArgs<WorkItem>(this));
   }
 

   [EventPublication("topic://NamedObjectBaseClosed", PublicationScope.Global)]
   public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseClosedEvent;

   
   /// <summary>
   /// Unlike the work item topics above, the closed, saved, address and contact topics carry the
   /// model as their data.
   /// </summary>
   internal virtual void FireOnNamedObjectBaseClosed()
   {
      if (NamedObjectBaseClosedEvent != null)
         NamedObjectBaseClosedEvent(this, new DataEventArgs<NamedObjectBase>(model));
   }
 

   [EventPublication("topic://NamedObjectBaseSaved", PublicationScope.Global)]
   public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseSavedEvent;

   
   internal void FireOnNamedObjectBaseSaved()
   {
      if (NamedObjectBaseSavedEvent != null)
         NamedObjectBaseSavedEvent(this, new DataEventArgs<NamedObjectBase>(model));
   }
 

   [EventPublication("topic://SelectAddress", PublicationScope.Global)] 
   public event EventHandler<DataEventArgs<NamedObjectBase>> SelectAddressEvent; 
 
   internal virtual void FireOnSelectAddress()
   {
      if(SelectAddressEvent != null)
         SelectAddressEvent(this, new DataEventArgs<NamedObjectBase>(model));
   }
 

   [EventPublication("topic://SelectContact", PublicationScope.Global)] 
   public event EventHandler<DataEventArgs<NamedObjectBase>> SelectContactEvent; 
 
   internal virtual void FireOnSelectContact()
   {
      if(SelectContactEvent != null)
         SelectContactEvent(this, new DataEventArgs<NamedObjectBase>(model));
   }
 

   #endregion


   #region Events

   [EventSubscription("topic://ShellClosing")]
   public void OnShellClosing(object sender, FormClosingEventArgs args)
   {
      // After termination this subscription can still be called. The early return keeps a finished
      // editor from prompting or touching its model and view; once an earlier editor cancelled,
      // this one is kept and not asked.
      if (Status == WorkItemStatus.Terminated || args.Cancel)
	   {
 	 		return;
	   }

      // A true result cancels the shell close, so the application stays open with this editor.
      args.Cancel = querySaveModel();
   }


   /// <summary>
   /// Returns true to cancel the pending close or logout. Every path that returns false terminates
   /// the work item first. For example, a clean editor terminates at once, No drops the edits and
   /// terminates, and Cancel or a failed save keeps the editor.
   /// </summary>
   private bool querySaveModel()
   {
      if(IsDirty() == false)
      {
         Terminate();
         return false;
      }

       switch (MessageBox.Show(view, string.Format("Sollen Ihre Änderungen am Netzbetreiber '{0}' gespeichert werden?", model.Name), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
       {
         case DialogResult.Yes:
            // This calls view.SaveItem directly rather than SaveModel. On this path the flag is
            // not cleared and no saved topic is published before Terminate.
            if(view.SaveItem() == true)
            {
               Terminate();
               return false;
            }
            else
            {
               return true;
            }

         case DialogResult.No:
            Terminate();
            return false;

         case DialogResult.Cancel:
            return true;
       }

      // Reached only for a dialog result not handled above, and it is treated like Cancel.
      return true;
   }


   [EventSubscription("topic://BeforeLogout")]
   public void OnLogout(object sender, System.ComponentModel.CancelEventArgs args)
   {
      // Same guards as OnShellClosing: a terminated editor or a logout already cancelled by
      // another subscriber is left alone.
      if (Status == WorkItemStatus.Terminated || args.Cancel)
      {
	 		return;
      }

       args.Cancel = querySaveModel();
   }
  

   [EventSubscription("topic://NamedObjectBaseSaved")]
   public void OnNamedObjectBaseSaved(object sender, DataEventArgs<NamedObjectBase> args)
   {
      try
      {
         // Only a save whose Guid matches this model clears the flag, so a save of another object
         // does not change this editor.
         if( args.Data.Guid.Equals(model.Guid))
         {
            Dirty = false;
         }
      }
      catch (Exception ex)
      {         
         // Any exception, for example from a model that Show never set, is reported in a message
         // box and in the status bar instead of being rethrown.
         MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
         shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
      }
   }


   [EventSubscription("topic://LoginChanged")]
   public void OnLoginChanged(object sender, DataEventArgs<IAppContext> args)
   {
   }


   [EventSubscription("topic://ObjectBaseDeleted")]
   public void OnObjectBaseDeleted(object sender, DataEventArgs<ObjectBase> args)
   {
      // Both the object type and the Guid must match. A match terminates the editor without asking
      // about unsaved edits, and OnTerminating then publishes the closed and terminating topics.
      if (args.Data.ObjectType == ObjectType.NetworkOperator)
      {
         if (args.Data.Guid.Equals(model.Guid))
         {
            Terminate();
         }
      }
   }


   [EventSubscription("topic://NamedObjectBaseRenamed")]
   public void OnNamedObjectBaseRenamed(object sender, DataEventArgs<NamedObjectBase> args)
   {
      if (args.Data.ObjectType == ObjectType.NetworkOperator)
      {
         if (args.Data.Guid.Equals(model.Guid))
         {
            // The new name goes only to the view. Nothing here changes the dirty flag or the tab
            // info directly.
            view.SetNewName(args.Data.Name);
         }
      }
   }

   #endregion



   #region Publikation events

   /// <summary>
   /// Published each time Dirty is set to true, including repeated true values. Setting it to false
   /// publishes nothing.
   /// </summary>
   [EventPublication("topic://NamedObjectBaseDirty", PublicationScope.Global)]
   public event System.EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseDirtyEvent;

   internal void FireOnNamedObjectBaseDirty()
   {
      if (NamedObjectBaseDirtyEvent != null)
         NamedObjectBaseDirtyEvent(this, new DataEventArgs<NamedObjectBase>(model));
   }
   #endregion


   #region Public services

   /// <summary>
   /// Injected by the framework as a service dependency when the work item is built. The getter is
   /// internal, so only this assembly reads it.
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

   #endregion
   

   public void Show(IWorkspace workspace)
   {
      try
      {
         this.workspace				= workspace;
      
	      // Subscribes to closings of any smart part in the given workspace.
	      // workspace_SmartPartClosing therefore filters for this editor's own view.
	      this.workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(this.workspace_SmartPartClosing);
    
         mainWorkItem = this.Parent as MainWorkItem.MainWorkItem;
         model = State["NetworkOperator"] as NetworkOperator;
         // With no model in State, Show returns quietly and leaves view and tspi null.
         if (model != null)
         {
            view = this.view ?? Items.AddNew<NetworkOperatorView>(model.Guid.ToString());

            view.Dock = DockStyle.Fill;
            // Disposing the view ends the work item once no smart parts remain.
            view.Disposed += new EventHandler(objectDataTypeView_Disposed);
            view.NameChanged += new NetworkOperatorView.NameChangedHandler( networkOperatorView_NameChanged );
            view.DirtyChanged += new NetworkOperatorView.DirtyChangedHandler( networkOperatorView_DirtyChanged );

            tspi = new TabSmartPartInfo();
            // The model name starts out as both title and description. SetTabTitle later changes
            // only the title.
            tspi.Title = model.Name;
            tspi.Description = model.Name;
            tspi.Position = TabPosition.End;

            workspace.Show(view, tspi);

            shellService.SetTabIcon(view, "Factory", Properties.Resources.Factory);
         }
      }
      catch (Exception ex)
      {
         // Failures while showing are displayed and logged at error level in the session category,
         // and the method returns normally.
         MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
         Log.LogEntry(99, ex.ToString(), LogCategories.Session, TraceEventType.Error);
      }
   }


   private void objectDataTypeView_Disposed(object sender, System.EventArgs e)
   {
      if (SmartParts.ContainsObject(sender))
         SmartParts.Remove(sender);

      // The status check keeps Terminate from running again when disposal happens during
      // termination.
      if (SmartParts.Count == 0 && Status != WorkItemStatus.Terminated)
         Terminate();
   }


   private void workspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
   {
      // Other editors' smart parts in the same workspace are ignored.
      if (e.SmartPart.Equals(view))
      {
         if (Dirty)
         {
            DialogResult result = MessageBox.Show(view, string.Format("Möchten Sie die Änderungen an '{0}' speichern?", model.Name), "Netzbetreibereditor schliessen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            switch (result)
            {
            case DialogResult.Cancel:
               // Cancel keeps the tab open with its edits and publishes nothing.
               e.Cancel = true;
               return;

            case DialogResult.No:
               // No discards the edits: the flag is cleared and the closed topic is published. The
               // return keeps the closed topic from being published again at the end.
               Dirty = false;
               FireOnNamedObjectBaseClosed();
               return;

            case DialogResult.Yes:
               // A failed save cancels the close, so the unsaved edits stay in the open tab.
               if (SaveModel() == false)
               {
                  e.Cancel = true;
                  return;
               }
               else
               {
                  FireOnNamedObjectBaseSaved();
                  Dirty = false;
               }

               break;
            }
         }

         // Reached for a clean editor or after a successful save.
         FireOnNamedObjectBaseClosed();
      }
   }


   protected override void OnActivated()
   {
      base.OnActivated();

      shellService.SetApplicationText("Stammdateneditor");
      // Uses model and view from Show, so activation before a successful Show would throw.
      shellService.SetStatusText(string.Format("Bearbeiten von '{0}'", model.Name));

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
      // The closed and terminating topics go out before base.OnTerminating runs, while this work
      // item still holds its items.
      FireOnNamedObjectBaseClosed();
      FireOnWorkItemTerminating();
      
      base.OnTerminating();
   }


   private void networkOperatorView_DirtyChanged(object sender, bool dirty) 
   { 
      // Mirrors the view's own flag, which can clear the editor's flag as well as set it.
      Dirty = dirty;
   } 
 

   private void networkOperatorView_NameChanged(object sender) 
   { 
      // Any rename in the view counts as an unsaved change.
      Dirty = true;
   } 


   /// <summary>
   /// Appends an asterisk while dirty. For example, a model named Alpha shows "Alpha*" after an
   /// edit and "Alpha" after a save. The changed info is then pushed to the tab through the shell
   /// service.
   /// </summary>
   private void SetTabTitle()
   {
      if (tspi == null)
      {
         return;
      }

      if (IsDirty())
      {
         tspi.Title = model.Name + "*";
      }
      else
      {
         tspi.Title = model.Name;
      }

      shellService.ApplyTabSmartPartInfo(view, tspi);
   }


   /// <summary>
   /// The setter is internal. Setting true publishes the dirty topic, and setting either value
   /// re-titles the tab.
   /// </summary>
   public bool Dirty
   {
      get { return dirty; }
      internal set
      {
         dirty = value;
         if (dirty)
         {
            FireOnNamedObjectBaseDirty();
         }

         SetTabTitle();
      }
   }

   public bool IsDirty()
   {
      return dirty;
   }

   #region CommandHandler

   [CommandHandler("Save")]
   public void Save(object sender, EventArgs e)
   {
      // Only the active editor saves. In any other status the command is ignored.
      if (Status != WorkItemStatus.Active)
      {
         return;
      }

      // A clean editor has nothing to write, so the view is not asked to save.
      if (IsDirty() == false)
      {
	      return;
      }

      // The result is ignored here. A failed save leaves the flag and the asterisk in place.
      SaveModel();
   }


   [CommandHandler("SaveAll")]
   public void SaveAll(object sender, EventArgs e)
   {
      // Unlike Save, this runs in every editor that is not terminated, active or not, so each
      // dirty editor saves itself.
      if (Status == WorkItemStatus.Terminated)
	   {
 	 		return;
	   }

      if (IsDirty() == false)
	   {
	      return;
	   }

      SaveModel();
   }


   [CommandHandler("Print")]
   public void Print(object sender, EventArgs e)
   {
      // Print, preview, page setup and help act only for the active editor, so one command reaches
      // one view.
      if (Status != WorkItemStatus.Active)
      {
	      return;
      }

      view.Print();
   }


   [CommandHandler("PrintPreview")]
   public void PrintPreview(object sender, EventArgs e)
   {
      if (Status != WorkItemStatus.Active)
      {
	      return;
      }

      view.PrintPreview();
   }


   [CommandHandler("PageSetup")]
   public void PageSetup(object sender, EventArgs e)
   {
      if (Status != WorkItemStatus.Active)
      {
	      return;
      }

      view.PageSetup();
   }


   [CommandHandler("Help")]
   public void Help(object sender, EventArgs e)
   {
      if (Status != WorkItemStatus.Active)
      {
	      return;
      }

      ContextHelp w = new ContextHelp();
      w.Dock = DockStyle.Fill;
      w.SetHtmlHelpText(Properties.Resources.NetworkOperatorEditorHelp);

      WindowSmartPartInfo wspi = new WindowSmartPartInfo();
      wspi.ControlBox = true;
      // Opens a modal help window 600 by 400 pixels, centred on its parent, with the editor's HTML
      // help text.
      wspi.Height = 400;
      wspi.MaximizeBox = true;
      wspi.MinimizeBox = true;
      wspi.Modal = true;
      wspi.StartPosition = FormStartPosition.CenterParent;
      wspi.Title = "Hilfe - Eigenschaften von Netzbetreiber bearbeiten";
      wspi.Width = 600;

      shellService.ShowInWorkspace(w, wspi, ShellWorkspaceType.Modal);
      // The help control is disposed as soon as ShowInWorkspace returns.
      w.Dispose();
   }


   internal void SetShellMenuState()
   {
      // Copies the view's Can answers onto the parent's shared commands, so menus and toolbars
      // follow this editor. It needs mainWorkItem and view from Show.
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

      // Commands that create new objects are disabled whatever the view reports.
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


   /// <summary>
   /// Returns false when SaveItem fails or an exception occurs; then the dirty flag stays set and
   /// the saved event is not published.
   /// </summary>
   private bool SaveModel() 
   {
      try
      {
         // A failed SaveItem returns before the flag is cleared or any topic is published.
         if (!view.SaveItem())
         {
            return false;
         }

         Dirty = false;

         // The command states are refreshed after the flag is cleared, so they are computed for
         // the saved state.
         SetShellMenuState();

         FireOnNamedObjectBaseSaved();

         return true;
      }
      catch
      {
         // Any exception during saving or publishing is swallowed and reported to the caller only
         // as false.
         return false;
      }
      finally
      {
         // The cursor is reset on every path, including failures and exceptions.
         view.Cursor = Cursors.Default;
      }
   }

      

   }
   
}
