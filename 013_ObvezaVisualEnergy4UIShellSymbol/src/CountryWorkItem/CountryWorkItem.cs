/*
 * Runs one country editor as a composite UI work item. Show reads the Country from
 * State["Country"], creates or reuses a CountryView keyed by the country's Guid, and opens it as a
 * tab. The view's change notifications feed the Dirty property, which publishes a global dirty
 * event and adds or removes the asterisk in the tab title. Saves go through the view's SaveItem,
 * and closing the tab, closing the shell or logging out ask about unsaved changes and can cancel.
 * Show has to run before activation, saving or closing, since those paths use the model, view and
 * tab info it sets.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.Definitions.Logging;


namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.CountryWorkItem
{
    public class CountryWorkItem : WorkItem
    {
        #region Events

        /// <summary>
        /// Published with global scope, so subscribers in any work item receive it, with this work
        /// item as the event data.
        /// </summary>
        [EventPublication("topic://DeleteWorkItem", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<WorkItem>> DeleteWorkItemEvent;
        internal void FireOnDeleteWorkItem()
        {
            // With no subscriber the delegate is null, so nothing is raised.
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
        /// Carries the edited Country as data, so listeners can match it by Guid. Called both from
        /// the tab-closing handler and from OnTerminating.
        /// </summary>
        internal virtual void FireOnNamedObjectBaseClosed()
        {
            if (NamedObjectBaseClosedEvent != null)
                NamedObjectBaseClosedEvent(this, new DataEventArgs<NamedObjectBase>(model));
        }

        [EventPublication("topic://NamedObjectBaseDirty", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseDirtyEvent;
        /// <summary>
        /// Raised by the Dirty setter each time it is set to true, even if the item was already
        /// dirty.
        /// </summary>
        internal void FireOnNamedObjectBaseDirty()
        {
            if (NamedObjectBaseDirtyEvent != null)
                NamedObjectBaseDirtyEvent(this, new DataEventArgs<NamedObjectBase>(model));
        }

        [EventPublication("topic://NamedObjectBaseSaved", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseSavedEvent;
        internal void FireOnNamedObjectBaseSaved()
        {
            if (NamedObjectBaseSavedEvent != null)
                NamedObjectBaseSavedEvent(this, new DataEventArgs<NamedObjectBase>(model));
        }
        #endregion

        #region EventSubscriptions

        [EventSubscription("topic://ShellClosing")]
        public void OnShellClosing(object sender, System.Windows.Forms.FormClosingEventArgs args)
        {
            // A terminated editor has already answered its save question and must not block
            // shutdown; once an earlier editor cancelled, this one is kept and not asked.
            if (Status == WorkItemStatus.Terminated || args.Cancel)
                return;

            // True means the user cancelled or the save failed. Because every subscriber checks
            // args.Cancel first, one cancelling editor stops the remaining editors from asking.
            args.Cancel = this.querySaveModel();
        }

        /// <summary>
        /// Returns true to keep the editor open and false once it has been terminated. A clean
        /// editor is terminated without a prompt. Answering Yes calls view.SaveItem directly rather
        /// than SaveModel, so an exception from the save is not caught here and the flag is not
        /// cleared before Terminate.
        /// </summary>
        private bool querySaveModel()
        {
            if (!this.IsDirty())
            {
                Terminate();
                return false;
            }

            switch (MessageBox.Show(view, string.Format("Sollen Ihre Änderungen am Land '{0}' gespeichert werden?",
                model.Name), System.Windows.Forms.Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    Terminate();
                    return false;
                case DialogResult.Yes:
                    if (view.SaveItem())
                    {
                        Terminate();
                        return false;
                    }
                    return true;
            }
            // Any other dialog result is treated like Cancel and keeps the editor open.
            return true;
        }

        [EventSubscription("topic://BeforeLogout")]
        public void OnLogout(object sender, System.ComponentModel.CancelEventArgs args)
        {

            // Same rule as shell closing: a terminated editor or an earlier cancel skips the save
            // question for this logout.
            if (Status == WorkItemStatus.Terminated || args.Cancel)
                return;

            args.Cancel = this.querySaveModel();
        }

        [EventSubscription("topic://NamedObjectBaseSaved")]
        public void OnNamedObjectBaseSaved(object sender, DataEventArgs<NamedObjectBase> args)
        {
            try
            {
                // Matching is by Guid, so a save of the same country from anywhere clears this
                // editor's flag and removes the asterisk through the Dirty setter.
                if (args.Data.Guid.Equals(model.Guid))
                {
                    Dirty = false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Fehler", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // A failure is shown in a message box and also written to the shell's status bar.
                shellService.SetStatusText(string.Format("Fehler: {0}", e.Message));
            }
        }

        [EventSubscription("topic://LoginChanged")]
        public void LoginChanged(object sender, DataEventArgs<IAppContext> args)
        {

        }

        [EventSubscription("topic://ObjectBaseDeleted")]
        public void ObjectBaseDeleted(object sender, DataEventArgs<ObjectBase> args)
        {
            // Only Country deletions are considered. A matching Guid terminates this editor
            // without asking to save, and OnTerminating then publishes the Closed event.
            if (args.Data.ObjectType == ObjectType.Country)
            {
                if (args.Data.Guid.Equals(model.Guid))
                    Terminate();
            }
        }

        [EventSubscription("topic://NamedObjectBaseRenamed")]
        public void ObjectRenamed(object sender, DataEventArgs<NamedObjectBase> args)
        {
            if (args.Data.ObjectType == Obveza.VisualEnergy4.Definitions.Base.ObjectType.Country)
            {
                // Only the view's name is updated here. The dirty flag is not touched by this
                // handler.
                if (args.Data.Guid.Equals(model.Guid))
                    view.SetNewName(args.Data.Name);
            }
        }
        #endregion

        #region Service Dependencies
        private SymbolLibService symbolLibService;
        /// <summary>
        /// Injected by the composite UI container through the setter. The getter is internal, so
        /// only this assembly reads it.
        /// </summary>
        [ServiceDependency]
        public SymbolLibService SymbolLibService
        {
            internal get { return symbolLibService; }
            set { symbolLibService = value; }
        }

        private IShellExtensionService shellService;
        /// <summary>
        /// Used for the tab title and icon, application and status text, and the modal help window.
        /// </summary>
        [ServiceDependency]
        public IShellExtensionService IShellExtensionService
        {
            set { shellService = value; }
            internal get { return shellService; }
        }

        #endregion

        #region WorkItemOverride

        /// <summary>
        /// Expects State["Country"] to be set before the call. Errors are shown to the user and
        /// logged rather than thrown.
        /// </summary>
        public void Show(IWorkspace workspace)
        {
            try
            {
                this.workspace = workspace;
                // The workspace raises SmartPartClosing for every smart part it hosts, so the
                // handler must filter on this editor's view.
                this.workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);

                // Null when the parent is not a MainWorkItem. SetShellMenuState relies on this
                // reference.
                mainWorkItem = Parent as MainWorkItem.MainWorkItem;

                model = State["Country"] as Country;
                // Without a Country in State, no view or tab is created and model stays null.
                if (model != null)
                {
                    // The view is registered under the country's Guid string, and an existing view
                    // is reused on a repeated call.
                    view = view ?? Items.AddNew<CountryView>(model.Guid.ToString());

                    view.Dock = System.Windows.Forms.DockStyle.Fill;
                    view.Disposed += new EventHandler(objectDataTypeView_Disposed);
                    view.NameChanged += new CountryView.NameChangedHandler(countryView_NameChanged);
                    view.DirtyChanged += new CountryView.DirtyChangedHandler(countryView_DirtyChanged);


                    // Kept in a field so SetTabTitle can later change the title and reapply it.
                    // Until this runs, SetTabTitle does nothing.
                    tspi = new TabSmartPartInfo();
                    tspi.Title           = model.Name;
                    tspi.Description     = model.Name;
                    tspi.Position        = TabPosition.End;
                    workspace.Show(view, tspi);
                    shellService.SetTabIcon(view, "Flag", Resources.Flag);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, e.ToString(), LogCategories.Program, TraceEventType.Error);
            }
        }


        private void workspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            // Every other smart part in the shared workspace is ignored.
            if (e.SmartPart.Equals(view))
            {
                if (Dirty)
                {
                    switch (MessageBox.Show(view, string.Format("Möchten Sie die Änderungen an '{0}' speichern?",
                        model.Name), "Landeditor schliessen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        // Setting e.Cancel keeps the tab open along with its unsaved changes.
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            return;
                        case DialogResult.No:
                            // Discards the changes by clearing the flag, which restores the title
                            // without an asterisk, then publishes Closed.
                            Dirty = false;
                            FireOnNamedObjectBaseClosed();
                            return;
                        case DialogResult.Yes:
                            break;
                    }


                    // The closing is cancelled when the save fails or throws, keeping the tab
                    // and its changes.
                    if (!this.SaveModel())
                    {
                        e.Cancel = true;
                        return;
                    }

                    FireOnNamedObjectBaseSaved();
                    Dirty = false;
                }
                
                // A clean tab also publishes Closed, so listeners learn of every close of this
                // view.
                FireOnNamedObjectBaseClosed();
            }
        }

        /// <summary>
        /// Runs each time the work item becomes active, pointing the application title, status text
        /// and menu states at this country.
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();
            shellService.SetApplicationText(model.Name);
            shellService.SetStatusText(string.Format("Bearbeiten von '{0}'", model.Name));
            view.SetMenuStates();
        }

        protected override void OnTerminating()
        {
            // Closed is published before WorkItemTerminating, and both happen before the base
            // class tears the work item down.
            FireOnNamedObjectBaseClosed();
            FireOnWorkItemTerminating();
            base.OnTerminating();
        }

        /// <summary>
        /// The view's dirty notifications go through the Dirty property, so the tab title and dirty
        /// event stay in step with the view.
        /// </summary>
        private void countryView_DirtyChanged(object sender, Boolean dirty)
        {
            Dirty = dirty;
        }

        private void countryView_NameChanged(object sender)
        {
            // Any name change in the view marks the item dirty, which publishes the dirty event
            // and adds the asterisk.
            Dirty = true;
        }

        #endregion

        #region Misc
        void objectDataTypeView_Disposed(object sender, EventArgs e)
        {
            // The disposed view is removed from the SmartParts collection.
            if (SmartParts.ContainsObject(sender))
                SmartParts.Remove(sender);
            // Once no smart part is left, the work item terminates. The status check avoids a
            // second Terminate when disposal itself happens during termination.
            if (SmartParts.Count == 0)
            {
                if (Status != WorkItemStatus.Terminated)
                    Terminate();
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Backing field for Dirty. IsDirty reads it directly, while writes go through the Dirty
        /// setter so the tab title is refreshed.
        /// </summary>
        private bool dirty = false;
        private MainWorkItem.MainWorkItem mainWorkItem;
        private Country model;
        private CountryView view;
        IWorkspace workspace;
        TabSmartPartInfo tspi;

        #endregion

        #region Public Properties
        public bool Dirty
        {
            get { return dirty; }
            // Setting true publishes the dirty event, and setting false publishes nothing. The tab
            // title is refreshed either way: for a country named "Bern", true gives "Bern*" and
            // false gives "Bern".
            internal set
            {
                dirty = value;
                if (dirty)
                    FireOnNamedObjectBaseDirty();
                SetTabTitle();
            }
        }

        public Boolean IsDirty()
        {
            return this.dirty;
        }
        #endregion

        #region Menubar Commands
        [CommandHandler("Save")]
        public void Save(object sender, EventArgs e)
        {
            // Only the active editor saves, while SaveAll below accepts any work item that is not
            // terminated. The result of SaveModel is not used here.
            if (Status != Microsoft.Practices.CompositeUI.WorkItemStatus.Active)
                return;

            if (!IsDirty())
                return;
            
            SaveModel();
        }

        [CommandHandler("SaveAll")]
        public void SaveAll(object sender, EventArgs e)
        {
            if (Status == Microsoft.Practices.CompositeUI.WorkItemStatus.Terminated)
                return;

            if (!IsDirty())
                return;

            SaveModel();
        }

        [CommandHandler("Print")]
        public void Print(object sender, EventArgs e)
        {
            if (Status != Microsoft.Practices.CompositeUI.WorkItemStatus.Active)
                return;

            view.Print();
        }

        [CommandHandler("PrintPreview")]
        public void PrintPreview(object sender, EventArgs e)
        {
            if (Status != Microsoft.Practices.CompositeUI.WorkItemStatus.Active)
                return;

            view.PrintPreview();
        }

        [CommandHandler("PageSetup")]
        public void PageSetup(object sender, EventArgs e)
        {
            if (Status != Microsoft.Practices.CompositeUI.WorkItemStatus.Active)
                return;

            view.PageSetup();
        }

        [CommandHandler("Help")]
        public void Help(object sender, EventArgs e)
        {
            if (Status != Microsoft.Practices.CompositeUI.WorkItemStatus.Active)
                return;

            // The help control is shown in a modal 600 by 400 window and disposed after the call
            // returns.
            ContextHelp h = new ContextHelp();
            h.Dock = DockStyle.Fill;
            h.SetHtmlHelpText(Resources.CountryEditorHelp);

            WindowSmartPartInfo wspi = new WindowSmartPartInfo();
            wspi.ControlBox = true;
            wspi.Height = 400;
            wspi.MaximizeBox = true;
            wspi.MinimizeBox = true;
            wspi.Modal = true;
            wspi.StartPosition = FormStartPosition.CenterParent;
            wspi.Title = "Hilfe - Eigenschaften von Land bearbeiten";
            wspi.Width = 600;
            shellService.ShowInWorkspace(h, wspi, ShellWorkspaceType.Modal);
            h.Dispose();

        }

        /// <summary>
        /// Each view query maps to Enabled or Disabled on the parent MainWorkItem's shared
        /// commands. Every creation command is disabled while this editor sets the menu.
        /// </summary>
        internal void SetShellMenuState()
        {
            mainWorkItem.Commands["New"].Status = (view.CanAdd()) ? 
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Open"].Status = (view.CanOpen()) ?
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Save"].Status = (view.CanSave()) ? 
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["SaveAs"].Status = (view.CanSaveAs()) ?
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["SaveAll"].Status = (view.CanSaveAll()) ?
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Print"].Status = (view.CanPrint()) ?
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["PageSetup"].Status = (view.CanPageSetup()) ?
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["PrintPreview"].Status = (view.CanPrintPreview()) ?
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Undo"].Status = (view.CanUndo()) ? 
                CommandStatus.Enabled : CommandStatus.Disabled;
            
            mainWorkItem.Commands["Redo"].Status = (view.CanRedo()) ? 
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Cut"].Status = (view.CanCut()) ? 
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Copy"].Status = (view.CanCopy()) ?
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Paste"].Status = (view.CanPaste()) ? 
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Delete"].Status = (view.CanDelete()) ? 
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["SelectAll"].Status = (view.CanSelectAll()) ? 
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["ContextHelp"].Status = (view.CanContextHelp()) ?
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Edit"].Status = (view.CanEdit()) ? 
                CommandStatus.Enabled : CommandStatus.Disabled;

            mainWorkItem.Commands["Rename"].Status = (view.CanRename()) ?
                CommandStatus.Enabled : CommandStatus.Disabled;

            // These eight creation commands are disabled unconditionally, whatever the view
            // reports.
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
        /// Exceptions are swallowed and reported as false. The dirty flag is cleared and Saved is
        /// published only when the view reports a successful save.
        /// </summary>
        private Boolean SaveModel()
        {
            try
            {
                if (!view.SaveItem())
                    return false;
                Dirty = false;
                // Menu states are refreshed after the flag is cleared, so commands that depend on
                // unsaved changes reflect the new state.
                SetShellMenuState();
                FireOnNamedObjectBaseSaved();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Runs on success, on failure and on an exception, so the view's cursor is always
                // reset to the default.
                view.Cursor = Cursors.Default;
            }
        }


        void SetTabTitle()
        {
            // Before Show has created the tab info, there is no tab to update.
            if (tspi == null) return;
            if (this.IsDirty())
                tspi.Title = model.Name + "*";
            else
                tspi.Title = model.Name;
            // Applies the changed title to the tab already showing the view.
            shellService.ApplyTabSmartPartInfo(view, tspi);
        }

    }
}
