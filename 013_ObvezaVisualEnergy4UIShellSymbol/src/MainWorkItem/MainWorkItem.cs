/*
 * Runs the master-data editor of the symbol library as a composite UI work item. Show places a
 * tree view in the shell's side workspace, and the WorkWith methods open one child editor work
 * item per object in the content workspace. Broker subscriptions keep the tree in step with logins
 * and with child editors that close, go dirty, save or are deleted. The Fire methods update the
 * tree and then publish changes to other modules. Services must be injected before Show runs, and
 * Show must run before any handler that touches the view or the workspaces.
 */
using System;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.Definitions.Security.SecuredObjects;
using Obveza.VisualEnergy4.UI.Library;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.CountryWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.DefaultCollectionWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.EnergySupplierWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.NetworkOperatorWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.PaintObjectWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.RegionWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using System.Data.SqlClient;
using System.Windows.Forms;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem
{
    /// <summary>
    /// Child editors are created in this work item's WorkItems collection, so their number decides
    /// whether HideEditor may close the side view.
    /// </summary>
    public class MainWorkItem : WorkItem, IShowInShell
    {
        /// <summary>
        /// Injected data service that every load, existence check and delete below goes through; it
        /// is not null-checked anywhere.
        /// </summary>
        private SymbolLibService symbolLibService = null;

        /// <summary>
        /// Workspace that Show receives and every WorkWith method shows its child editor in; it
        /// stays null until Show has run.
        /// </summary>
        private IWorkspace contentWorkspace = null;
        /// <summary>
        /// Side workspace captured in Show so that HideEditor can later close the view in it.
        /// </summary>
        private IWorkspace sideWorkspace = null;
        /// <summary>
        /// Tree view created in Show; most handlers dereference it, so events arriving before Show
        /// fail inside their own try blocks.
        /// </summary>
        private MainView view = null;
        /// <summary>
        /// Tab descriptor built once in Show and reused by ShowEditor, so the side tab keeps the
        /// same title each time it is shown again.
        /// </summary>
        private SmartPartInfo smpi = null;

        /// <summary>
        /// Shell service used to place the view, set the tab icon and write the application and
        /// status texts.
        /// </summary>
        private IShellExtensionService shellService = null;

        /// <summary>
        /// The container sets this property when the work item is built; it has only a setter, so
        /// the code reads the field directly.
        /// </summary>
        [ServiceDependency]
        public SymbolLibService SymbolLibService
        {
            set
            {
                this.symbolLibService = value;
            }
        }

        /// <summary>
        /// Injected the same way; the getter is internal, so only this assembly can reach the shell
        /// service through the work item.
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

        #region EventPublications
        /// <summary>
        /// Published through the event broker, so every subscriber to this topic string is
        /// notified, not only direct handlers of the event.
        /// </summary>
        [EventPublication("topic://ObjectBaseDeleted")]
        public event EventHandler<DataEventArgs<ObjectBase>> ObjectBaseDeletedEvent;
        /// <summary>
        /// Removes the deleted object from the tree first and then publishes it. Removal errors are
        /// swallowed on purpose, so a missing node never stops the publication.
        /// </summary>
        internal virtual void FireOnObjectBaseDeleted(ObjectBase args)
        {
            // The 'as' casts give null if the runtime type does not match the ObjectType tag.
            // Object types not listed here, such as Location, skip the tree update but are still
            // published.
            try
            {
                switch (args.ObjectType)
                {
                    case ObjectType.Folder:
                        view.removeFolder((object) args as Folder);
                        break;
                    case ObjectType.PaintObject:
                        view.removePaintObject((object) args as PaintObject);
                        break;
                    case ObjectType.Symbol:
                        view.removeSymbol((object) args as Symbol);
                        break;
                    case ObjectType.DataType:
                        view.removeObjectDataType((object) args as DataType);
                        break;
                    case ObjectType.Country:
                        view.removeCountry((object) args as Country);
                        break;
                    case ObjectType.Region:
                        view.removeRegion((object) args as Region);
                        break;
                    case ObjectType.EnergySupplier:
                        view.removeEnergySupplier((object) args as EnergySupplier);
                        break;
                    case ObjectType.NetworkOperator:
                        view.removeNetworkOperator((object) args as NetworkOperator);
                        break;
                }
            }
            catch
            {
            }
            // The null check avoids a NullReferenceException when nobody subscribes to the topic.
            if (ObjectBaseDeletedEvent != null)
            {
                ObjectBaseDeletedEvent(this, new DataEventArgs<ObjectBase>(args));
            }
        }

        /// <summary>
        /// Topic raised after an object has been created, so that other modules can react to the
        /// new object.
        /// </summary>
        [EventPublication("topic://ObjectBaseAdded")]
        public event EventHandler<DataEventArgs<ObjectBase>> ObjectBaseAddedEvent;
        /// <summary>
        /// Shows the object in the tree before publishing it. If the argument is not a
        /// NamedObjectBase, the early return inside the try leaves the method, so such objects are
        /// neither shown nor published. Errors while showing are swallowed and publishing still
        /// happens.
        /// </summary>
        internal virtual void FireOnObjectBaseAdded(ObjectBase args)
        {
            try
            {
                NamedObjectBase obj = args as NamedObjectBase;
                if (obj == null)
                    return;

                view.ShowNamedObjectBase(obj);
            }
            catch
            {
            }
            // Reached only for named objects, after the tree has been updated or the update has
            // failed silently.
            if (ObjectBaseAddedEvent != null)
            {
                ObjectBaseAddedEvent(this, new DataEventArgs<ObjectBase>(args));
            }
        }
        /// <summary>
        /// Topic for renames; nothing in this class updates the tree here, it only forwards the
        /// object to the subscribers.
        /// </summary>
        [EventPublication("topic://NamedObjectBaseRenamed")]
        public event System.EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Obveza.VisualEnergy4.Definitions.Base.NamedObjectBase>> ObjectRenamedEvent;
        internal virtual void FireOnObjectRenamed(Obveza.VisualEnergy4.Definitions.Base.NamedObjectBase args)
        {
            if (ObjectRenamedEvent != null)
            {
                ObjectRenamedEvent(this, new Microsoft.Practices.CompositeUI.Utility.DataEventArgs<NamedObjectBase>(args));
            }
        }
        /// <summary>
        /// Publishes a moved object without touching the tree; callers must keep the tree in step
        /// with the move themselves.
        /// </summary>
        [EventPublication("topic://ObjectBaseMoved")]
        public event System.EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<ObjectBase>> ObjectMovedEvent;
        internal virtual void FireOnObjectMoved(ObjectBase args)
        {
            if (ObjectMovedEvent != null)
            {
                ObjectMovedEvent(this, new Microsoft.Practices.CompositeUI.Utility.DataEventArgs<ObjectBase>(args));
            }
        }
        /// <summary>
        /// This class also subscribes to this topic below, so a publication here also reaches
        /// OnNamedObjectBaseSaved, which refreshes the node.
        /// </summary>
        [EventPublication("topic://NamedObjectBaseSaved")]
        public event System.EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Obveza.VisualEnergy4.Definitions.Base.NamedObjectBase>> NamedObjectBaseSavedEvent;
        internal virtual void FireOnNamedObjectBaseSaved(Obveza.VisualEnergy4.Definitions.Base.NamedObjectBase namedObjectBase)
        {
            if (NamedObjectBaseSavedEvent != null)
            {
                NamedObjectBaseSavedEvent(this, new Microsoft.Practices.CompositeUI.Utility.DataEventArgs<NamedObjectBase>(namedObjectBase));
            }
        }
        /// <summary>
        /// Publishes the saved defaults of a data type; only the collection travels in the event
        /// args, without the data type it belongs to.
        /// </summary>
        [EventPublication("topic://DefaultCollectionSaved")]
        public event System.EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<DefaultCollection>> DefaultCollectionSavedEvent;
        internal virtual void FireOnDefaultCollectionSaved(DefaultCollection defaults)
        {
            if (DefaultCollectionSavedEvent != null)
                DefaultCollectionSavedEvent(this, new Microsoft.Practices.CompositeUI.Utility.DataEventArgs<DefaultCollection>(defaults));
        }
        /// <summary>
        /// Sends the Guids of the selected addresses as an array; the array is passed by reference,
        /// so subscribers see later changes made to it.
        /// </summary>
        [EventPublication("topic://AddressSelected")]
        public event EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Guid[]>> AddressSelectedEvent;
        internal virtual void FireOnAddressSelected(Guid[] guids)
        {
            if (AddressSelectedEvent != null)
            {
                AddressSelectedEvent(this, new Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Guid[]>(guids));
            }
        }

        /// <summary>
        /// Same pattern as the address topic, but for selected contacts.
        /// </summary>
        [EventPublication("topic://ContactSelected")]
        public event EventHandler<Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Guid[]>> ContactSelectedEvent;
        internal virtual void FireOnContactSelected(Guid[] guids)
        {
            if (ContactSelectedEvent != null)
            {
                ContactSelectedEvent(this, new Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Guid[]>(guids));
            }
        }
        #endregion

        #region subscriptions

        #region login
        /// <summary>
        /// The broker calls this on each login; the context payload is passed to changeLoginInfo.
        /// </summary>
        [EventSubscription("topic://LoginChanged")]
        public void LoginChanged(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<IAppContext> args)
        {
            changeLoginInfo(args.Data);
        }
        /// <summary>
        /// Login and logout both end up here and refill the tree, so what the tree shows follows
        /// the current login. Errors appear in a message box owned by the view.
        /// </summary>
        private void changeLoginInfo(IAppContext appContext)
        {
            try
            {
                initMainView();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(view, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void initMainView()
        {
            // Before Show has created the view there is nothing to refill, so the call does
            // nothing.
            if (view != null)
                view.fillTreeView();
        }
        /// <summary>
        /// Logout goes through the same refresh as login, but with a null context.
        /// </summary>
        [EventSubscription("topic://AfterLogout")]
        public void LoggedOut(object sender, System.EventArgs args)
        {
            changeLoginInfo(null);
        }
        #endregion

        #region edit defaults
        /// <summary>
        /// Opens or reuses the defaults editor for the data type carried in the event.
        /// </summary>
        [EventSubscription("topic://EditDataTypeDefaults")]
        public void OnEditDataTypeDefaults(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Obveza.VisualEnergy4.Definitions.ObjectData.DataType> args)
        {
            this.WorkWithDefaultCollection(args.Data);
        }
        #endregion

        #region work item delete
        /// <summary>
        /// Runs when a child editor asks to be deleted. The exact runtime type chooses the branch:
        /// symbol, paint object or object data type. Each branch deletes the stored row, removes
        /// the tree node, sets the status text and terminates the editor. Other work item types are
        /// ignored.
        /// </summary>
        [EventSubscription("topic://DeleteWorkItem")]
        public void OnDeleteWorkItem(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Microsoft.Practices.CompositeUI.WorkItem> args)
        {
            // GetType() is compared for equality, so a subclass of SymbolWorkItem would not match
            // this branch.
            if (args.Data.GetType() == typeof(SymbolWorkItem.SymbolWorkItem))
            {
                // Reads the object under the same state key that WorkWithSymbol wrote; if the key
                // is missing, symbol is null and the generic catch reports the
                // NullReferenceException.
                Symbol symbol = args.Data.State["Symbol"] as Symbol;
                try
                {
                    // The existence check lets the user discard a symbol that was never saved: no
                    // database delete runs, but the node is still removed and the editor is still
                    // terminated.
                    if (this.symbolLibService.SymbolExists(symbol.Guid))
                    {
                        this.symbolLibService.DeleteSymbol(symbol);
                    }
                    // The tree update and the publication happen only after the database delete
                    // has succeeded, because an exception jumps straight to the catch blocks.
                    this.FireOnObjectBaseDeleted(symbol);
                    this.shellService.SetStatusText(string.Format("Symbol '{0}' wurde gelöscht",symbol.Name));
                    // Terminate is skipped when the editor has already ended. On any exception
                    // this line is never reached, so a failed delete leaves the editor open.
                    if (args.Data.Status != WorkItemStatus.Terminated)
                        args.Data.Terminate();
                }
                catch (SqlException ex)
                {
                    // Error number 547 gets a specific message telling the user to make sure the
                    // symbol is not in use. Any other SqlException shows the server's own message.
                    if (ex.Number == 547)
                    {
                        string msg = string.Format("Das Symbol '{0}' konnte nicht gelöscht werden. Bitte stellen Sie sicher, daß es nicht verwendet wird!", symbol.Name);
                        System.Windows.Forms.MessageBox.Show(view, msg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.shellService.SetStatusText(msg);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(view, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
                    }
                }
                catch (Exception ex)
                {
                    // The catch for all other exceptions shows its message box without the view as
                    // owner, unlike the SQL path.
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
                }
                return;
            }

            // Same delete flow for paint objects, using the key written by WorkWithPaintObject.
            if (args.Data.GetType() == typeof(PaintObjectWorkItem.PaintObjectWorkItem))
            {
                PaintObject paintObject = args.Data.State["PaintObject"] as PaintObject;
                try
                {
                    // As with symbols, an unsaved paint object skips the database delete but is
                    // still removed from the tree.
                    if (symbolLibService.PaintObjectExists(paintObject.Guid))
                    {
                        this.symbolLibService.DeletePaintObject(paintObject);
                    }
                    this.FireOnObjectBaseDeleted(paintObject);
                    this.shellService.SetStatusText(string.Format("Zeichenobjekt '{0}' wurde gelöscht", paintObject.Name));
                    if (args.Data.Status != WorkItemStatus.Terminated)
                        args.Data.Terminate();
                }
                catch (SqlException ex)
                {
                    if (ex.Number == 547)
                    {
                        string msg = string.Format("Das Zeichenobjekt '{0}' konnte nicht gelöscht werden. Bitte stellen Sie sicher, daß es nicht verwendet wird!", paintObject.Name);
                        System.Windows.Forms.MessageBox.Show(view, msg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.shellService.SetStatusText(msg);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(view, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
                }
            }

            // Same delete flow for object data types. Here the service deletes by Guid, not by
            // object.
            if (args.Data.GetType() == typeof(ObjectDataTypeWorkItem.ObjectDataTypeWorkItem))
            {
                DataType dataType = args.Data.State["ObjectDataType"] as DataType;
                try
                {
                    // After the existence check the delete uses only the Guid, so fields edited in
                    // the work item's copy play no part in it.
                    if (this.symbolLibService.DataTypeExists(dataType.Guid))
                    {
                        this.symbolLibService.DeleteDataType(dataType.Guid);
                    }

                    this.FireOnObjectBaseDeleted(dataType);
                    this.shellService.SetStatusText(string.Format("Objektdatentyp '{0}' wurde gelöscht", dataType.Name));
                    if (args.Data.Status != WorkItemStatus.Terminated)
                        args.Data.Terminate();
                }
                catch (SqlException ex)
                {
                    if (ex.Number == 547)
                    {
                        string msg = string.Format("Der Objektdatentyp '{0}' konnte nicht gelöscht werden. Bitte stellen Sie sicher, daß er nicht verwendet wird!", dataType.Name);
                        System.Windows.Forms.MessageBox.Show(view, msg, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.shellService.SetStatusText(msg);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(view, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
                }
                return;
            }

        }
        #endregion

        #region NamedObjectBase
        /// <summary>
        /// When an editor closes, the node is redrawn from the stored data, so unsaved edits shown
        /// in the tree are dropped and the dirty mark is cleared.
        /// </summary>
        [EventSubscription("topic://NamedObjectBaseClosed")]
        public void OnNamedObjectBaseClosed(object sender, DataEventArgs<NamedObjectBase> args)
        {
            try
            {
                NamedObjectBase n = args.Data;
                // The object is reloaded by Guid with the getter that matches its type. For
                // example, a Country closed with Guid g is replaced by GetCountry(g) before it is
                // shown.
                switch (args.Data.ObjectType)
                {
                    case ObjectType.PaintObject:
                        {
                            n = symbolLibService.GetPaintObject(args.Data.Guid);
                            break;
                        }
                    case ObjectType.Symbol:
                        {
                            n = symbolLibService.GetSymbol(args.Data.Guid);
                            break;
                        }
                    case ObjectType.DataType:
                        {
                            n = symbolLibService.GetObjectDataType(args.Data.Guid);
                            break;
                        }
                    case ObjectType.EnergySupplier:
                        {
                            n = symbolLibService.GetEnergySupplier(args.Data.Guid);
                            break;
                        }
                    case ObjectType.NetworkOperator:
                        {
                            n = symbolLibService.GetNetworkOperator(args.Data.Guid);
                            break;
                        }
                    case ObjectType.Country:
                        {
                            n = symbolLibService.GetCountry(args.Data.Guid);
                            break;
                        }
                    case ObjectType.Region:
                        {
                            n = symbolLibService.GetRegion(args.Data.Guid);
                            break;
                        }
                    // Folders, Locations and other types are left untouched when their editor
                    // closes.
                    default:
                        return;
                }
                // A null from the service, for example for an object that was never saved, leaves
                // the tree as it is.
                if (n == null)
                    return;

                // Shows the reloaded object and then clears its dirty flag; every error is
                // swallowed, so closing never shows a message.
                view.ShowNamedObjectBase(n);
                view.SetNodeState(n, false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Subscribed but empty: terminating work items trigger nothing here.
        /// </summary>
        [EventSubscription("topic://WorkItemTerminating")]
        public void OnWorkItemTerminating(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<WorkItem> args)
        {
        }

        /// <summary>
        /// Marks the tree node of an object as changed but not saved, while its editor holds edits.
        /// </summary>
        [EventSubscription("topic://NamedObjectBaseDirty")]
        public void OnNamedObjectBaseDirty(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<Obveza.VisualEnergy4.Definitions.Base.NamedObjectBase> args)
        {
            try
            {
                // The cases act only as a whitelist: each listed type breaks to the shared
                // SetNodeState call, and any other type returns without marking. Location is
                // accepted here but not in OnNamedObjectBaseClosed.
                switch (args.Data.ObjectType)
                {
                    case ObjectType.PaintObject:
                        {
                            break;
                        }
                    case ObjectType.Symbol:
                        {
                            break;
                        }
                    case ObjectType.DataType:
                        {
                            break;
                        }
                    case ObjectType.EnergySupplier:
                        {
                            break;
                        }
                    case ObjectType.NetworkOperator:
                        {
                            break;
                        }
                    case ObjectType.Country:
                        {
                            break;
                        }
                    case ObjectType.Region:
                        {
                            break;
                        }
                    case ObjectType.Location:
                        {
                            break;
                        }
                    default:
                        return;
                }

                // true sets the dirty mark; OnNamedObjectBaseSaved and OnNamedObjectBaseClosed
                // clear it again with false.
                view.SetNodeState(args.Data, true);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Redraws a saved object's node from the instance in the event, not from a database
        /// reload, and then clears its dirty mark.
        /// </summary>
        [EventSubscription("topic://NamedObjectBaseSaved")]
        public void OnNamedObjectBaseSaved(object sender, DataEventArgs<NamedObjectBase> args)
        {
            try
            {
                switch (args.Data.ObjectType)
                {
                    case ObjectType.PaintObject:
                        {
                            break;
                        }
                    case ObjectType.Symbol:
                        {
                            break;
                        }
                    case ObjectType.DataType:
                        {
                            break;
                        }
                    case ObjectType.EnergySupplier:
                        {
                            break;
                        }
                    case ObjectType.NetworkOperator:
                        {
                            break;
                        }
                    case ObjectType.Country:
                        {
                            break;
                        }
                    case ObjectType.Region:
                        {
                            break;
                        }
                    case ObjectType.Location:
                        {
                            break;
                        }
                    default:
                        return;
                }

                // The same whitelist as the dirty handler decides which types reach this line;
                // others leave the tree unchanged.
                view.ShowNamedObjectBase(args.Data);
                view.SetNodeState(args.Data, false);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.shellService.SetStatusText(string.Format("Fehler: {0}", ex.Message));
            }
        }
        #endregion

        #endregion

        #region show/work with

        /// <summary>
        /// Entry point from the shell. It stores both workspaces, creates the tree view, docks it
        /// in the side workspace only if the saved setting asks for it, refreshes the tree for the
        /// current login and shows which server and database are in use. It must run before the
        /// WorkWith methods, ShowEditor or HideEditor, which all depend on the fields set here.
        /// </summary>
        public void Show(IWorkspace sideBar,IWorkspace content)
        {
            try
            {
                this.contentWorkspace = content;
                this.sideWorkspace = sideBar;

                // AddNew builds the view through the container, so the view's own dependencies are
                // injected and it lives as an item of this work item.
                view = this.Items.AddNew<MainView>();

                this.view.Dock = System.Windows.Forms.DockStyle.Fill;
                view.SetMainViewTitleBarText("Stammdaten");


                this.smpi = new SmartPartInfo("Stammdaten", "Stammdaten");
                // The user setting stored by ShowEditor and HideEditor decides whether the editor
                // reappears at startup; when it is off, the view is created but not placed until
                // ShowEditor runs.
                if (Properties.Settings.Default.ShowSymbolLibManager)
                {
                    this.shellService.ShowInWorkspace(view, this.smpi, ShellWorkspaceType.Side);
                    this.shellService.SetTabIcon(view, ShellWorkspaceType.Side, "PaintObject", Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties.Resources.Zeichenbobjekt);
                }

                // Refills the tree even if the view is not shown, so a later ShowEditor shows
                // current data.
                this.changeLoginInfo(this.getAppContext());
                // The label reads "server.database", for example "SRV01.Stammdaten" for server
                // SRV01 and database Stammdaten.
                view.connectionStatusLabel.Text = this.symbolLibService.ServerName + "." + symbolLibService.DatabaseName;

            }
            catch (Exception ex)
            {
                // Failures during setup are shown and logged but not rethrown, so the shell keeps
                // running with this module only partly set up.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception, 
                    System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Loads a symbol by Guid and opens it. Load errors show a message and stop; the object
        /// overload below then has nothing to do.
        /// </summary>
        internal void WorkWithSymbol(Guid guid)
        {
            try
            {
                Symbol symbol = null;
                try
                {
                    symbol = symbolLibService.GetSymbol(guid);
                    this.WorkWithSymbol(symbol);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }
        /// <summary>
        /// Opens one editor per symbol: its id is derived from the Guid, so a second request for
        /// the same symbol brings back the editor that is already open instead of making a new one.
        /// </summary>
        internal void WorkWithSymbol(Symbol symbol)
        {
            try
            {
                // A null symbol, for example when the Guid load found nothing, raises this
                // exception, which the catch below shows and logs.
                if (symbol == null)
                    throw new ArgumentNullException("symbol");

                // Guid formats with its default hyphenated form, so the id looks like
                // "Symbol#0f8fad5b-d9cb-469f-a165-70867728950e". OnDeleteWorkItem depends on the
                // state keys, not on this id.
                string id = string.Format("Symbol#{0}", symbol.Guid);
                // If an editor with this id exists, creating and seeding are skipped, so its
                // state, and any unsaved edits, stay as they are.
                SymbolWorkItem.SymbolWorkItem symbolWorkItem = this.Items.Get<SymbolWorkItem.SymbolWorkItem>(id);
                if (symbolWorkItem == null)
                {
                    symbolWorkItem = this.WorkItems.AddNew<SymbolWorkItem.SymbolWorkItem>(id);
                    symbolWorkItem.ID = id;
                    // The potential list is loaded only when the editor is created; an editor that
                    // stays open keeps the list it got then.
                    symbolWorkItem.State["PotentialList"] = symbolLibService.GetPotentials();
                    // The editor works on a clone, so edits do not change the instance the tree
                    // holds until a save or close event refreshes the node.
                    symbolWorkItem.State["Symbol"] = symbol.Clone();
                }

                symbolWorkItem.Show(contentWorkspace);
                // Activate is called only when the status after Show is not Inactive.
                if(symbolWorkItem.Status!=WorkItemStatus.Inactive)
                    symbolWorkItem.Activate();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Loads a paint object by Guid and hands it to the overload below; load errors are shown
        /// and logged here.
        /// </summary>
        internal void WorkWithPaintObject(Guid guid)
        {
            PaintObject paintObject = null;
            try
            {
                paintObject = symbolLibService.GetPaintObject(guid);
                this.WorkWithPaintObject(paintObject);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }
        /// <summary>
        /// Like WorkWithSymbol, but the state is written on every call, not only when the editor is
        /// created.
        /// </summary>
        internal void WorkWithPaintObject(PaintObject paintObject)
        {
            try
            {
                if (paintObject == null)
                    throw new ArgumentNullException("paintObject");

                string id = string.Format("paintObject#{0}", paintObject.Guid);
                PaintObjectWorkItem.PaintObjectWorkItem paintObjectWorkItem = this.Items.Get<PaintObjectWorkItem.PaintObjectWorkItem>(id);
                // Only creation depends on the lookup; the state below is refreshed whether the
                // editor is new or reused.
                if (paintObjectWorkItem == null)
                {
                    paintObjectWorkItem = this.WorkItems.AddNew<PaintObjectWorkItem.PaintObjectWorkItem>(id);
                    paintObjectWorkItem.ID = id;
                }
                // Data types, all symbols and potentials are reloaded on each call, so a reused
                // editor gets the current lists.
                paintObjectWorkItem.State["ObjectDataTypes"] = symbolLibService.GetObjectDataTypes();
                paintObjectWorkItem.State["SymbolList"] = symbolLibService.GetAllSymbols();
                paintObjectWorkItem.State["PotentialList"] = symbolLibService.GetPotentials();
                // A fresh clone replaces the stored paint object each time, so a reused editor
                // gets the passed instance's values.
                paintObjectWorkItem.State["PaintObject"] = paintObject.Clone();

                paintObjectWorkItem.Show(contentWorkspace);
                if(paintObjectWorkItem.Status!=WorkItemStatus.Inactive)
                    paintObjectWorkItem.Activate();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), Obveza.VisualEnergy4.Definitions.Logging.LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Opens or reuses one editor per object data type, keyed "objectDataType#" plus the Guid.
        /// </summary>
        internal void WorkWithObjectDataType(DataType dataType)
        {
            try
            {
                if (dataType == null)
                    throw new ArgumentNullException("objectDataType");

                string id = string.Format("objectDataType#{0}", dataType.Guid);
                ObjectDataTypeWorkItem.ObjectDataTypeWorkItem objectDataTypeWorkItem = this.Items.Get<ObjectDataTypeWorkItem.ObjectDataTypeWorkItem>(id);
                if (objectDataTypeWorkItem == null)
                {
                    objectDataTypeWorkItem = this.WorkItems.AddNew<ObjectDataTypeWorkItem.ObjectDataTypeWorkItem>(id);
                    objectDataTypeWorkItem.ID = id;
                    // The passed object serves only for its Guid; the editor gets a copy freshly
                    // loaded by the service, plus the full list of object data properties.
                    objectDataTypeWorkItem.State["ObjectDataType"] = symbolLibService.GetObjectDataType(dataType.Guid) as DataType;
                    objectDataTypeWorkItem.State["ObjectDataProperties"] = symbolLibService.GetObjectDataProperties();
                }
                objectDataTypeWorkItem.Show(contentWorkspace);
                if(objectDataTypeWorkItem.Status!=WorkItemStatus.Inactive)
                    objectDataTypeWorkItem.Activate();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }
        /// <summary>
        /// Opens or reuses the defaults editor of a data type. Unlike its siblings there is no
        /// explicit null check, so a null dataType fails on dataType.Guid and is reported by the
        /// catch.
        /// </summary>
        internal void WorkWithDefaultCollection(DataType dataType)
        {
            try
            {
                // The "defaultCollection#" prefix keeps this editor apart from the
                // "objectDataType#" editor of the same Guid, so both can be open side by side.
                string id = string.Format("defaultCollection#{0}", dataType.Guid);
                DefaultCollectionWorkItem.DefaultCollectionWorkItem defaultCollectionWorkItem = this.Items.Get<DefaultCollectionWorkItem.DefaultCollectionWorkItem>(id);
                if (defaultCollectionWorkItem == null)
                {
                    defaultCollectionWorkItem = this.WorkItems.AddNew<DefaultCollectionWorkItem.DefaultCollectionWorkItem>(id);
                    defaultCollectionWorkItem.ID = id;
                    defaultCollectionWorkItem.State["ObjectDataType"] = symbolLibService.GetObjectDataType(dataType.Guid) as DataType;
                    defaultCollectionWorkItem.State["ObjectDataDefaults"] = symbolLibService.GetDefaults(dataType.Guid) as DefaultCollection;
                }
                defaultCollectionWorkItem.Show(contentWorkspace);
                if(defaultCollectionWorkItem.Status!=WorkItemStatus.Inactive)
                    defaultCollectionWorkItem.Activate();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }

        /// <summary>
        /// Opens or reuses the editor for a country, keyed "country#" plus the Guid.
        /// </summary>
        internal void WorkWithCountry(Country country)
        {
            try
            {
                if (country == null)
                    throw new ArgumentNullException("country");

                string id = string.Format("country#{0}", country.Guid);
                CountryWorkItem.CountryWorkItem countryWorkItem = this.Items.Get<CountryWorkItem.CountryWorkItem>(id);
                if (countryWorkItem == null)
                {
                    countryWorkItem = this.WorkItems.AddNew<CountryWorkItem.CountryWorkItem>(id);
                    countryWorkItem.ID = id;
                    // The editor gets a copy freshly loaded by Guid; if the service returns null,
                    // null is stored.
                    countryWorkItem.State["Country"] = symbolLibService.GetCountry(country.Guid) as Country;
                }
                countryWorkItem.Show(contentWorkspace);
                if(countryWorkItem.Status!=WorkItemStatus.Inactive)
                    countryWorkItem.Activate();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }
        /// <summary>
        /// Opens or reuses the editor for a region, keyed "region#" plus the Guid.
        /// </summary>
        internal void WorkWithRegion(Region region)
        {
            try
            {
                if (region == null)
                    throw new ArgumentNullException("region");

                string id = string.Format("region#{0}", region.Guid);
                RegionWorkItem.RegionWorkItem regionWorkItem = this.Items.Get<RegionWorkItem.RegionWorkItem>(id);
                if (regionWorkItem == null)
                {
                    regionWorkItem = this.WorkItems.AddNew<RegionWorkItem.RegionWorkItem>(id);
                    regionWorkItem.ID = id;
                    // The loaded region is stored under the key "Regio".
                    regionWorkItem.State["Regio"] = symbolLibService.GetRegion(region.Guid) as Region;
                }
                regionWorkItem.Show(contentWorkspace);
                if(regionWorkItem.Status!=WorkItemStatus.Inactive)
                    regionWorkItem.Activate();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }
        /// <summary>
        /// Opens or reuses the editor for a network operator, seeded once with a copy loaded by
        /// Guid.
        /// </summary>
        internal void WorkWithNetworkOperator(NetworkOperator networkOperator)
        {
            try
            {
                if (networkOperator == null)
                    throw new ArgumentNullException("networkOperator");

                string id = string.Format("networkOperator#{0}", networkOperator.Guid);
                NetworkOperatorWorkItem.NetworkOperatorWorkItem networkOperatorWorkItem = this.Items.Get<NetworkOperatorWorkItem.NetworkOperatorWorkItem>(id);
                if (networkOperatorWorkItem == null)
                {
                    networkOperatorWorkItem = this.WorkItems.AddNew<NetworkOperatorWorkItem.NetworkOperatorWorkItem>(id);
                    networkOperatorWorkItem.ID = id;
                    networkOperatorWorkItem.State["NetworkOperator"] = symbolLibService.GetNetworkOperator(networkOperator.Guid) as NetworkOperator;
                }
                networkOperatorWorkItem.Show(contentWorkspace);
                if(networkOperatorWorkItem.Status!=WorkItemStatus.Inactive)
                    networkOperatorWorkItem.Activate();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }
        /// <summary>
        /// Opens or reuses the editor for an energy supplier, seeded once with a copy loaded by
        /// Guid.
        /// </summary>
        internal void WorkWithEnergySupplier(EnergySupplier energySupplier)
        {
            try
            {
                if (energySupplier == null)
                    throw new ArgumentNullException("energySupplier");

                string id = string.Format("energySupplier#{0}", energySupplier.Guid);
                EnergySupplierWorkItem.EnergySupplierWorkItem energySupplierWorkItem = this.Items.Get<EnergySupplierWorkItem.EnergySupplierWorkItem>(id);
                if (energySupplierWorkItem == null)
                {
                    energySupplierWorkItem = this.WorkItems.AddNew<EnergySupplierWorkItem.EnergySupplierWorkItem>(id);
                    energySupplierWorkItem.ID = id;
                    energySupplierWorkItem.State["EnergySupplier"] = symbolLibService.GetEnergySupplier(energySupplier.Guid) as EnergySupplier;
                }
                energySupplierWorkItem.Show(contentWorkspace);
                if(energySupplierWorkItem.Status!=WorkItemStatus.Inactive)
                    energySupplierWorkItem.Activate();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Exception,
                    System.Diagnostics.TraceEventType.Error);
            }
        }
        #endregion

        #region activate/deactivate

        /// <summary>
        /// Runs after the base activation logic and then sets the shell texts and the menu states.
        /// It dereferences view and shellService, so it needs Show to have run.
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();

            shellService.SetApplicationText("Stammdateneditor");
            shellService.SetStatusText("Verwaltung der Stammdaten");
            view.SetMenuStates();
        }
        /// <summary>
        /// Only the menu states are refreshed; the application and status texts set on activation
        /// stay as they are.
        /// </summary>
        protected override void OnDeactivated()
        {
            base.OnDeactivated();
            view.SetMenuStates();
        }

        /// <summary>
        /// Puts the view back into the side workspace, saves the setting so it is shown again at
        /// the next start, and then calls OnActivated directly to update the texts and menus.
        /// </summary>
        public void ShowEditor()
        {
            this.shellService.ShowInWorkspace(view, this.smpi, ShellWorkspaceType.Side);
            this.shellService.SetTabIcon(view, ShellWorkspaceType.Side, "PaintObject", Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties.Resources.Zeichenbobjekt);
            // The setting is saved right away, so it survives the session even if the application
            // ends abnormally.
            Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties.Settings.Default.ShowSymbolLibManager = true;
            Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties.Settings.Default.Save();
            // Called directly rather than through Activate, so the hook runs even if the work item
            // status does not change.
            OnActivated();
        }
        /// <summary>
        /// Closes the side view and saves the setting to keep it closed at the next start.
        /// </summary>
        public void HideEditor()
        {
            // Any child editor in WorkItems blocks closing, for example a single open country
            // editor. The user is told to close the editors and nothing else happens.
            if (this.WorkItems.Count > 0)
            {
                DialogResult res = System.Windows.Forms.MessageBox.Show(
                    view,
                    "Der Stammdateneditor kann nicht geschlossen werden. Bitte schliessen Sie alle relevanten Eigenschaftenseiten!",
                    "Hinweis",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            // Closing works on the stored side workspace, so Show must have run before this.
            this.sideWorkspace.Close(this.view);
            Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties.Settings.Default.ShowSymbolLibManager = false;
            Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties.Settings.Default.Save();
            OnDeactivated();
        }
        #endregion

        #region Context accessors

        /// <summary>
        /// Reads the name the shell keeps in the root work item's state; the result is null if the
        /// key is missing or not a string.
        /// </summary>
        internal string getCurrentUserName()
        {
            return this.RootWorkItem.State["UserName"] as string;
        }

        internal string getCurrentPassword()
        {
            return this.RootWorkItem.State["Password"] as string;
        }
        /// <summary>
        /// Returns false when no application context is stored, for example before login; otherwise
        /// the permission comes from the context through SecuredGlobal.
        /// </summary>
        internal Boolean mayManageSymbolLib()
        {
            IAppContext context = this.getAppContext() as IAppContext;
            if (context == null)
                return false;

            // A new SecuredGlobal is built on every call, so the answer always reflects the
            // context stored at that moment.
            SecuredGlobal securedGlobal = new SecuredGlobal(context);
            if (securedGlobal == null)
                return false;

            return securedGlobal.MayManageSymbolLib;
        }
        
        /// <summary>
        /// The shared application context sits in the root work item's state under "AppContext";
        /// the result is null before login or if the stored object has a different type.
        /// </summary>
        internal IAppContext getAppContext()
        {
            return this.RootWorkItem.State["AppContext"] as IAppContext;
        }
        #endregion
    }
}
