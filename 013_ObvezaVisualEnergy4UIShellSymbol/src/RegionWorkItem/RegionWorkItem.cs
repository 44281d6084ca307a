/*
 * Hosts an editor for one Region in a tab, tracks whether it has unsaved changes, and asks the
 * user whether to save before the editor goes away. Show reads the model from State["Regio"],
 * creates or reuses the view, hooks the view's events and places the view in the workspace tab.
 * The dirty flag is raised by the view's DirtyChanged and NameChanged events and cleared after a
 * save; each change retitles the tab. Shell closing and logout go through querySaveModel, tab
 * closing goes through workspace_SmartPartClosing, and every path that terminates publishes Closed
 * and WorkItemTerminating from OnTerminating. Most members dereference model and view, which only
 * Show assigns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.RegionWorkItem
{
    public class RegionWorkItem : WorkItem
    {
        #region ---------------------------------- Variables ---------------------------------

        /// <summary>
        /// Backing flag for Dirty and IsDirty; it is written only in the Dirty setter, so every
        /// change also retitles the tab.
        /// </summary>
        bool dirty;

        //Instanzen
        MainWorkItem.MainWorkItem mainWorkItem;
        /// <summary>
        /// Set by Show from State["Regio"]; its Guid is what the topic handlers compare against,
        /// because the topics are broadcast to every open editor.
        /// </summary>
        Region model;
        RegionView view;
        IWorkspace workspace;
        /// <summary>
        /// Stays null until Show finds a model; SetTabTitle returns early while it is null.
        /// </summary>
        TabSmartPartInfo tspi;
        SymbolLibService symbolLibService;
        IShellExtensionService shellService;

        #endregion

        #region ------------------------------ Public Events ------------------------------

        /// <summary>
        /// Publiziert das OnDeleteWorkItemEvent
        /// </summary>
        /// <param name="sender">die sendende Instanz</param>
        /// <param name="args">der Name des zu löschenden WorkItems</param>
        [EventPublication("topic://DeleteWorkItem")]
        public event EventHandler<DataEventArgs<WorkItem>> DeleteWorkItemEvent;
        internal void FireOnDeleteWorkItem()
        {
            // The event is null when nothing subscribes, so the check avoids a
            // NullReferenceException; the same pattern is used by each Fire method below.
            if (DeleteWorkItemEvent != null)
                DeleteWorkItemEvent(this, new DataEventArgs<WorkItem>(this));
        }

        /// <summary>
        /// Publiziert das OnWorkItemTerminatingEvent
        /// </summary>
        /// <param name="sender">die sendende Instanz</param>
        /// <param name="args">der Name des beendenden WorkItems</param>
        [EventPublication("topic://WorkItemTerminating")]
        public event EventHandler<DataEventArgs<WorkItem>> WorkItemTerminatingEvent;
        internal virtual void FireOnWorkItemTerminating()
        {
            if (WorkItemTerminatingEvent != null)
                WorkItemTerminatingEvent(this, new DataEventArgs<WorkItem>(this));
        }

        /// <summary>
        /// Publiziert das OnNamedObjectBaseClosedEvent
        /// </summary>
        /// <param name="sender">die sendende Instanz</param>
        /// <param name="args">die NamedObjectBase-Instanz, welche geschlossen wird</param>
        [EventPublication("topic://NamedObjectBaseClosed")]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseClosedEvent;
        internal virtual void FireOnNamedObjectBaseClosed()
        {
            // Sends the model rather than this work item; if Show found no Region, the payload is
            // null.
            if (NamedObjectBaseClosedEvent != null)
                NamedObjectBaseClosedEvent(this, new DataEventArgs<NamedObjectBase>(model));
        }

        /// <summary>
        /// Publiziert das OnNamedObjectBaseDirtyEvent
        /// </summary>
        /// <param name="sender">die sendende Instanz</param>
        /// <param name="args">die NamedObjectBase-Instanz, welche Dirty ist</param>
        [EventPublication("topic://NamedObjectBaseDirty")]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseDirtyEvent;
        internal void FireOnNamedObjectBaseDirty()
        {
            // Called from the Dirty setter on every assignment of true, even when the flag was
            // already set.
            if (NamedObjectBaseDirtyEvent != null)
                NamedObjectBaseDirtyEvent(this, new DataEventArgs<NamedObjectBase>(model));
        }

        /// <summary>
        /// Publiziert das OnNamedObjectBaseSavedEvent
        /// </summary>
        /// <param name="sender">die sendende Instanz</param>
        /// <param name="args">die NamedObjectBase-Instanz, welche gespeichert witrd</param>
        [EventPublication("topic://NamedObjectBaseSaved")]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseSavedEvent;
        internal void FireOnNamedObjectBaseSaved()
        {
            // This class also subscribes to this topic; a delivery carrying this model's Guid
            // clears Dirty and refreshes the view.
            if (NamedObjectBaseSavedEvent != null)
                NamedObjectBaseSavedEvent(this, new DataEventArgs<NamedObjectBase>(model));
        }

        #endregion


        #region ------------------------------ Event Handling ------------------------------

        /// <summary>
        /// Zu ausgeführt bei profil.ShellClosingEvent
        /// </summary>
        [EventSubscription("topic://ShellClosing")]
        public void OnShellClosing(object sender, FormClosingEventArgs args)
        {
            // An editor that is already terminated must not veto shutdown or show a prompt for a
            // closed tab; once an earlier editor cancelled, this one is kept and not asked.
            if (this.Status == WorkItemStatus.Terminated || args.Cancel) return;
            // querySaveModel returns true when shutdown must be stopped, which is the meaning of
            // FormClosingEventArgs.Cancel.
            args.Cancel = querySaveModel();
        }

        /// <summary>
        /// Returns true to cancel. If the editor is clean, it terminates and returns false without
        /// a prompt. Cancel returns true. Yes terminates only if view.SaveItem succeeds, otherwise
        /// it returns true. No discards the changes and terminates. Any other dialog result
        /// cancels. Saving goes straight to the view, not through SaveModel, so Saved is not
        /// published on this path.
        /// </summary>
        private bool querySaveModel()
        {
            if (!IsDirty())
            {
                this.Terminate();
                return false;
            }
            // The view is the dialog owner, so the prompt appears over this editor's tab.
            switch (MessageBox.Show(view, string.Format("Sollen Ihre Änderungen an der Region '{0}' gespeichert werden?", model.Name), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.Yes:
                    if (view.SaveItem())
                    {
                        this.Terminate();
                        return false;
                    }
                    return true;
                case DialogResult.No:
                    this.Terminate();
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Zu ausgeführt bei profil.LogoutEvent
        /// </summary>
        [EventSubscription("topic://BeforeLogout")]
        public void OnLogout(object sender, System.ComponentModel.CancelEventArgs args)
        {
            // Same guard and the same save query as for shell closing, applied to CancelEventArgs.
            if (this.Status == WorkItemStatus.Terminated || args.Cancel) return;
            args.Cancel = querySaveModel();
        }

        /// <summary>
        /// Wird bei NamedObjectBaseSaved ausgeführt
        /// </summary>
        [EventSubscription("topic://NamedObjectBaseSaved")]
        public void OnNamedObjectBaseSaved(object sender, DataEventArgs<NamedObjectBase> args)
        {
            try
            {
                if (args.Data.Guid.Equals(model.Guid))
                {
                    // Clearing Dirty also removes the asterisk from the tab title.
                    Dirty = false;
                    view.RefreshView();
                }
            }
            catch (Exception ex)
            {
                // Errors are reported both in a dialog and in the status bar, and are not rethrown
                // to the broker.
                MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Wird bei profil.LoginChangedEvent() ausgeführt
        /// </summary>
        [EventSubscription("topic://LoginChanged")]
        public void LoginChanged(object sender, DataEventArgs<IAppContext> args)
        {
        }

        /// <summary>
        /// Wird bei AppContext.ObjectBaseDeletedEvent ausgeführt
        /// </summary>
        [EventSubscription("topic://ObjectBaseDeleted")]
        public void ObjectBaseDeleted(object sender, DataEventArgs<ObjectBase> args)
        {
            // The object type is checked before the Guid, so only a deleted Region can close this
            // editor.
            if (args.Data.ObjectType == ObjectType.Region)
            {
                if (args.Data.Guid.Equals(model.Guid))
                {
                    // Terminates without any save prompt, even if there are unsaved edits.
                    this.Terminate();
                }
            }
        }

        /// <summary>
        /// Wird bei NamedObjectBase.RenamedEvent ausgeführt
        /// </summary>
        [EventSubscription("topic://NamedObjectBaseRenamed")]
        public void ObjectRenamed(object sender, DataEventArgs<NamedObjectBase> args)
        {
            if (args.Data.ObjectType == ObjectType.Region)
            {
                if (args.Data.Guid.Equals(model.Guid))
                {
                    // Only the view is renamed here; the tab title is rebuilt from model.Name the
                    // next time Dirty is set.
                    view.SetNewName(args.Data.Name);
                }
            }
        }
        #endregion


        #region ------------------------------ Services ------------------------------

        /// <summary>
        /// Filled by CAB service injection; the setter is public for the injector, while the getter
        /// is internal to this assembly.
        /// </summary>
        [ServiceDependency]
        public SymbolLibService SymbolLibService
        { 
            set { symbolLibService = value; } 
            internal get { return symbolLibService; }
        }

        [ServiceDependency]
        public IShellExtensionService IShellExtensionService
        {
            set { shellService = value; }
            internal get { return shellService; }
        }

        #endregion

        #region ------------------------------ Public Functions ------------------------------
        /// <summary>
        /// Any exception is shown to the user and logged, not propagated to the caller.
        /// </summary>
        public void Show(IWorkspace workspace)
        {
            try
            {
                this.workspace = workspace;
                // The workspace raises SmartPartClosing for every part it hosts, so the handler
                // filters on this view. Each call to Show adds the handler again.
                this.workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);

                // mainWorkItem is null if the parent is another type, and SetShellMenuState then
                // throws.
                mainWorkItem = this.Parent as MainWorkItem.MainWorkItem;

                // If the key is missing or the value is not a Region, nothing is shown and no
                // error is raised.
                model = this.State["Regio"] as Region;
                if (model != null)
                {
                    // An existing view is reused; a new one is registered in Items under the
                    // model's Guid string.
                    view = view ?? this.Items.AddNew<RegionView>(model.Guid.ToString());
                    view.Dock = DockStyle.Fill;
                    // These handlers are attached on every call, so calling Show twice doubles
                    // them.
                    view.Disposed += this.objectDataTypeView_Disposed;
                    view.NameChanged += this.regionView_NameChanged;
                    view.DirtyChanged += this.regionView_DirtyChanged;

                    // The title starts without an asterisk; SetTabTitle rewrites it whenever Dirty
                    // changes.
                    tspi = new TabSmartPartInfo();
                    tspi.Title = model.Name;
                    tspi.Description = model.Name;
                    tspi.Position = TabPosition.End;

                    workspace.Show(view, tspi);
                    shellService.SetTabIcon(view, "Flag", Properties.Resources.Flag);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Full exception text goes to the UI log category with id 99.
                Log.LogEntry(99, ex.ToString(), LogCategories.UI, TraceEventType.Error);
            }
        }


        #endregion

        #region Helferfunktionen

        private void objectDataTypeView_Disposed(object sender, EventArgs e)
        {
            // The disposed view is dropped from SmartParts. Once none remain, the work item
            // terminates itself, so disposing the tab closes the editor.
            if (this.SmartParts.ContainsObject(sender))
            {
                this.SmartParts.Remove(sender);
            }
            // The status check prevents a second Terminate when disposal happens during
            // termination.
            if (this.SmartParts.Count == 0 && this.Status != WorkItemStatus.Terminated)
            {
                this.Terminate();
            }
        }

        void workspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            // Other parts in the same workspace are ignored.
            if (e.SmartPart.Equals(view))
            {
                if (Dirty)
                {
                    // Cancel keeps the tab. Yes saves through SaveModel and keeps the tab if the
                    // save fails. No clears Dirty and publishes Closed. A clean editor skips the
                    // prompt and publishes Closed below.
                    switch (MessageBox.Show(view, string.Format("Möchten Sie die Änderungen an '{0}' speichern?", model.Name), "Regioneditor schliessen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            return;
                        case DialogResult.Yes:
                            if (!SaveModel())
                            {
                                e.Cancel = true;
                                return;
                            }
                            // After a successful save, break falls through to the Closed
                            // publication after the switch.
                            FireOnNamedObjectBaseSaved();
                            Dirty = false;
                            break;
                        case DialogResult.No:
                            // Setting false does not publish Dirty; it only retitles the tab.
                            Dirty = false;
                            this.FireOnNamedObjectBaseClosed();
                            return;
                    }
                }
                FireOnNamedObjectBaseClosed();
            }
        }

        /// <summary>
        /// Refreshes the shell's application text, status line and menu states each time this
        /// editor becomes active.
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();
            shellService.SetApplicationText("Stammdateneditor");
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
            // Closed is published before WorkItemTerminating, and both are published before the
            // base class tears the work item down.
            this.FireOnNamedObjectBaseClosed();
            this.FireOnWorkItemTerminating();
            base.OnTerminating();
        }

        private void regionView_DirtyChanged(object sender, bool dirty)
        {
            // Takes the view's own flag as given, so the view can also clear it.
            this.Dirty = dirty;
        }

        private void regionView_NameChanged(object sender)
        {
            // Any rename counts as an unsaved change.
            this.Dirty = true;
        }

        /// <summary>
        /// Example: with model name "North", a dirty editor shows "North*", and a clean one shows
        /// "North". ApplyTabSmartPartInfo pushes the updated info to the shell.
        /// </summary>
        private void SetTabTitle()
        {
            if (tspi == null) return;
            if (IsDirty())
                tspi.Title = model.Name + "*";
            else
                tspi.Title = model.Name;

            shellService.ApplyTabSmartPartInfo(view, tspi);
        }
        #endregion

        #region Menü- und Toolbar-Funktionen

        /// <summary>
        /// Every assignment retitles the tab, but only true publishes NamedObjectBaseDirty.
        /// </summary>
        public bool Dirty
        {
            get { return dirty; }
            internal set 
            {
                dirty = value;
                if (dirty)
                    FireOnNamedObjectBaseDirty();
                SetTabTitle();
            }
        }

        /// <summary>
        /// Returns the same value as the Dirty getter.
        /// </summary>
        public bool IsDirty()
        {
            return dirty;
        }

        [CommandHandler("Save")]
        public void Save(object sender, EventArgs e)
        {
            // The Active check limits Save to the editor that has focus. SaveModel's result is
            // ignored here.
            if (this.Status != Microsoft.Practices.CompositeUI.WorkItemStatus.Active)
                return;
            if (!IsDirty())
                return;
            SaveModel();
        }

        [CommandHandler("SaveAll")]
        public void SaveAll(object sender, EventArgs e)
        {
            // Unlike Save, this acts in any editor that is not terminated, so each open dirty
            // editor saves on SaveAll.
            if (this.Status == WorkItemStatus.Terminated)
                return;
            if (!IsDirty())
                return;
            SaveModel();
        }

        [CommandHandler("Print")]
        public void Print(object sender, EventArgs e)
        {
            if (this.Status != WorkItemStatus.Active)
                return;
            view.Print();
        }

        [CommandHandler("PrintPreview")]
        public void PrintPreview(object sender, EventArgs e)
        {
            if (this.Status != WorkItemStatus.Active)
                return;
            view.PrintPreview();
        }

        [CommandHandler("PageSetup")]
        public void PageSetup(object sender, EventArgs e)
        {
            if (this.Status != WorkItemStatus.Active)
                return;
            view.PageSetup();
        }

        [CommandHandler("Help")]
        public void Help(object sender, EventArgs e)
        {
            if (this.Status != WorkItemStatus.Active) return;
            
            // The help control is built fresh for each request and filled from the embedded help
            // resource.
            ContextHelp cHelp = new ContextHelp();
            cHelp.Dock = DockStyle.Fill;
            cHelp.SetHtmlHelpText(Properties.Resources.RegionEditorHelp);

            WindowSmartPartInfo smInfo = new WindowSmartPartInfo();
            // Sets a 600 by 400 dialog centred on its parent.
            smInfo.ControlBox = true; smInfo.Height = 400; smInfo.MaximizeBox = true;
            smInfo.MinimizeBox = true; smInfo.Modal = true; 
            smInfo.StartPosition = FormStartPosition.CenterParent;
            smInfo.Title = "Hilfe - Eigenschaften von Region bearbeiten"; smInfo.Width = 600;

            // Because Modal is set, the control is disposed right after ShowInWorkspace returns.
            shellService.ShowInWorkspace(cHelp, smInfo, ShellWorkspaceType.Page);
            cHelp.Dispose();
        }
        #endregion

        /// <summary>
        /// Each shared command on the parent work item follows the matching Can query on the view.
        /// The New commands for other object kinds are always disabled while this editor sets the
        /// state.
        /// </summary>
        internal void SetShellMenuState()
        {

            mainWorkItem.Commands["New"].Status = (view.CanAdd()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Open"].Status = (view.CanOpen()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Save"].Status = (view.CanSave()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["SaveAs"].Status = (view.CanSaveAs()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["SaveAll"].Status = (view.CanSaveAll()) ? CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Print"].Status = (view.CanPrint()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["PageSetup"].Status = (view.CanPageSetup()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["PrintPreview"].Status = (view.CanPrintPreview()) ? CommandStatus.Enabled : CommandStatus.Disabled;


            mainWorkItem.Commands["Undo"].Status = (view.CanUndo()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Redo"].Status = (view.CanRedo()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Cut"].Status = (view.CanCut()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Copy"].Status = (view.CanCopy()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Paste"].Status = (view.CanPaste()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Delete"].Status = (view.CanDelete()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["SelectAll"].Status = (view.CanSelectAll()) ? CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["ContextHelp"].Status = (view.CanContextHelp()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Edit"].Status = (view.CanEdit()) ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Rename"].Status = (view.CanRename()) ? CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["NewCountry"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewDataType"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewEnergySupplier"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewFolder"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewNetworkOperator"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewPaintObject"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewRegion"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewSymbol"].Status = CommandStatus.Disabled;
        }

        internal IAppContext GetAppContext()
        {
            // Returns null when the root state has no AppContext entry or the entry is of another
            // type.
            return RootWorkItem.State["AppContext"] as IAppContext;
        }

        /// <summary>
        /// A failed save or any exception during it yields false, which callers use to cancel a
        /// close.
        /// </summary>
        bool SaveModel()
        {
            try
            {
                // The flag is cleared, menu states are refreshed and Saved is published only when
                // the view reports a successful save.
                if (!view.SaveItem())
                    return false;
                // Clears the flag, which also removes the asterisk from the tab title.
                Dirty = false;

                // Command states are refreshed after the flag is cleared, so the view's Can
                // queries see the saved state.
                SetShellMenuState();
                FireOnNamedObjectBaseSaved();
                return true;
            }
            catch
            {
                // Any exception, including one thrown after the view has saved, yields false.
                return false;
            }
            finally
            {
                // Runs on every path, including the early false, so the cursor is always reset.
                view.Cursor = Cursors.Default;
            }
        }
    }
}
