/*
 * Runs one editor tab for a single paint object in a Composite UI shell. Show takes the
 * PaintObject from State, creates a PaintObjectView in the given workspace and hooks the view's
 * dirty, rename and dispose events. The dirty flag flows from the view into Dirty, which marks the
 * tab title with an asterisk and publishes a dirty topic. SaveModel and SaveModelAs write through
 * SymbolLibService and then publish saved or added topics. Global topics about saves, additions,
 * deletions and renames are passed to the view or close the editor, and shell closing or logout
 * first asks whether to save.
 */
namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.PaintObjectWorkItem
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.Collections;
    using Microsoft.Practices.CompositeUI.Commands;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.Utility;
    using Microsoft.Practices.CompositeUI.WinForms;

    using Obveza.VisualEnergy4.Definitions;
    using Obveza.VisualEnergy4.Definitions.Base;
    using Obveza.VisualEnergy4.Definitions.Common;
    using Obveza.VisualEnergy4.Definitions.Logging;
    using Obveza.VisualEnergy4.Definitions.Security;
    using Obveza.VisualEnergy4.UI.Library.Interfaces;
    using Obveza.VisualEnergy4.UI.Shell.Common;
    using Obveza.VisualEnergy4.UI.Shell.Services;
    using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;

    /// <summary>
    /// Each instance edits one paint object and must go through Show before activation, commands or
    /// menu updates are used, since those read the view, model and mainWorkItem fields that Show
    /// sets.
    /// </summary>
    public class PaintObjectWorkItem: WorkItem
    {

        /// <summary>
        /// Backing field for Dirty; only the Dirty setter writes it, so every change also refreshes
        /// the tab title.
        /// </summary>
        bool dirty = false;

        /// <summary>
        /// Parent work item cast in Show; it is null when the parent is another type, and it is
        /// used for the shared command table and for opening saved copies.
        /// </summary>
        MainWorkItem mainWorkItem;

        /// <summary>
        /// Object taken from State on the first Show; incoming events are matched against its Guid.
        /// </summary>
        PaintObject model = null;

        /// <summary>
        /// Null until a Show finds a model; once it is set, later Show calls only bring the tab
        /// forward.
        /// </summary>
        PaintObjectView view;

        IWorkspace workspace;

        /// <summary>
        /// Tab settings built in Show; SetTabTitle does nothing while this is null.
        /// </summary>
        TabSmartPartInfo tspi;

        [EventPublication("topic://DeleteWorkItem", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<WorkItem>> DeleteWorkItemEvent;
        internal void FireOnDeleteWorkItem()
        {

            if (DeleteWorkItemEvent != null)
            {

                DeleteWorkItemEvent(this, new DataEventArgs<WorkItem>(this));
            }
        }

        [EventPublication("topic://NamedObjectBaseSaved", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseSavedEvent;
        /// <summary>
        /// Publishes model itself as the saved object, and this item's own subscription to the same
        /// topic receives it too.
        /// </summary>
        internal void FireOnNamedObjectBaseSaved()
        {

            if (NamedObjectBaseSavedEvent != null)
            {

                NamedObjectBaseSavedEvent(this, new DataEventArgs<NamedObjectBase>(model));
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

        [EventPublication("topic://NamedObjectBaseClosed", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseClosedEvent;
        /// <summary>
        /// Called from the tab closing handler and again from OnTerminating, so one editor can
        /// publish this topic more than once.
        /// </summary>
        internal virtual void FireOnNamedObjectBaseClosed()
        {

            if (NamedObjectBaseClosedEvent != null)
            {

                NamedObjectBaseClosedEvent(this, new DataEventArgs<NamedObjectBase>(model));
            }
        }

        [EventPublication("topic://NamedObjectBaseDirty", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseDirtyEvent;
        /// <summary>
        /// Called by the Dirty setter on every assignment of true, even when the flag is already
        /// true, so subscribers may see repeats.
        /// </summary>
        internal void FireOnNamedObjectBaseDirty()
        {

            if (NamedObjectBaseDirtyEvent != null)
            {

                NamedObjectBaseDirtyEvent(this, new DataEventArgs<NamedObjectBase>(model));
            }
        }

        [EventSubscription("topic://ShellClosing")]
        public void OnShellClosing(Object sender, FormClosingEventArgs args)
        {

            // An editor before this one may have cancelled already: then this one neither asks
            // nor closes.
            if (Status == WorkItemStatus.Terminated || args.Cancel)
                return;

            // querySaveModel returns true to stop the shutdown; a false result means this editor
            // has already terminated.
            args.Cancel = querySaveModel();
        }
        /// <summary>
        /// Returns whether shutdown must be stopped. A clean editor terminates at once. For a dirty
        /// one, Cancel returns true, No terminates without saving, and Yes saves: a successful save
        /// terminates and returns false, while a failed one keeps the editor open and returns true.
        /// </summary>
        private bool querySaveModel()
        {

            if (!IsDirty())
            {

                Terminate();

                return false;
            }

            switch (MessageBox.Show(view, String.Format("Sollen Ihre Änderungen am Zeichenobjekt '{0}' gespeichert werden?", model.Name), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    Terminate();
                    return false;
            }

            // Only Yes reaches here, because Cancel and No have already returned.
            if (SaveModel())
            {

                Terminate();

                return false;
            }

            return true;
        }

        [EventSubscription("topic://BeforeLogout")]
        public void OnLogout(Object sender, System.ComponentModel.CancelEventArgs args)
        {

            // Uses the same guard as shell closing; a true result from querySaveModel stops the
            // logout.
            if (Status == WorkItemStatus.Terminated || args.Cancel)
                return;

            args.Cancel = querySaveModel();
        }

        [EventSubscription("topic://NamedObjectBaseSaved")]
        public void OnNamedObjectBaseSaved(Object sender, DataEventArgs<NamedObjectBase> args)
        {

            try
            {

                // A save of this editor's own object, including one that SaveModel publishes, puts
                // a freshly loaded copy into State and clears the flag; the model field is not
                // reassigned.
                if (args.Data.Guid.Equals(model.Guid))
                {

                    State["PaintObject"] = symbolLibService.GetPaintObject(model.Guid);

                    Dirty = false;
                }

                // Every saved symbol is passed to the view, whichever editor saved it.
                if (args.Data.ObjectType == ObjectType.Symbol)
                {

                    view.SymbolChanged(args.Data as Symbol);
                }

            }
            catch (Exception ex)
            {

                // Failures here are shown to the user and written to the status bar, but not
                // logged.
                MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);

                shellService.SetStatusText(String.Format("Fehler: {0}", ex.Message));
            }
        }

        [EventSubscription("topic://LoginChanged")]
        public void LoginChanged(Object sender, DataEventArgs<IAppContext> args)
        {
        }

        [EventSubscription("topic://ObjectBaseAdded")]
        public void ObjectBaseAdded(Object sender, DataEventArgs<ObjectBase> args)
        {

            // Only symbols concern this editor; added objects of other types are ignored.
            if (args.Data.ObjectType == ObjectType.Symbol)
            {

                view.SymbolAdded(args.Data as Symbol);
            }
        }

        [EventSubscription("topic://ObjectBaseDeleted")]
        public void ObjectBaseDeleted(Object sender, DataEventArgs<ObjectBase> args)
        {

            switch (args.Data.ObjectType)
            {
                // The deletion of this editor's paint object closes it.
                case ObjectType.PaintObject:
                {
                    if (args.Data.Guid.Equals(model.Guid))
                    {

                        Terminate();
                    }
                }
                break;
                case ObjectType.Symbol:
                {

                    // Every deleted symbol goes to the view; deletions of other paint objects or
                    // other types do nothing here.
                    view.SymbolDeleted(args.Data as Symbol);
                }
                break;
            }
        }

        [EventSubscription("topic://NamedObjectBaseRenamed")]
        public void ObjectRenamed(Object sender, DataEventArgs<NamedObjectBase> args)
        {

            // The renaming of this editor's paint object shows the new name, in the tab too.
            if (args.Data.ObjectType == ObjectType.PaintObject)
            {

                if (args.Data.Guid.Equals(model.Guid))
                {

                    view.SetNewName(args.Data.Name);

                    SetTabTitle();
                }
            }
        }

        /// <summary>
        /// Injected by the container; the getter is internal.
        /// </summary>
        [ServiceDependency]
        public SymbolLibService SymbolLibService
        {
            internal get { return this.symbolLibService; }
            set { this.symbolLibService = value; }
        }
        SymbolLibService symbolLibService;

        [ServiceDependency]
        public IShellExtensionService IShellExtensionService
        {
            internal get { return this.shellService; }
            set { this.shellService = value; }
        }
        IShellExtensionService shellService = null;

        /// <summary>
        /// Injected from the work item's State; it has a setter and no getter.
        /// </summary>
        [State]
        public Dictionary<String, Potential> Potentiale
        {
            set { this.potentiale = value; }
        }
        Dictionary<String, Potential> potentiale = null;

        /// <summary>
        /// Shows the editor as a tab in the given workspace. When State holds no PaintObject it
        /// returns after hooking the workspace closing event, without creating a view. An editor
        /// that is open already is only brought to the front: it keeps its object with its changes
        /// (the fresh copy the main work item put into State is not taken) and its handlers.
        /// </summary>
        public void Show(IWorkspace workspace)
        {

            try
            {
                // A repeated Show reuses the workspace and tab info from the first call and
                // ignores the workspace argument.
                if (view != null)
                {
                    this.workspace.Show(view, tspi);
                    return;
                }

                // Steuerelement anzeigen
                this.workspace = workspace;
                this.workspace.SmartPartClosing += new System.EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);

                // Expected to be the MainWorkItem, because SetShellMenuState and SaveModelAs
                // dereference this field.
                mainWorkItem = Parent as MainWorkItem;

                model = State["PaintObject"] as PaintObject;

                if (model == null)
                    return;

                // Create a PaintObjectView.
                if (view == null)
                    view = Items.AddNew<PaintObjectView>(model.Guid.ToString());
                view.Dock = DockStyle.Fill;
                // When the view is disposed, the item removes it from SmartParts and may terminate
                // (see objectDataTypeView_Disposed).
                view.Disposed += new EventHandler(objectDataTypeView_Disposed);
                view.NameChanged += new PaintObjectView.NameChangedHandler(paintObjectView_NameChanged);
                // The view reports its own dirty state, which is copied into Dirty and from there
                // into the tab title.
                view.DirtyChanged += new PaintObjectView.DirtyChangedHandler(paintObjectView_DirtyChanged);

                // create tabbed mdi smart part info and set its properties
                tspi = new TabSmartPartInfo();
                // The title starts without an asterisk; SetTabTitle rewrites it whenever Dirty is
                // set.
                tspi.Title = model.Name;
                tspi.Description = model.Name;
                tspi.Position = TabPosition.End;

                workspace.Show(view, tspi);

                // The icon is set after the view has been shown in the workspace.
                shellService.SetTabIcon(view, @"PaintObject", Properties.Resources.PaintObject16x14);
            }
            catch (Exception ex)
            {

                // Errors in Show are both shown and logged, and fields assigned before the error
                // keep their values.
                MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);

                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);
            }
        }
        void objectDataTypeView_Disposed(object sender, EventArgs e)
        {

            // Terminates once the item has no smart parts left; the status check skips Terminate
            // when the item has already terminated.
            if (SmartParts.ContainsObject(sender))
            {

                SmartParts.Remove(sender);
            }

            if (SmartParts.Count == 0 && Status != WorkItemStatus.Terminated)
            {

                Terminate();
            }
        }
        void workspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {

            // The handler is attached to the whole workspace, so closings of other tabs pass
            // through here and are ignored.
            if (e.SmartPart.Equals(view))
            {

                if (Dirty)
                {

                    // Cancel keeps the tab open, No clears the flag and publishes closed without
                    // saving, and Yes falls through to SaveModel, where a failed save also keeps
                    // the tab open.
                    switch (MessageBox.Show(view, String.Format("Möchten Sie die Änderungen an '{0}' speichern?", model.Name), "Zeichenobjekteditor schliessen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            return;
                        case DialogResult.No:
                            {
                                // Setting false publishes no dirty event; it only removes the
                                // asterisk from the tab title.
                                Dirty = false;

                                FireOnNamedObjectBaseClosed();
                            }
                            return;
                        case DialogResult.Yes:
                            break;
                    }


                    if (!SaveModel())
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Reached for a clean editor or after a successful save.
                FireOnNamedObjectBaseClosed();
            }
        }
        /// <summary>
        /// Relies on Show having set model and view; each activation puts this object's name back
        /// into the shell status text.
        /// </summary>
        protected override void OnActivated()
        {

            base.OnActivated();

            shellService.SetApplicationText("Zeichenobjekteditor");

            shellService.SetStatusText(String.Format("Bearbeiten von '{0}'", model.Name));

            view.SetShellMenuState();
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

            // Closed is published first, then terminating, and both before the base handler runs.
            FireOnNamedObjectBaseClosed();

            FireOnWorkItemTerminating();

            base.OnTerminating();
        }

        void paintObjectView_DirtyChanged(object sender, bool dirty)
        {
            // Mirrors the view's flag; each change to true publishes the dirty topic again.
            Dirty = dirty;
        }
        void paintObjectView_NameChanged(object sender)
        {
            // A name edit in the view marks the object dirty, whatever the view's own flag says.
            Dirty = true;
        }

        /// <summary>
        /// Setting true publishes the dirty topic, and every set, true or false, refreshes the tab
        /// title.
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
        /// <summary>
        /// Returns the same value as the Dirty getter; querySaveModel, the save commands and
        /// SetTabTitle read it through this method.
        /// </summary>
        public bool IsDirty()
        {
            return dirty;
        }

        void SetTabTitle()
        {

            if (tspi == null)
                return;

            if (IsDirty())
            {
                // A dirty object gets an asterisk: for example, the name Pump becomes the tab
                // title Pump*.
                tspi.Title = String.Format("{0}*", model.Name);
            }
            else
            {
                tspi.Title = model.Name;
            }

            shellService.ApplyTabSmartPartInfo(view, tspi);
        }

        /// <summary>
        /// When the service throws, this shows and logs the error and returns null, so callers must
        /// handle null.
        /// </summary>
        internal Symbol getSymbol(Guid guid)
        {

            try
            {

                return symbolLibService.GetSymbol(guid);

            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);

                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);

                return null;
            }
        }

        /// <summary>
        /// Save, SaveAs, the print commands and Help act only on the active editor, while SaveAll
        /// accepts any status except Terminated.
        /// </summary>
        [CommandHandler("Save")]
        public void Save(Object sender, EventArgs e)
        {

            // Save needs an active editor with unsaved changes; a clean editor is skipped
            // silently.
            if (Status != WorkItemStatus.Active)
                return;

            if (!IsDirty())
                return;

            SaveModel();
        }

        [CommandHandler("SaveAs")]
        public void SaveAs(Object sender, EventArgs e)
        {

            // There is no dirty check, so an unchanged object can still be saved under a new name.
            if (Status != WorkItemStatus.Active)
                return;

            SaveModelAs();
        }

        [CommandHandler("SaveAll")]
        public void SaveAll(Object sender, EventArgs e)
        {

            // Any status other than Terminated passes, so an inactive editor with changes saves
            // too.
            if (Status == WorkItemStatus.Terminated)
                return;

            if (!IsDirty())
                return;

            SaveModel();
        }

        [CommandHandler("Print")]
        public void Print(Object sender, EventArgs e)
        {

            if (Status != WorkItemStatus.Active)
                return;

            view.Print();

        }

        [CommandHandler("PrintPreview")]
        public void PrintPreview(Object sender, EventArgs e)
        {

            if (Status != WorkItemStatus.Active)
                return;

            view.PrintPreview();
        }

        [CommandHandler("PageSetup")]
        public void PageSetup(Object sender, EventArgs e)
        {

            if (Status != WorkItemStatus.Active)
                return;

            view.PageSetup();
        }


        [CommandHandler("Help")]
        public void Help(Object sender, EventArgs e)
        {

            if (Status != WorkItemStatus.Active)
                return;

            // The help control is shown in a modal 600 by 400 window centred on its parent and is
            // disposed once ShowInWorkspace returns.
            ContextHelp hlp = new ContextHelp();
            hlp.Dock = DockStyle.Fill;
            hlp.SetHtmlHelpText(Properties.Resources.PaintObjectEditorHelp);

            // Create a Dialog smart part info.
            WindowSmartPartInfo spInfo = new WindowSmartPartInfo();
            spInfo.ControlBox = true;
            spInfo.Height = 400;
            spInfo.MaximizeBox = true;
            spInfo.MinimizeBox = true;
            spInfo.Modal = true;
            spInfo.StartPosition = FormStartPosition.CenterParent;
            spInfo.Title = "Hilfe - Eigenschaften von Zeichenobjekt bearbeiten";
            spInfo.Width = 600;

            shellService.ShowInWorkspace(hlp, spInfo, ShellWorkspaceType.Window);

            hlp.Dispose();

        }

        internal void SetShellMenuState()
        {

            // Shared command states follow what the view allows at this moment; this reads both
            // view and mainWorkItem, so Show must have run first.
            mainWorkItem.Commands[@"New"].Status = view.CanAdd() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Open"].Status = view.CanOpen() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Save"].Status = view.CanSave() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"SaveAs"].Status = view.CanSaveAs() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"SaveAll"].Status = view.CanSaveAll() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Print"].Status = view.CanPrint() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"PageSetup"].Status = view.CanPageSetup() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"PrintPreview"].Status = view.CanPrintPreview() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Undo"].Status = view.CanUndo() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Redo"].Status = view.CanRedo() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Cut"].Status = view.CanCut() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Copy"].Status = view.CanCopy() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Paste"].Status = view.CanPaste() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Delete"].Status = view.CanDelete() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"SelectAll"].Status = view.CanSelectAll() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"ContextHelp"].Status = view.CanContextHelp() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Edit"].Status = view.CanEdit() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands[@"Rename"].Status = view.CanRename() ? CommandStatus.Enabled : CommandStatus.Disabled;

            // disable new entries
            mainWorkItem.Commands[@"NewCountry"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands[@"NewDataType"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands[@"NewEnergySupplier"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands[@"NewFolder"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands[@"NewNetworkOperator"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands[@"NewPaintObject"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands[@"NewRegion"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands[@"NewSymbol"].Status = CommandStatus.Disabled;
        }

        /// <summary>
        /// Returns false when validation fails, SavePaintObject returns false or an exception is
        /// thrown, which is logged but not shown to the user; the object then stays dirty and
        /// nothing is published.
        /// </summary>
        bool SaveModel()
        {

            try
            {

                view.Cursor = Cursors.WaitCursor;

                // On a validation failure the method returns early, and the finally block still
                // restores the cursor.
                if (!view.ValidateItem(false))
                    return false;

                view.CreateImage();

                if (!symbolLibService.SavePaintObject(model))
                    return false;

                // The flag is cleared only after the service has stored the object, and clearing
                // it also resets the tab title.
                Dirty = false;

                SetShellMenuState();

                // Published last; this item's own subscriber then reloads State from the service
                // and clears Dirty again.
                FireOnNamedObjectBaseSaved();

                return true;
            }
            catch (Exception ex)
            {

                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);

                return false;
            }
            finally
            {
                view.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Saves a copy under a new name and a new guid and opens it in its own editor. The current
        /// model keeps its dirty state. A copy that SavePaintObject did not store is not opened.
        /// </summary>
        bool SaveModelAs()
        {

            RenameForm frm = null;

            try
            {

                view.Cursor = Cursors.WaitCursor;

                // Validation and image creation act on the current object before it is cloned.
                if (!view.ValidateItem(false))
                    return false;

                view.CreateImage();

                String name = "";
                frm = new RenameForm();
                frm.Text = "Zeichenobjekt speichern als...";
                frm.ObjectName = model.Name;

                // Any result other than OK, such as closing the dialog, cancels without saving.
                if (frm.ShowDialog(view) != DialogResult.OK)
                    return false;

                name = frm.ObjectName;

                PaintObject po = model.Clone();
                po.Name = name;
                // The new Guid makes the copy a separate object, so events about it do not match
                // this editor's model.
                po.Guid = Guid.NewGuid();

                if (!symbolLibService.SavePaintObject(po))
                    return false;

                // The copy is announced as added before the main work item opens an editor for it.
                mainWorkItem.FireOnObjectBaseAdded(po);

                mainWorkItem.WorkWithPaintObject(po);

                shellService.SetStatusText(String.Format("Das Objekt '{0}' wurde gespeichert", po.Name));
                return true;

            }
            catch (Exception ex)
            {

                Log.LogEntry(99, ex.ToString(), LogCategories.Error, System.Diagnostics.TraceEventType.Error);

                return false;
            }
            finally
            {

                // The cursor is reset and the form disposed on every path, including early returns
                // and exceptions.
                view.Cursor = Cursors.Default;

                if (frm != null)
                    frm.Dispose();
            }
        }
    }
}
