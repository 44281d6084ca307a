/*
 * Hosts one symbol editor as a bottom tab. Show takes the Symbol from State["Symbol"], creates or
 * reuses a SymbolView keyed by the symbol's guid and places it in the workspace. The view's
 * DirtyChanged and NameChanged events feed the Dirty property, which publishes
 * NamedObjectBaseDirty and adds or removes an asterisk on the tab title. Closing the tab, closing
 * the shell or logging out asks whether to save unsaved changes. SaveModel validates the symbol,
 * creates its image, stores it through SymbolLibService and then publishes NamedObjectBaseSaved.
 * Command handlers act only in a suitable work item status, and SetShellMenuState copies the
 * view's capabilities onto the main work item's shared commands.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.WinForms;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Svg;
using Obveza.VisualEnergy4.UI.Library;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.UI.Shell.Common;
using Obveza.VisualEnergy4.Definitions;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem
{
    public class SymbolWorkItem : WorkItem
    {
        #region Private Variables

        /// <summary>
        /// Unsaved-changes flag. Only the Dirty setter writes it, so the dirty event and the tab
        /// title always follow each change.
        /// </summary>
        private bool dirty = false;
        /// <summary>
        /// Taken from Parent in Show. SetShellMenuState and SaveModelAs dereference it, so Show
        /// must have run under a MainWorkItem parent.
        /// </summary>
        private MainWorkItem.MainWorkItem mainWorkItem;                         // Arbeitsbereich der Anwendung
        private Symbol model;                                                   // Model Objekt des Arbeitsbereichs
        private SymbolView view;                                                // Ansicht des Arbeitsbereichs
        private IWorkspace workspace;                                           // Window-Arbeitsbereich
        /// <summary>
        /// Created in Show only when a model exists. Until then SetTabTitle returns early, so
        /// setting Dirty before Show changes no tab.
        /// </summary>
        TabSmartPartInfo tspi;                                                  // Objekt zum Taben

        #endregion

        #region Service Dependencies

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

        #region Service Implementations

        SymbolLibService symbolLibService;
        IShellExtensionService shellService;

        #endregion

        #region EventPublications

        [EventPublication("topic://DeleteWorkItem")]
        public event EventHandler<DataEventArgs<WorkItem>> DeleteWorkItemEvent;

        /// <summary>
        /// Each publisher checks for null because the event has no delegate when nothing has
        /// subscribed to the topic.
        /// </summary>
        internal void FireOnDeleteWorkItem()
        {
            if (DeleteWorkItemEvent != null)
            {
                DeleteWorkItemEvent(this, new DataEventArgs<WorkItem>(this));
            }
        }

        [EventPublication("topic://WorkItemTerminating")]
        public event EventHandler<DataEventArgs<WorkItem>> WorkItemTerminatingEvent;

        internal virtual void FireOnWorkItemTerminating()
        {
            if (WorkItemTerminatingEvent != null)
            {
                WorkItemTerminatingEvent(this, new DataEventArgs<WorkItem>(this));
            }
        }

        [EventPublication("topic://NamedObjectBaseClosed")]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseClosedEvent;

        internal virtual void FireOnNamedObjectBaseClosed()
        {
            if (NamedObjectBaseClosedEvent != null)
            {
                // The payload is the current model, which is still null if Show found no Symbol in
                // State.
                NamedObjectBaseClosedEvent(this, new DataEventArgs<NamedObjectBase>(this.model));
            }
        }

        [EventPublication("topic://NamedObjectBaseDirty")]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseDirtyEvent;

        internal void FireOnNamedObjectBaseDirty()
        {
            if (NamedObjectBaseDirtyEvent != null)
            {
                NamedObjectBaseDirtyEvent(this, new DataEventArgs<NamedObjectBase>(this.model));
            }
        }

        [EventPublication("topic://SvgElementCopied")]
        public event EventHandler<DataEventArgs<SvgElement>> SvgElementCopiedEvent;

        internal virtual void FireOnSvgElementCopied(SvgElement args)
        {
            if (SvgElementCopiedEvent != null)
            {
                SvgElementCopiedEvent(this, new DataEventArgs<SvgElement>(args));
            }
        }

        [EventPublication("topic://NamedObjectBaseSaved")]
        public event EventHandler<DataEventArgs<NamedObjectBase>> NamedObjectBaseSavedEvent;

        internal void FireOnNamedObjectBaseSaved()
        {
            if (NamedObjectBaseSavedEvent != null)
            {
                NamedObjectBaseSavedEvent(this, new DataEventArgs<NamedObjectBase>(this.model));
            }
        }

        #endregion

        #region Event Subscriptions

        /// <summary>
        /// Every symbol editor subscribes to this topic and shares the same FormClosingEventArgs. A
        /// true result from querySaveModel cancels the shell close; a false result means this work
        /// item has already terminated itself.
        /// </summary>
        [EventSubscription("topic://ShellClosing")]
        public void OnShellClosing(Object sender, FormClosingEventArgs args)
        {
            // Arbeitsbereich schon abgeschlossen?
            if (Status == WorkItemStatus.Terminated)
            {
                return;
            }

            // An earlier editor cancelled the close: this one stays as it is.
            if (args.Cancel)
            {
                return;
            }

            args.Cancel = querySaveModel();
        }

        /// <summary>
        /// Returns true to veto the close or logout, and false after terminating this work item.
        /// For example, when the symbol is dirty, the user answers Yes and SaveSymbol returns
        /// false, SaveModel returns false, so this method returns true and the editor stays open
        /// with its changes.
        /// </summary>
        bool querySaveModel()
        {
            // Daten noch einmal speichern?
            if (IsDirty() == false)
            {
                // A clean editor terminates without a prompt. OnTerminating then publishes the
                // closed and terminating events.
                Terminate();
                return false;
            }
            switch (MessageBox.Show(
                view,
                String.Format("Sollen Ihre Änderungen am Symbol '{0}' gespeichert werden?",
                model.Name),
                System.Windows.Forms.Application.ProductName,
                MessageBoxButtons.YesNoCancel,
                MessageBoxIcon.Question))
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
                // Any other dialog result is treated like Cancel and keeps the editor open.
                default:
                    return true;
            }
        }


        /// <summary>
        /// Runs the same save query as shell closing, but on the CancelEventArgs of the logout
        /// topic.
        /// </summary>
        [EventSubscription("topic://BeforeLogout")]
        public void OnLogout(Object sender, CancelEventArgs args)
        {
            // Arbeitsbereich schon abgeschlossen?
            if (Status == WorkItemStatus.Terminated)
            {
                return;
            }

            // An earlier editor cancelled the logout: this one stays as it is.
            if (args.Cancel)
            {
                return;
            }

            args.Cancel = querySaveModel();
        }

        /// <summary>
        /// This work item publishes the same topic, so it also receives its own save. For a
        /// matching guid it reloads the symbol from the library into State["Symbol"] and clears
        /// Dirty. The model field is not reassigned here. Any exception is shown in a message box
        /// and on the status bar instead of being passed on.
        /// </summary>
        [EventSubscription("topic://NamedObjectBaseSaved")]
        public void OnNamedObjectBaseSaved(object sender, DataEventArgs<NamedObjectBase> args)
        {
            try
            {
                if (args.Data.Guid.Equals(model.Guid))
                {
                    State["Symbol"] = symbolLibService.GetSymbol(model.Guid);
                    this.Dirty = false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Fehler",
              MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.shellService.SetStatusText(
                    String.Format("Fehler: {0}", e.Message));
            }

        }

        [EventSubscription("topic://LoginChanged")]
        public void LoginChanged(Object sender, DataEventArgs<IAppContext> args)
        {
            // Login-Änderung an Library weiterleiten
            if (symbolLibService != null)
            {
                // Without an injected service the login change is simply not passed on.
                symbolLibService.ChangeLogin(args.Data);
            }
        }

        /// <summary>
        /// Every open editor, the publishing one included, takes the copied element as its paste
        /// source, so an element can be pasted into another symbol.
        /// </summary>
        [EventSubscription("topic://SvgElementCopied")]
        public void SvgElementCopied(object sender, DataEventArgs<SvgElement> args)
        {
            // Marker kopieren
            view.ElementToPaste = args.Data;
        }

        /// <summary>
        /// Deleting this symbol from the library terminates the editor at once, with no save
        /// prompt. Other object types and other guids are ignored.
        /// </summary>
        [EventSubscription("topic://ObjectBaseDeleted")]
        public void ObjectBaseDeleted(object sender, DataEventArgs<ObjectBase> args)
        {
            if (args.Data.ObjectType == ObjectType.Symbol)
            {
                if (args.Data.Guid.Equals(model.Guid))
                {
                    this.Terminate();
                }
            }
        }

        /// <summary>
        /// Only symbols with this editor's guid are renamed in the view. Renaming through the view
        /// sets Dirty, but this handler does not.
        /// </summary>
        [EventSubscription("topic://NamedObjectBaseRenamed")]
        public void ObjectRenamed(object sender, DataEventArgs<NamedObjectBase> args)
        {
            if (args.Data.ObjectType == ObjectType.Symbol)
            {
                if (args.Data.Guid.Equals(model.Guid))
                {
                    view.SetNewName(args.Data.Name);
                }
            }
        }

        #endregion

        #region Service Methods

        #endregion

        #region State Properties

        [State]
        public Dictionary<string, Potential> Potentials
        {
            set { potentials = value; }

        }

        #endregion

        #region Private State

        Dictionary<string, Potential> potentials;
 
        #endregion

        #region Initialize Components Method

        /// <summary>
        /// Requires a Symbol in State["Symbol"]. Without one, only the workspace handler is
        /// attached; nothing is shown, and model and view stay null. A repeated call reuses the
        /// existing view, but it attaches the view and workspace handlers again. Any exception is
        /// shown in a message box and logged instead of being passed on.
        /// </summary>
        public void Show(IWorkspace workspace)
        {
            try
            {
                this.workspace = workspace;

                // add support for the smart part closing
                this.workspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(workspace_SmartPartClosing);

                #region Menü- und Toolbarbehandlung

                // get a ref to the main workitem that was sent in by state
                this.mainWorkItem = this.Parent as MainWorkItem.MainWorkItem;
                #endregion

                // Modell referenzieren
                this.model = State["Symbol"] as Symbol;

                if (this.model != null)
                {
                    // The view is registered under the symbol's guid text, so its key matches the
                    // object being edited.
                    this.view = this.view ?? Items.AddNew<SymbolView>(model.Guid.ToString());

                    // Layoutanpassungen
                    view.Dock = DockStyle.Fill;
                    // When the view is disposed, objectDataTypeView_Disposed removes it and
                    // terminates the work item once no smart parts are left.
                    view.Disposed += new EventHandler(objectDataTypeView_Disposed);

                    // Eventhandler für das Umbenennen der Anzeige anhängen
                    view.NameChanged += new SymbolView.NameChangedHandler(symbolView_NameChanged);

                    // Eventhandler für das Verändern des Inhalts anhängen
                    // Für die anderen erforderlichen Eigenschaften im
                    // Arbeitsbereich sind bereits Eventhandler definiert
                    view.DirtyChanged += new SymbolView.DirtyChangedHandler(symbolView_DirtyChanged);

                    // Sie müssen dem Arbeitsbereich bestimmte Informationen hinzufügen, z. B. einen Titel,
                    // ob es geschlossen werden kann, ob es eine Taskleisten- usw. Schaltfläche gibt
                    this.tspi = new TabSmartPartInfo();

                    // Title and description start as the plain name. SetTabTitle later adds "*"
                    // while the symbol is dirty.
                    tspi.Title = this.model.Name;
                    tspi.Description = this.model.Name;

                    // Position der Tabs definieren
                    tspi.Position = TabPosition.Bottom;

                    // den oberen smartpart zum arbeitsbereich hinzufügen
                    workspace.Show(this.view, tspi);

                    // Icon am Tab hinterlegen
                    shellService.SetTabIcon(view, "Symbol", Resources.Symbol16x14);

                }
            }
            catch (System.Exception e)
            {
                // Show errors are both shown to the user and logged under entry id 99 in the
                // WorkItem category.
                MessageBox.Show(e.Message, "Fehler",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                Log.LogEntry(
                  99,
                  e.ToString(),
                  LogCategories.WorkItem,
                  TraceEventType.Error);
            }
        }

        #endregion

        #region ObjectDataType View Event Handling

        /// <summary>
        /// Removes the disposed view from SmartParts if it is registered. When no smart parts
        /// remain, the work item terminates unless it has already terminated.
        /// </summary>
        private void objectDataTypeView_Disposed(object sender, EventArgs e)
        {
            if (this.SmartParts.ContainsObject(sender) == true)
            {
                this.SmartParts.Remove(sender);
            }

            if (this.SmartParts.Count == 0 && this.Status != WorkItemStatus.Terminated)
            {
                this.Terminate();
            }
        }

        #endregion

        #region Workspace Event Handling

        /// <summary>
        /// Reacts only when the closing part is this editor's view. A clean view closes with just
        /// the closed event. A dirty view prompts: Cancel keeps the tab open, and No discards the
        /// changes.
        /// </summary>
        void workspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            if (e.SmartPart.Equals(this.view))
            {
                if (this.Dirty)
                {
                    switch (MessageBox.Show(this.view,
                            String.Format("Möchten Sie die Änderungen an '{0}' speichern?",
                                this.model.Name),
                            "Symboleditor schliessen",
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question))
                    {
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            return;
                        case DialogResult.No:
                            // Clearing Dirty removes the asterisk from the tab title. A later
                            // querySaveModel then finds the editor clean and does not ask again.
                            Dirty = false;
                            FireOnNamedObjectBaseClosed();
                            return;
                        case DialogResult.Yes:
                            // Yes leaves the switch and continues to the save below. Any unlisted
                            // dialog result also reaches the save, because the switch has no
                            // default.
                            break;
                    }
                    // A failed save cancels the tab close, so the user keeps the unsaved symbol on
                    // screen.
                    if (!SaveModel())
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Event an Workspace feuern
                    FireOnNamedObjectBaseSaved();

                    Dirty = false;
                }
                // Event an Workspace feuern
                FireOnNamedObjectBaseClosed();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads model.Name and calls SetShellMenuState, which needs view and mainWorkItem, so
        /// activation must follow a successful Show.
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();
            shellService.SetApplicationText("Symboleditor");

            this.shellService.SetStatusText(
                String.Format("Bearbeiten von '{0}'", model.Name));

            // Shellmenü anpassen
            SetShellMenuState();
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
        /// Every path to Terminate publishes the closed and terminating events here:
        /// querySaveModel, deletion of the symbol, and disposal of the last view.
        /// </summary>
        protected override void OnTerminating()
        {
            this.FireOnNamedObjectBaseClosed();
            this.FireOnWorkItemTerminating();
            base.OnTerminating();
        }

        /// <summary>
        /// Mirrors the view's own flag, so the view can also clear Dirty, for example after an
        /// undo.
        /// </summary>
        void symbolView_DirtyChanged(object sender, bool dirty)
        {
            Dirty = dirty;
        }

        /// <summary>
        /// A rename in the view always counts as an unsaved change.
        /// </summary>
        void symbolView_NameChanged(object sender)
        {
            Dirty = true;
        }

        /// <summary>
        /// Example: a model named "Pump" shows "Pump*" while dirty and "Pump" once clean. The
        /// changed info is pushed to the tab through ApplyTabSmartPartInfo.
        /// </summary>
        void SetTabTitle()
        {
            if (object.ReferenceEquals(tspi, null))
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

        #endregion

        #region Public Properties and Methods

        /// <summary>
        /// Setting true publishes NamedObjectBaseDirty on every set, even when the flag was already
        /// true; setting false publishes nothing. Every set refreshes the tab title.
        /// </summary>
        public bool Dirty
        {
            get { return dirty; }
            internal set
            {
                dirty = value;
                if (dirty == true)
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

        #endregion

        #region Menu and toolbar commands

        /// <summary>
        /// Serializes (saves) the datamodel.
        /// </summary>
        /// <param name="sender">
        /// The sender which fires the command.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        [CommandHandler("Save")]
        public void Save(Object sender, EventArgs args)
        {
            // close command check to make sure that smart part is active that is calling this command
            if (Status != WorkItemStatus.Active)
            {
                return;
            }

            // A clean symbol is not saved. The result of SaveModel is not checked, because on
            // failure the symbol simply stays dirty.
            if (IsDirty() == false)
            {
                return;
            }

            SaveModel();
        }

        /// <summary>
        /// Saves all unsaved changes.
        /// </summary>
        /// <param name="sender">
        /// The sender which fires the command.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        [CommandHandler("SaveAll")]
        public void SaveAll(Object sender, EventArgs args)
        {
            // Arbeitsbereich schon abgeschlossen?
            if (Status == WorkItemStatus.Terminated)
            {
                // SaveAll checks only for termination, not for Active, so it also saves when this
                // editor is not the active one.
                return;
            }


            if (IsDirty() == false)
            {
                return;
            }

            SaveModel();

        }

        /// <summary>
        /// Saves the model with a new name.
        /// </summary>
        /// <param name="sender">
        /// The sender which fires the command.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        [CommandHandler("SaveAs")]
        public void SaveAs(Object sender, EventArgs args)
        {
            // SaveAs runs even for a clean symbol, since it creates a new object and does not
            // overwrite this one.
            if (Status == WorkItemStatus.Terminated)
            {
                return;
            }

            SaveModelAs();
        }

        /// <summary>
        /// Prints the symbol.
        /// </summary>
        /// <param name="sender">
        /// The sender which fires the command.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        [CommandHandler("Print")]
        public void Print(Object sender, EventArgs e)
        {
            // Printing, preview and page setup act only in the active editor, so the command
            // reaches only the symbol being viewed.
            if (Status != WorkItemStatus.Active)
            {
                return;
            }

            view.Print();
        }

        /// <summary>
        /// Prints the preview of the symbol.
        /// </summary>
        /// <param name="sender">
        /// The sender which fires the command.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        [CommandHandler("PrintPreview")]
        public void PrintPreview(Object sender, EventArgs e)
        {
            if (Status != WorkItemStatus.Active)
            {
                return;
            }

            view.PrintPreview();
        }

        /// <summary>
        /// Invoces the pagesetup dialog.
        /// </summary>
        /// <param name="sender">
        /// The sender which fires the command.
        /// </param>
        /// <param name="args">
        /// The arguments.
        /// </param>
        [CommandHandler("PageSetup")]
        public void PageSetup(Object sender, EventArgs e)
        {
            if (Status != WorkItemStatus.Active)
            {
                return;
            }

            view.PageSetup();
        }

        [CommandHandler("Help")]
        public void Help(Object sender, EventArgs e)
        {
            if (Status != WorkItemStatus.Active)
            {
                return;
            }

            // A new help control is built for each call, shown in a 600×400 modal window through
            // the shell service and disposed once ShowInWorkspace returns.
            ContextHelp contextHelp = new ContextHelp();
            contextHelp.Dock = DockStyle.Fill;
            contextHelp.SetHtmlHelpText(Resources.SymbolEditorHelp);

            WindowSmartPartInfo i = new WindowSmartPartInfo();
            i.ControlBox = true;
            i.Height = 400;
            i.MaximizeBox = true;
            i.MinimizeBox = true;
            i.Modal = true;
            i.StartPosition = FormStartPosition.CenterParent;
            i.Title = "Hilfe - Eigenschaften von Symbol bearbeiten";
            i.Width = 600;

            shellService.ShowInWorkspace(contextHelp, i, ShellWorkspaceType.Modal);

            contextHelp.Dispose();

        }

        #endregion

        #region Menu Control

        /// <summary>
        /// The commands belong to the main work item and are shared by every editor, so each
        /// activation and each save sets their state again from this view. The eight "New…"
        /// sub-context commands are always disabled while a symbol is being edited.
        /// </summary>
        internal void SetShellMenuState()
        {
            // File Menu
            mainWorkItem.Commands["New"].Status = view.CanAdd() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Open"].Status = view.CanOpen() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Save"].Status = view.CanSave() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["SaveAs"].Status = view.CanSaveAs() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["SaveAll"].Status = view.CanSaveAll() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Print"].Status = view.CanPrint() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["PrintPreview"].Status = view.CanPrintPreview() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["PageSetup"].Status = view.CanPageSetup() ? CommandStatus.Enabled : CommandStatus.Disabled;

            // Edit Menu
            mainWorkItem.Commands["Undo"].Status = view.CanUndo() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Redo"].Status = view.CanRedo() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Cut"].Status = view.CanCut() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Copy"].Status = view.CanCopy() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Paste"].Status = view.CanPaste() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Delete"].Status = view.CanDelete() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["SelectAll"].Status = view.CanSelectAll() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["ContextHelp"].Status = view.CanContextHelp() ? CommandStatus.Enabled : CommandStatus.Disabled;

            // Context Menu
            mainWorkItem.Commands["Edit"].Status = view.CanEdit() ? CommandStatus.Enabled : CommandStatus.Disabled;
            mainWorkItem.Commands["Rename"].Status = view.CanRename() ? CommandStatus.Enabled : CommandStatus.Disabled;

            // Sub Context Menu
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
        /// Returns false if validation fails, SaveSymbol reports false or an exception is logged;
        /// then the symbol stays dirty and nothing is published. The wait cursor is always reset.
        /// </summary>
        bool SaveModel()
        {
            try
            {
                view.Cursor = Cursors.WaitCursor;

                // Validate object
                if (!view.ValidateItem(false))
                {
                    return false;
                }

                // The image is created only after validation passes and always before SaveSymbol,
                // so a symbol that fails validation renders nothing.
                view.CreateImage();

                // Symbol in Datenbank speichern
                bool saved = symbolLibService.SaveSymbol(model);
                if (saved)
                {
                    Dirty = false;
                }
                // The menu is refreshed whether or not the save succeeded, so the Save command
                // reflects the current dirty state. The saved event is published only after Dirty
                // has been cleared.
                SetShellMenuState();
                if (saved)
                {
                    // This work item subscribes to its own topic, so publishing here also runs
                    // OnNamedObjectBaseSaved, which reloads State["Symbol"] from the library.
                    FireOnNamedObjectBaseSaved();
                }
                return saved;
            }
            catch (System.Exception e)
            {
                Log.LogEntry(
                    99,
                  e.ToString(),
                  LogCategories.WorkItem,
                  TraceEventType.Error);

                return false;
            }
            finally
            {
                view.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Saves a clone under a new name and a new guid, announces it to the main work item and
        /// opens it in its own editor. This editor keeps its original model and dirty state. A
        /// failed validation, a cancelled rename dialog, a false result from SaveSymbol or a logged
        /// exception returns false.
        /// </summary>
        bool SaveModelAs()
        {
            RenameForm frm = null;
            try
            {
                view.Cursor = Cursors.WaitCursor;

                // Validate object
                if (!view.ValidateItem(false))
                {
                    return false;
                }

                view.CreateImage();

                // Neuen Namen vergeben
                string newName = "";
                frm = new RenameForm();
                frm.Text = "Symbol speichern als...";
                frm.ObjectName = model.Name;
                if (frm.ShowDialog(view) == DialogResult.OK)
                {
                    newName = frm.ObjectName;
                }
                else
                {
                    return false;
                }

                // Symbol in Datenbank speichern
                Symbol symbol = model.Clone() as Symbol;
                symbol.Name = newName;
                // The fresh guid makes the copy a separate library object. Show keys its view by
                // this guid, so the copy gets its own editor.
                symbol.Guid = Guid.NewGuid();
                if (!symbolLibService.SaveSymbol(symbol))
                    return false;

                // Neues Symbol in der Library ablegen
                // Event wird selber abgefangen
                mainWorkItem.FireOnObjectBaseAdded(symbol);

                // Symbol in der Arbeitsfläche öffnen
                mainWorkItem.WorkWithSymbol(symbol);


                this.shellService.SetStatusText(
                    String.Format("Das Objekt '{0}' wurde gespeichert", symbol.Name));

                return true;
            }
            catch (System.Exception e)
            {
                Log.LogEntry(
                    99,
                  e.ToString(),
                  LogCategories.WorkItem,
                  TraceEventType.Error);

                return false;
            }
            finally
            {
                view.Cursor = Cursors.Default;
                // frm is still null when validation fails or an exception occurs before the form
                // is created, so it is disposed only if it exists.
                if (!object.ReferenceEquals(frm, null))
                {
                    frm.Dispose();
                }
            }
        }

        #endregion
    }
}
