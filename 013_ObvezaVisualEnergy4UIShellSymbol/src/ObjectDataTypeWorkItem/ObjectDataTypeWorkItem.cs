/*
 * Runs one data-type editor as a CompositeUI work item. Show reads the DataType from
 * State["ObjectDataType"], creates or reuses its ObjectDataTypeView and places it as a tab in the
 * given workspace. The view reports edits through DirtyChanged and NameChanged, which drive the
 * Dirty flag; Dirty in turn updates the tab title and publishes NamedObjectBaseDirty. Closing the
 * tab, closing the shell or logging out goes through a save prompt, and SaveModel validates,
 * stores through SymbolLibService and announces the save via the parent MainWorkItem. Global event
 * topics keep the editor in step with renames, deletions and saves elsewhere, and most fields stay
 * null until Show has run.
 */
#region Using directives
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Utility;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;
#endregion

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem
{
    public class ObjectDataTypeWorkItem : WorkItem
    {
        #region Event declarations
        // EventPublication activated when workitem must close
        [EventPublication("topic://DeleteWorkItem", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<WorkItem>> DeleteWorkItemEvent;
        /// <summary>
        /// Each Fire method here raises its event only when a handler is attached. Global
        /// publication scope lets the event broker deliver it to subscribers anywhere in the
        /// application, not only inside this work item.
        /// </summary>
        internal void FireOnDeleteWorkItem()
        {
            if (DeleteWorkItemEvent != null)
                DeleteWorkItemEvent(this, new DataEventArgs<WorkItem>(this));
        }

        // publishes Saved DataType to listening clients
        [EventPublication("topic://ObjectDataTypeSaved", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<DataType>> ObjectDataTypeSavedEvent;
        internal virtual void FireOnObjectDataTypeSaved(DataType args)
        {
            if (ObjectDataTypeSavedEvent != null)
                ObjectDataTypeSavedEvent(this, new DataEventArgs<DataType>(args));
        }

        // EventPublication activated when workitem starts terminating
        [EventPublication("topic://WorkItemTerminating", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<WorkItem>> WorkItemTerminatingEvent;
        internal virtual void FireOnWorkItemTerminating()
        {
            if (WorkItemTerminatingEvent != null)
                WorkItemTerminatingEvent(this, new DataEventArgs<WorkItem>(this));
        }

        // EventPublication activated when NamedObjectBase is closing
        [EventPublication("topic://NamedObjectBaseClosed", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseClosedEvent;
        /// <summary>
        /// Carries the model, which is null until Show has found a DataType in State.
        /// </summary>
        internal virtual void FireOnNamedObjectBaseClosed()
        {
            if (NamedObjectBaseClosedEvent != null)
                NamedObjectBaseClosedEvent(this, new DataEventArgs<NamedObjectBase>(model));
        }

        // context aware ObjectDataProperty
        [EventPublication("topic://ObjectDataPropertiesChanged", PublicationScope.Global)]
        public event EventHandler<EventArgs> ObjectDataPropertiesChangedEvent;
        internal void FireOnObjectDataPropertiesChanged()
        {
            if (ObjectDataPropertiesChangedEvent != null)
                ObjectDataPropertiesChangedEvent(this, new EventArgs());
        }

        // edit defaults
        [EventPublication("topic://EditDataTypeDefaults", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<DataType>> EditDataTypeDefaultsEvent;
        internal void FireOnEditDataTypeDefaults()
        {
            if (EditDataTypeDefaultsEvent != null)
                EditDataTypeDefaultsEvent(this, new DataEventArgs<DataType>(model));
        }
        #endregion

        #region EventSubscriptions
        // Subscribed, to show querySave dialog
        [EventSubscription("topic://ShellClosing")]
        public void OnShellClosing(object sender, FormClosingEventArgs args)
        {
            // A work item that is already terminated still receives the broadcast, but it must not
            // touch its model or view. Once a subscriber has cancelled, the shell stays open, so
            // this editor neither asks nor closes.
            if (Status == WorkItemStatus.Terminated || args.Cancel)
                return;
            // querySaveModel returns true to mean that the close must be stopped, so its result
            // maps straight onto Cancel.
            args.Cancel = querySaveModel();
        }
        /// <summary>
        /// Returns true when the pending close must be cancelled. A clean editor terminates without
        /// asking. For a dirty one, Cancel keeps everything, No terminates and drops the changes,
        /// and Yes saves. The editor terminates only if SaveModel succeeds, so a failed validation
        /// or store returns true and blocks the close.
        /// </summary>
        bool querySaveModel()
        {
            if (!IsDirty())
            {
                Terminate();
                return false;
            }
            switch (MessageBox.Show(view, String.Format("Sollen Ihre Änderungen am Datentyp '{0}' gespeichert werden?", model.Name), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Cancel:
                    return true;

                case DialogResult.No:
                    Terminate();
                    return false;

                case DialogResult.Yes:
                    if (SaveModel())
                    {
                        Terminate();
                        return false;
                    }
                    return true;
            }
            // Any other dialog result is treated like Cancel.
            return true;
        }

        // Subscribed, to show querySave dialog
        [EventSubscription("topic://BeforeLogout")]
        public void OnLogout(object sender, CancelEventArgs args)
        {
            // Same guard as for shell closing, but the prompt's answer sets Cancel on the logout
            // request instead.
            if (Status == WorkItemStatus.Terminated || args.Cancel)
                return;
            args.Cancel = querySaveModel();
        }

        // Subscription for save event for anybase 
        [EventSubscription("topic://NamedObjectBaseSaved")]
        public void OnNamedObjectBaseSaved(object sender, DataEventArgs<NamedObjectBase> args)
        {
            try
            {
                // Reacts to a save of any object with the same Guid as this model, wherever it was
                // published, by reloading the DataType into State and clearing Dirty. Errors from
                // the reload are shown and written to the status bar instead of being thrown back
                // to the publisher.
                if (args.Data.Guid.Equals(model.Guid))
                {
                    State["ObjectDataType"] = symbolLibService.GetObjectDataType(model.Guid);
                    Dirty = false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                shellService.SetStatusText(String.Format("Fehler: {0}", e.Message));
            }
        }

        [EventSubscription("topic://LoginChanged")]
        public void LoginChanged(object sender, DataEventArgs<IAppContext> args)
        {
        }

        [EventSubscription("topic://ObjectBaseDeleted")]
        public void ObjectBaseDeleted(object sender, DataEventArgs<ObjectBase> args)
        {
            // Only a deleted DataType with the same Guid closes this editor. Objects of other
            // types are ignored even if their Guid matches.
            if (args.Data.ObjectType == ObjectType.DataType)
            {
                if (args.Data.Guid.Equals(model.Guid))
                {
                    Terminate();
                }
            }
        }

        /// <summary>
        /// Subscribes a event when object has been renamed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("topic://NamedObjectBaseRenamed")]
        public void ObjectRenamed(object sender, DataEventArgs<NamedObjectBase> args)
        {
            if (args.Data.Guid.Equals(model.Guid))
            {
                // Only the view's displayed name changes here; Dirty is left as it is.
                view.SetNewName(args.Data.Name);
            }
        }

        /// <summary>
        /// ObjectEvents
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        [EventSubscription("topic://ObjectDataPropertiesChanged")]
        public void OnObjectDataPropertiesChanged(object sender, EventArgs args)
        {
            view.UpdateObjectDataProperties();
        }
        #endregion

        #region private and internal members
        bool dirty = false;
        // mainWorkItem
        MainWorkItem.MainWorkItem mainWorkItem;
        // the model
        DataType model;
        // our view;
        private ObjectDataTypeView view;
        // our workspace
        IWorkspace workspace;
        TabSmartPartInfo tspi;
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

        [State]
        public DataPropertyCollection ObjectDataProperties
        {
            set { objectDataProperties = value; }
        }
        DataPropertyCollection objectDataProperties;

        public void Show(IWorkspace workspace)
        {
            try
            {
                this.workspace = workspace;
                this.workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);

                mainWorkItem = Parent as MainWorkItem.MainWorkItem;

                model = State["ObjectDataType"] as DataType;
                if (model != null)
                {
                    // The view is registered in Items under the model's Guid string and reused if
                    // it already exists, so a repeated Show does not create a second view object.
                    view = view ?? Items.AddNew<ObjectDataTypeView>(model.Guid.ToString());
                    view.Dock = DockStyle.Fill;
                    view.Disposed += new EventHandler(objectDataTypeView_Disposed);
                    view.NameChanged += new ObjectDataTypeView.NameChangedHandler(objectDataTypeView_NameChanged);
                    view.DirtyChanged += new ObjectDataTypeView.DirtyChangedHandler(objectDataTypeView_DirtyChanged);

                    // tspi is kept in a field so SetTabTitle can later rewrite the tab title with
                    // or without the dirty marker.
                    tspi = new TabSmartPartInfo();
                    tspi.Title = model.Name;
                    tspi.Description = model.Name;
                    tspi.Position = TabPosition.End;


                    // Please note: We have to enlist the smart part to the workspace BEFORE we call the service to arrange the icon,
                    // otherwise we'll be getting the infamous "Specified tab index is invalid" exception
                    // 1. add smart part to workspace (Show)                  

                    workspace.Show(view, tspi);

                    // 2. arrange icon
                    shellService.SetTabIcon(view, "Note", Resources.Note16);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Log.LogEntry(99, e.ToString(), LogCategories.Error, TraceEventType.Error);
            }
        }

        /// <summary>
        /// The view is dropped from SmartParts when disposed. Once none remain and the work item is
        /// not yet terminated, the work item terminates itself, so disposing the view is enough to
        /// end the editor.
        /// </summary>
        private void objectDataTypeView_Disposed(object sender, EventArgs e)
        {
            // in case that sender is still in SmartParts list...
            if (SmartParts.ContainsObject(sender))
                SmartParts.Remove(sender);

            // no smart parts remain -> we should fire the terminate process of this work item
            if (SmartParts.Count == 0 && Status != WorkItemStatus.Terminated)
                Terminate();
        }

        /// <summary>
        /// Receives closing of any smart part in the workspace but acts only on this editor's view.
        /// A clean view just publishes NamedObjectBaseClosed. For a dirty view, Cancel vetoes the
        /// close, and No clears Dirty and publishes the close. Yes saves: a failed save vetoes the
        /// close, while a successful one publishes ObjectDataTypeSaved, clears Dirty and falls
        /// through to the shared close notification.
        /// </summary>
        private void workspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            if (e.SmartPart.Equals(view))
            {
                if (Dirty)
                {
                    switch (MessageBox.Show(view, String.Format("Möchten Sie die Änderungen an '{0}' speichern?", model.Name), "Datentypeditor schliessen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            return;

                        case DialogResult.No:
                            Dirty = false;
                            FireOnNamedObjectBaseClosed();
                            return;

                        case DialogResult.Yes:
                            break;
                    }
                    if (!SaveModel())
                    {
                        e.Cancel = true;
                        return;
                    }
                    FireOnObjectDataTypeSaved(model);
                    Dirty = false;
                }
                FireOnNamedObjectBaseClosed();
            }
        }

        /// <summary>
        /// Each activation refreshes the shell title, the status text and the view's menu states.
        /// Any exception here, such as from a model or view that is still null, is swallowed so
        /// activation itself does not fail.
        /// </summary>
        protected override void OnActivated()
        {
            try
            {
                base.OnActivated();
                shellService.SetApplicationText("Objektdateneditor");

                shellService.SetStatusText(String.Format("Bearbeiten von '{0}'", model.Name));
                view.SetMenuStates();
            }
            catch { }
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();
        }

        protected override void OnTerminated()
        {
            base.OnTerminated();

        }

        /// <summary>
        /// NamedObjectBaseClosed and WorkItemTerminating are published before base.OnTerminating
        /// runs. Any exception, including one thrown by a subscriber, is swallowed.
        /// </summary>
        protected override void OnTerminating()
        {
            try
            {
                FireOnNamedObjectBaseClosed();
                FireOnWorkItemTerminating();
                base.OnTerminating();
            }
            catch
            { }
        }

        private void objectDataTypeView_DirtyChanged(object sender, bool dirty)
        {
            Dirty = dirty;
        }

        /// <summary>
        /// A rename in the view always marks the editor dirty, while DirtyChanged can set the flag
        /// either way.
        /// </summary>
        private void objectDataTypeView_NameChanged(object sender)
        {
            Dirty = true;
        }

        /// <summary>
        /// Every assignment refreshes the tab title. Only an assignment of true publishes
        /// NamedObjectBaseDirty, and it does so again each time, even when the editor was already
        /// dirty.
        /// </summary>
        public bool Dirty
        {
            get { return dirty; }
            internal set
            {
                dirty = value;
                if (dirty) FireOnNamedObjectBaseDirty();
                SetTabTitle();
            }
        }

        [EventPublication("topic://NamedObjectBaseDirty", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseDirtyEvent;
        internal void FireOnNamedObjectBaseDirty()
        {
            if (NamedObjectBaseDirtyEvent != null)
                NamedObjectBaseDirtyEvent(this, new DataEventArgs<NamedObjectBase>(model));
        }

        public bool IsDirty()
        {
            return Dirty;
        }

        /// <summary>
        /// Does nothing before Show has created tspi. With a model named "Pump", a dirty editor
        /// gets the tab title "Pump*" and a clean one "Pump". The changed info is then reapplied to
        /// the view's tab through the shell service.
        /// </summary>
        private void SetTabTitle()
        {
            if (tspi == null )
                return;

            if (IsDirty())
                tspi.Title = ((NamedObjectBase)model).Name + "*";
            else
                tspi.Title = ((NamedObjectBase)model).Name;

            shellService.ApplyTabSmartPartInfo(view, tspi);
        }

        /// <summary>
        /// Returns null when the service call fails, after showing and logging the error, so
        /// callers must handle a null collection.
        /// </summary>
        internal DataPropertyCollection GetObjectDataProperties()
        {
            try
            {
                return symbolLibService.GetObjectDataProperties();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Log.LogEntry(99, e.ToString(), LogCategories.Error, TraceEventType.Error);
            }
            return null;
        }

        /// <summary>
        /// A failing service check answers false, so an error never permits deleting a default.
        /// </summary>
        internal bool canDeleteObjectDataDefault(Guid guid)
        {
            try
            {
                return symbolLibService.CanDeleteObjectDataDefault(guid);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                shellService.SetStatusText(String.Format("Fehler: {0}", e.Message));
                return false;
            }
        }

        [CommandHandler("Save")]
        public void Save(object sender, EventArgs e)
        {
            // Save, Print and the other single-view commands are broadcast to every editor. Only
            // the active one acts on them. SaveAll, in contrast, acts in every editor that is not
            // terminated.
            if (Status != WorkItemStatus.Active)
                return;
            if (!IsDirty())
                return;

            SaveModel();
        }

        [CommandHandler("SaveAll")]
        public void SaveAll(object sender, EventArgs e)
        {
            if (Status == WorkItemStatus.Terminated)
                return;
            if (!IsDirty())
                return;
            SaveModel();
        }

        [CommandHandler("Print")]
        public void Print(object sender, EventArgs e)
        {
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

            // A new help control is built for each request and disposed as soon as ShowInWorkspace
            // returns.
            ContextHelp c = new ContextHelp();
            c.Dock = DockStyle.Fill;
            c.SetHtmlHelpText(Resources.DataTypeEditorHelp);
            WindowSmartPartInfo wspi = new WindowSmartPartInfo();
            wspi.ControlBox = true;
            wspi.Height = 400;
            wspi.MaximizeBox = true;
            wspi.MinimizeBox = true;
            wspi.Modal = true;
            wspi.StartPosition = FormStartPosition.CenterParent;
            wspi.Title = "Hilfe - Eigenschaften von Datentyp bearbeiten";
            wspi.Width = 600;

            shellService.ShowInWorkspace(c, wspi, ShellWorkspaceType.Modal);
            c.Dispose();
        }

        internal void SetShellMenuState()
        {
            // Both mainWorkItem and view are set in Show, so this needs Show to have run. Each
            // shared command is enabled exactly when the matching Can method of this view answers
            // true.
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

            // The New commands for specific object kinds are always disabled while this editor
            // sets the menu state, whatever the view reports.
            mainWorkItem.Commands["NewCountry"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewDataType"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewEnergySupplier"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewFolder"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewNetworkOperator"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewPaintObject"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewRegion"].Status = CommandStatus.Disabled;
            mainWorkItem.Commands["NewSymbol"].Status = CommandStatus.Disabled;
        }

        /// <summary>
        /// Saves the current model and all assocciated control parameters
        /// </summary>
        /// <returns></returns>
        private bool SaveModel()
        {
            try
            {
                // The finally block resets the cursor, so it is restored on success, on an early
                // false return and on an exception alike.
                view.Cursor = Cursors.WaitCursor;

                // A validation failure returns false before anything is stored, leaving Dirty set.
                if (!view.ValidateObjects(false))
                    return false;

                // store object data type and defaults; a store that fails keeps Dirty and is not
                // published
                if (!symbolLibService.StoreDataType(model, false))
                    return false;
                Dirty = false;

                SetShellMenuState();

                // The save is announced through the parent MainWorkItem rather than by an event of
                // this work item.
                mainWorkItem.FireOnNamedObjectBaseSaved(model);

                return true;
            }
            catch
            {
                // Any exception becomes false. The closing paths treat that like a failed save and
                // cancel the pending close.
                return false;
            }
            finally
            {
                view.Cursor = Cursors.Default;
            }
        }
        #endregion
    }
}
