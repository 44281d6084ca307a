/*
 * Hosts the shell window of a CompositeUI application: a side workspace, a tabbed content
 * workspace, a collapsible registered-servers panel, menus, tool strips and a status strip. The
 * injection constructor stores the work item and the type catalog and then runs the login toggle.
 * That toggle checks the database version, logs in or out, stores the resulting IAppContext in the
 * work item state, hands it to six root services and announces the change on global event-broker
 * topics. OnLoad has the catalog create each IShowInShell work item, lets each place its views
 * into the two workspaces, and reads the view flags from the app settings. Every close path for
 * content tabs disposes the parts that actually closed and ends in updateUI, so menu items, the
 * close link and the tab workspace's visibility follow the number of open smart parts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using System.ComponentModel;
using System.Security.Principal;
using System.Diagnostics;
using Obveza.Utility.DotNet;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Logging;
using Obveza.VisualEnergy4.Definitions.Remoting;
using Obveza.VisualEnergy4.Application.SqlManagement;
using Obveza.VisualEnergy4.Definitions.Security;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Obveza.VisualEnergy4.UI.Shell.Properties;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.VisualEnergy4.UI.Library;
using Obveza.VisualEnergy4.UI.Library.Interfaces;

namespace Obveza.VisualEnergy4.UI.Shell
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Set from the "showProperties" app setting in OnLoad; a missing or non-numeric value
        /// leaves it false.
        /// </summary>
        bool showProperties = false;

        // record the work item
        private WorkItem workItem;

        /// <summary>
        /// Used in OnLoad to create the IShowInShell work items; only the injection constructor
        /// assigns it.
        /// </summary>
        IWorkItemTypeCatalogService workItemTypeCatalog;

        /// <summary>
        /// Exposes the side tab control through the workspace interface, so callers can show smart
        /// parts in it without reaching the concrete control.
        /// </summary>
        internal IWorkspace SideWorkspace
        {
            get { return this.sideWorkspace; }
        }

        /// <summary>
        /// Exposes the central tab control that holds the content smart parts; updateUI and the
        /// close helpers work on the same control.
        /// </summary>
        internal IWorkspace ContentWorkspace
        {
            get { return this.tabWorkspace; }
        }

        /// <summary>
        /// Published globally through the event broker; subscribers get the form's own
        /// FormClosingEventArgs, so setting Cancel there stops the shell from closing.
        /// </summary>
        [EventPublication("topic://ShellClosing", PublicationScope.Global)]
        public event EventHandler<FormClosingEventArgs> ShellClosingEvent;

        /// <summary>
        /// Raised from MainForm_FormClosing before settings are saved; the null check covers the
        /// case of no subscribers.
        /// </summary>
        protected virtual void FireShellClosing(FormClosingEventArgs args)
        {
            if (this.ShellClosingEvent != null)
                this.ShellClosingEvent(this, args);
        }

        /// <summary>
        /// Raised before a logout; a subscriber that sets Cancel keeps the current login in place.
        /// </summary>
        [EventPublication("topic://BeforeLogout", PublicationScope.Global)]
        public event EventHandler<CancelEventArgs> BeforeLogoutEvent;

        /// <summary>
        /// The caller reads args.Cancel after this returns, so subscribers must decide
        /// synchronously.
        /// </summary>
        protected virtual void FireBeforeLogout(CancelEventArgs args)
        {
            if (this.BeforeLogoutEvent != null)
                this.BeforeLogoutEvent(this, args);
        }

        /// <summary>
        /// Raised whenever the login toggle ends without a context, which includes a cancelled
        /// login dialog as well as a completed logout.
        /// </summary>
        [EventPublication("topic://AfterLogout", PublicationScope.Global)]
        public event EventHandler<EventArgs> AfterLogoutEvent;

        /// <summary>
        /// A new EventArgs instance is created for each raise.
        /// </summary>
        protected virtual void FireAfterLogout()
        {
            if (this.AfterLogoutEvent != null)
                this.AfterLogoutEvent(this, new EventArgs());
        }

        /// <summary>
        /// Carries the new IAppContext to global subscribers after a successful login.
        /// </summary>
        [EventPublication("topic://LoginChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<IAppContext>> LoginChangedEvent;

        /// <summary>
        /// Called only after the context is stored in the work item state and passed to the
        /// services, so subscribers already see the new login.
        /// </summary>
        protected virtual void FireLoginChangedEvent(IAppContext args)
        {
            if (this.LoginChangedEvent != null)
                this.LoginChangedEvent(this, new DataEventArgs<IAppContext>(args));
        }

        /// <summary>
        /// Forwards additions made in the registered-servers view onto a global broker topic.
        /// </summary>
        [EventPublication("topic://RegisteredServerAdded", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<RegisteredServer>> RegisteredServerAddedEvent;

        /// <summary>
        /// Wraps the server in DataEventArgs; nothing is raised when no subscriber is attached.
        /// </summary>
        internal virtual void FireRegisteredServerAdded(RegisteredServer registeredServer)
        {
            if (this.RegisteredServerAddedEvent != null)
                this.RegisteredServerAddedEvent(this, new DataEventArgs<RegisteredServer>(registeredServer));
        }

        /// <summary>
        /// Forwards deletions made in the registered-servers view onto a global broker topic.
        /// </summary>
        [EventPublication("topic://RegisteredServerDeleted", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<RegisteredServer>> RegisteredServerDeletedEvent;

        /// <summary>
        /// Same pattern as FireRegisteredServerAdded, for removed servers.
        /// </summary>
        internal virtual void FireRegisteredServerDeleted(RegisteredServer registeredServer)
        {
            if (this.RegisteredServerDeletedEvent != null)
                this.RegisteredServerDeletedEvent(this, new DataEventArgs<RegisteredServer>(registeredServer));
        }

        // define our constructor as being IoC-enabled, mark as build-up method
        [InjectionConstructor]
        public MainForm(WorkItem workItem, IWorkItemTypeCatalogService workItemTypeCatalog)
            : this()
        {
            // record our work item
            this.workItem = workItem;

            // Stored before the login runs below; OnLoad later depends on this field.
            this.workItemTypeCatalog = workItemTypeCatalog;

            // log in
            this.fileDoLoginMenuItem.PerformClick();
        }

        /// <summary>
        /// Default true: the registered-servers panel shows unless the "showRegisteredServers" app
        /// setting holds a parseable 0.
        /// </summary>
        private bool showRegisteredServers = true;

        /// <summary>
        /// Builds the controls and prepares both workspaces; the injection constructor chains to
        /// this one via this(), so the controls exist before the login click runs.
        /// </summary>
        public MainForm()
        {
            // The designer starts the registered-servers half of splitContainer2 collapsed and
            // turns on KeyPreview, which MainForm_KeyDown relies on.
            InitializeComponent();

            // Any failure while preparing the workspaces is swallowed, leaving the form with
            // whatever setup completed.
            try
            {
                // prepare side workspace
                this.sideWorkspace.Name = WorkspaceNames.SIDEWORKSPACE;
                // The anonymous delegates only forward to named handlers, so each workspace event
                // ends in one method of this class.
                this.sideWorkspace.SmartPartActivated += delegate(object sender, WorkspaceEventArgs e)
                {
                    this.sideWorkspace_SmartPartActivated(sender, e);
                };
                // The side workspace's closing handler does nothing, so side smart parts close
                // without further work.
                this.sideWorkspace.SmartPartClosing += delegate(object sender, WorkspaceCancelEventArgs e) 
                {
                    this.sideWorkspace_SmartPartClosing(sender, e); 
                };

                // prepare content workspace
                this.tabWorkspace.Name = WorkspaceNames.CONTENTWORKSPACE;
                // Starts hidden; updateUI shows it again once at least one smart part is open.
                this.tabWorkspace.Visible = false;
                // Activating a content tab refreshes the close commands and moves focus into the
                // newly active smart part.
                this.tabWorkspace.SmartPartActivated += delegate(object sender, WorkspaceEventArgs e)
                {
                    this.tabWorkspace_SmartPartActivated(sender, e);
                };
                // This fires while the part is still in SmartParts, so updateUI here sees the
                // count before the close; the close helpers call updateUI again afterwards.
                this.tabWorkspace.SmartPartClosing += delegate(object sender, WorkspaceCancelEventArgs e)
                {
                    this.tabWorkspace_SmartPartClosing(sender, e);
                };

                // With no smart parts yet, this disables the close commands, hides the close link
                // and keeps the tab workspace hidden.
                updateUI();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Empty handler wired to Load in the designer; the startup work is done in the OnLoad
        /// override below.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs the shell's startup: the IShowInShell work items are created under the root work
        /// item, then the two view flags are read, then the panels are laid out to match.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Create all shell work items that require configuration when the shell is created.
            workItemTypeCatalog.CreateEachWorkItem<IShowInShell>(workItem.RootWorkItem, delegate(IShowInShell item)
                                                                                               {
                                                                                                   // Each item receives both workspaces and decides
                                                                                                   // itself where its views go.
                                                                                                   item.Show(this.sideWorkspace, this.tabWorkspace);
                                                                                               });

            // A value such as "0" gives false and "1" or "2" gives true; a non-numeric value
            // throws, is caught, and leaves the default true.
            try
            {
                string showRegisteredServersString = System.Configuration.ConfigurationManager.AppSettings.Get("showRegisteredServers");
                if (!String.IsNullOrEmpty(showRegisteredServersString))
                {
                    // Assigns the field directly rather than the property, so reading the flag at
                    // startup does not write the config file back.
                    this.showRegisteredServers = (int.Parse(showRegisteredServersString) != 0);
                }
            }
            catch
            {
            }

            // Same parsing as above; a missing or malformed value keeps showProperties false.
            try
            {
                string showPropertiesString = System.Configuration.ConfigurationManager.AppSettings.Get("showProperties");
                if (!String.IsNullOrEmpty(showPropertiesString))
                {
                    this.showProperties = (int.Parse(showPropertiesString) != 0);
                }
            }
            catch
            {
            }

            // Applies the flag just read to the split containers.
            updateVisibleViews();
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Receives keys before the focused control does because the designer sets KeyPreview to
        /// true.
        /// </summary>
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+S is mapped to the Save All toolbar button, wherever the focus is.
            if ((e.Control) && (e.KeyCode == System.Windows.Forms.Keys.S))
            {
                // Marking the key handled and suppressing it stops the focused control from also
                // seeing the S.
                e.Handled = true;
                e.SuppressKeyPress = true;

                // Routes through the button's click, so whatever handlers are attached to
                // saveAllButton do the actual saving.
                saveAllButton.PerformClick();
            }
        }

        /// <summary>
        /// Setting the flag also persists it, so the next start reads it back in OnLoad; callers
        /// must still call updateVisibleViews to change the layout.
        /// </summary>
        public bool ShowRegisteredServers
        {
            get
            {
                return showRegisteredServers;
            }
            set
            {
                showRegisteredServers = value;

                try
                {
                    // The flag is stored in the program's config file. Any failure while storing it
                    // is ignored. The field set above stays the value that updateVisibleViews uses.
                    System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                    // Removing before adding leaves a single entry for the key in the config file.
                    config.AppSettings.Settings.Remove("showRegisteredServers");
                    config.AppSettings.Settings.Add("showRegisteredServers", (showRegisteredServers) ? "1" : "0");
                    config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                    // Refreshing the section makes later AppSettings reads in this process return
                    // the new value instead of the cached one.
                    System.Configuration.ConfigurationManager.RefreshSection("appSettings");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Also reached from the View menu, whose handler clicks this button.
        /// </summary>
        private void showRegisteredServersButton_Click(object sender, EventArgs e)
        {
            ShowRegisteredServers = true;

            updateVisibleViews();
        }

        /// <summary>
        /// Entering the view, its caption, or clicking the caption all lead to the same
        /// highlighting.
        /// </summary>
        private void registeredServersView_Enter(object sender, EventArgs e)
        {
            activateRegisteredServersView();
        }

        private void registeredServersCaption_Enter(object sender, EventArgs e)
        {
            activateRegisteredServersView();
        }

        /// <summary>
        /// Always passes the servers caption, so the panel switches to active caption colors.
        /// </summary>
        private void activateRegisteredServersView()
        {
            highlightCaption(registeredServersCaption);
        }

        private void registeredServersCaption_Click(object sender, EventArgs e)
        {
            activateRegisteredServersView();
        }

        private void registeredServersView_Click(object sender, EventArgs e)
        {
            activateRegisteredServersView();
        }

        /// <summary>
        /// Persists false and collapses the panel; the toolbar button or View menu item brings it
        /// back.
        /// </summary>
        private void closeRegisteredServersViewButton_Click(object sender, EventArgs e)
        {
            ShowRegisteredServers = false;

            updateVisibleViews();
        }

        /// <summary>
        /// splitContainer1.Panel1 holds the zone workspace that contains splitContainer2, whose
        /// Panel1 is the registered-servers panel and whose Panel2 the side workspace; only that
        /// inner Panel1 follows the flag.
        /// </summary>
        private void updateVisibleViews()
        {
            this.splitContainer1.Panel1Collapsed = false;

            this.splitContainer2.Panel1Collapsed = !showRegisteredServers;
        }

        /// <summary>
        /// Compares against the servers caption only: that label gets active caption colors, any
        /// other label puts the panel back to inactive colors.
        /// </summary>
        private void highlightCaption(Label label)
        {
            registeredServersPanel.BackColor = label.Equals(this.registeredServersCaption) ? SystemColors.ActiveCaption : SystemColors.InactiveCaption;
            registeredServersCaption.ForeColor = label.Equals(this.registeredServersCaption) ? SystemColors.ActiveCaptionText : SystemColors.InactiveCaptionText;
        }

        /// <summary>
        /// The finally block resets the cursor whatever the body does.
        /// </summary>
        private void createDatabaseMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void upgradeDatabaseMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Deletes a database after asking for connection details; the dialog is prefilled from the
        /// "VE4" connection string when one is configured.
        /// </summary>
        private void killDatabaseMenuItem_Click(object sender, EventArgs e)
        {
            QueryConnectionForm queryConnectionForm = null;

            try
            {
                // Passes the current login context, which may be null when nobody is logged in.
                queryConnectionForm = new QueryConnectionForm(workItem.State["AppContext"] as IAppContext);
                queryConnectionForm.Text = "Datenbank löschen";

                System.Configuration.ConnectionStringSettings setting = System.Configuration.ConfigurationManager.ConnectionStrings["VE4"];

                if (setting != null)
                {
                    // Splits the configured connection string so server, catalog,
                    // integrated-security flag and credentials can be shown as separate fields.
                    System.Data.SqlClient.SqlConnectionStringBuilder connectionStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(setting.ConnectionString);
                    queryConnectionForm.serverComboBox.Text = connectionStringBuilder.DataSource;
                    queryConnectionForm.databaseTextBox.Text = connectionStringBuilder.InitialCatalog;

                    queryConnectionForm.ntLoginRadioButton.Checked = connectionStringBuilder.IntegratedSecurity;
                    queryConnectionForm.userTextBox.Text = connectionStringBuilder.UserID;
                    queryConnectionForm.passwortTextBox.Text = connectionStringBuilder.Password;
                }

                // Nothing is deleted unless the dialog returns OK.
                if (queryConnectionForm.ShowDialog(this) == DialogResult.OK)
                {
                    string server = @".\sqlexpress";
                    string database = "VE4"; // Specified database

                    string user = "sa"; // Specified user
                    string password = ""; // Specified password

                    // A server picked from the list supplies its MachineName; text typed by hand
                    // is used as it stands.
                    if (queryConnectionForm.serverComboBox.SelectedItem != null)
                    {
                        server = (queryConnectionForm.serverComboBox.SelectedItem as RegisteredServer).MachineName;
                    }
                    else
                    {
                        server = queryConnectionForm.serverComboBox.Text;
                    }
                    database = queryConnectionForm.databaseTextBox.Text;

                    bool ntLogin = queryConnectionForm.ntLoginRadioButton.Checked;

                    // User and password are read from the dialog only for SQL Server
                    // authentication; with a Windows login they are not passed on.
                    if (!ntLogin)
                    {
                        user = queryConnectionForm.userTextBox.Text;
                        password = queryConnectionForm.passwortTextBox.Text;
                    }

                    // Lets pending paint messages run so the closed dialog disappears before the
                    // possibly long delete call.
                    System.Windows.Forms.Application.DoEvents();

                    if (ntLogin)
                    {
                        // Windows authentication
                        SqlServices.KillDatabase(server, database);
                    }
                    else
                    {
                        // SQL Server authentication
                        SqlServices.KillDatabase(server, user, password, database);
                    }

                    MessageBox.Show(this, "Die Datenbank wurde gelöscht!", Settings.Default.MainForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Joins the messages of the whole exception chain, one per line: an outer "A"
                // wrapping an inner "B" shows as "A\nB".
                string exceptionMessages = ex.Message;
                while (ex.InnerException != null)
                {
                    exceptionMessages += "\n" + ex.InnerException.Message;
                    ex = ex.InnerException;
                }

                MessageBox.Show(this, exceptionMessages, Settings.Default.MainForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on success, error and a cancelled dialog alike; the dialog is disposed only
                // if its construction got that far.
                this.Cursor = Cursors.Default;

                if (queryConnectionForm != null)
                    queryConnectionForm.Dispose();
            }
        }

        private void viewEventLogMenuItem_Click(object sender, EventArgs e)
        {
            // Starts the Windows event viewer console from the system directory, found by
            // expanding %SystemRoot%, with "/s" as its argument.
            Process eventvwrProcess = new Process();
            string exeFile = Environment.ExpandEnvironmentVariables(@"%SystemRoot%\system32\eventvwr.msc");
            eventvwrProcess.StartInfo.FileName = exeFile;
            eventvwrProcess.StartInfo.Arguments = "/s";
            eventvwrProcess.Start();
        }

        /// <summary>
        /// Shows a wait cursor while the default security setup runs; a failure is both shown to
        /// the user and logged with id 99 in the Data category.
        /// </summary>
        private void createDefaultUsersMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                configDefaultSecurity();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Settings.Default.MainForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Data, TraceEventType.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Goes through the normal close path, so MainForm_FormClosing still raises ShellClosing
        /// and can be cancelled.
        /// </summary>
        private void fileExitMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Toggles the login: with no AppContext in the work item state it asks for credentials,
        /// otherwise it logs out, and in both cases it then updates the servers view, status label,
        /// menu text and broker events.
        /// </summary>
        private void fileDoLoginMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // DoVersionControl fills these by ref with the version found, which the prompt
                // below shows.
                int major = 0;
                int minor = 0;
                if (!DatabaseVersion.DoVersionControl("VE4", ref major, ref minor))
                {
                    string message = string.Format("Die Datenbank für Visual Energy 4 besitzt das falsche Format ({0}.{1})! Möchten Sie die Datenbank auf die Version {2}.{3} aktualisieren?",
                        major, minor, DatabaseVersion.RequiredVersion, DatabaseVersion.RequiredRevision);

                    // Declining the upgrade aborts the whole toggle, so no login or logout takes
                    // place.
                    if (MessageBox.Show(this, message, Settings.Default.MainForm_Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The login goes on only once the upgrade brought the database to the
                        // required version.
                        this.sqlServicesUpgradeDatabaseMenuItem.PerformClick();
                        if (!DatabaseVersion.DoVersionControl("VE4", ref major, ref minor))
                            return;
                    }
                    else
                    {
                        return;
                    }
                }

                // Get current app context
                IAppContext appContext = workItem.State["AppContext"] as IAppContext;
                // A null context means nobody is logged in, so this branch logs in; otherwise the
                // else branch logs out.
                if (appContext == null)
                {
                    // Login
                    LoginForm loginForm = new LoginForm(appContext == null ? "" : appContext.UserName);

                    // If the dialog is cancelled, appContext stays null, so the code below shows
                    // the logged-out state and raises AfterLogout.
                    if (loginForm.ShowDialog(this) == DialogResult.OK)
                    {
                        // get a new appcontext
                        appContext = Obveza.VisualEnergy4.Application.SqlLibrary.AppContext.InitializeForUser(new GenericPrincipal(new GenericIdentity(loginForm.UserName), SecurityManager.GetRolesForUser(loginForm.UserName)), loginForm.Password);

                        // make all VE4 applications use the new context
                        workItem.State["AppContext"] = appContext;

                        // Stored alongside the context so other code that reads the work item
                        // state can get the credentials.
                        workItem.State["UserName"] = loginForm.UserName;
                        workItem.State["Password"] = loginForm.Password;

                        // Each of the six root services gets the same context; all are switched
                        // before LoginChanged is raised below.
                        workItem.RootWorkItem.Services.Get<AutomationService>().ChangeLogin(appContext);
                        workItem.RootWorkItem.Services.Get<CommunicationService>().ChangeLogin(appContext);
                        workItem.RootWorkItem.Services.Get<LicenseService>().ChangeLogin(appContext);
                        workItem.RootWorkItem.Services.Get<ProjectService>().ChangeLogin(appContext);
                        workItem.RootWorkItem.Services.Get<SymbolLibService>().ChangeLogin(appContext);
                        workItem.RootWorkItem.Services.Get<UserService>().ChangeLogin(appContext);
                    }
                }
                else
                {
                    // Subscribers to BeforeLogout may veto; a veto returns before any state is
                    // touched.
                    CancelEventArgs cancelArgs = new CancelEventArgs();
                    this.FireBeforeLogout(cancelArgs);
                    if (cancelArgs.Cancel)
                        return;

                    appContext = null;

                    // make sure, all VE4 applications use the empty credential
                    workItem.State["AppContext"] = null;

                    workItem.State["UserName"] = "";
                    workItem.State["Password"] = "";

                    // The services get null, mirroring the six calls made at login.
                    workItem.RootWorkItem.Services.Get<AutomationService>().ChangeLogin(null);
                    workItem.RootWorkItem.Services.Get<CommunicationService>().ChangeLogin(null);
                    workItem.RootWorkItem.Services.Get<LicenseService>().ChangeLogin(null);
                    workItem.RootWorkItem.Services.Get<ProjectService>().ChangeLogin(null);
                    workItem.RootWorkItem.Services.Get<SymbolLibService>().ChangeLogin(null);
                    workItem.RootWorkItem.Services.Get<UserService>().ChangeLogin(null);
                }

                // The servers view gets the new context or null, whichever branch ran.
                this.registeredServersView.AppContext = appContext;

                if (appContext != null)
                {
                    // label status 
                    this.userStatusLabel.Text = appContext.ToString();

                    // Raised only after the state and services already hold the new context.
                    this.FireLoginChangedEvent(appContext);

                    // Change menu option
                    this.fileDoLoginMenuItem.Text = "Abmelden";
                }
                else
                {
                    // label status 
                    userStatusLabel.Text = "nicht angemeldet";

                    // Also reached after a cancelled login dialog, not only after a logout.
                    this.FireAfterLogout();

                    // Change menu option
                    this.fileDoLoginMenuItem.Text = "Anmelden...";
                }
            }
            catch (Exception ex)
            {
                // Any failure during version check, login or logout only shows a warning; state
                // already changed before the failure stays as it is.
                MessageBox.Show(this, ex.Message, Settings.Default.MainForm_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The designer also binds SplitterDistance to Settings.SplitterX; this writes the file
        /// only when the value differs, e.g. moving from 200 to 250 saves 250 while a drop back
        /// onto 250 saves nothing.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (Settings.Default.SplitterX != e.SplitX)
            {
                Settings.Default.SplitterX = e.SplitX;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// The export entries map to the two flags: full data passes both true, symbol library data
        /// only the first, project data only the second.
        /// </summary>
        private void sqlServicesExportFullDataMenuItem_Click(object sender, EventArgs e)
        {
            exportData(true, true);
        }

        private void sqlServicesExportSymbolLibDataMenuItem_Click(object sender, EventArgs e)
        {
            exportData(true, false);
        }

        private void sqlServicesExportProjectDataMenuItem_Click(object sender, EventArgs e)
        {
            exportData(false, true);
        }

        /// <summary>
        /// The finally block resets the cursor and disposes the connection dialog if one was
        /// created.
        /// </summary>
        private void exportData(bool exportSymbolLibData, bool exportProjectData)
        {
            QueryConnectionForm queryConnectionForm = null;

            try
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;

                if (queryConnectionForm != null)
                    queryConnectionForm.Dispose();
            }
        }

        /// <summary>
        /// Relays the view's own event to the global broker topic.
        /// </summary>
        private void registeredServersView_RegisteredServerAdded(object sender, RegisteredServer server)
        {
            this.FireRegisteredServerAdded(server);
        }

        /// <summary>
        /// Reuses the toolbar button's handler, so menu and button persist and apply the flag the
        /// same way.
        /// </summary>
        private void showRegisteredServersMenuItem_Click(object sender, EventArgs e)
        {
            this.showRegisteredServersButton.PerformClick();
        }

        /// <summary>
        /// Relays deletions from the view to the global broker topic.
        /// </summary>
        private void registeredServersView_RegisteredServerDeleted(object sender, RegisteredServer server)
        {
            this.FireRegisteredServerDeleted(server);
        }

        private void configuationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showConfig();
        }

        private void helpInfoAboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showInfoAbout();
        }

        /// <summary>
        /// ShellClosing subscribers can cancel; settings such as tool strip locations and splitter
        /// position are saved only when the close goes ahead.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.FireShellClosing(e);

            if (!e.Cancel)
            {
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Creates users, then roles, then role memberships, in that order.
        /// </summary>
        private static void configDefaultSecurity()
        {
            SecurityManager.CreateDefaultUsers();
            SecurityManager.CreateDefaultRoles();
            SecurityManager.CreateDefaultRoleMembership();
        }

        /// <summary>
        /// Launches the configuration console with the config file name as its argument; if the
        /// start fails, the error is shown and logged with id 99.
        /// </summary>
        private void showConfig()
        {
            try
            {
                Process processStart = new Process();
                processStart.StartInfo.FileName = "Microsoft.Practices.EnterpriseLibrary.Configuration.Console.exe";
                processStart.StartInfo.Arguments = "Kbr.VisualEnergy4.UI.Shell.exe.config";

                Process.Start(processStart.StartInfo);
            }
            catch(Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.LogEntry(99, ex.ToString(), LogCategories.Data, TraceEventType.Error);
            }
        }

        private void showInfoAbout()
        {
            using (AboutBox aboutForm = new AboutBox())
            {
                aboutForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Sets the stretching label in the middle of the status strip.
        /// </summary>
        public void SetStatusText(string statusText)
        {
            this.mainStatusLabel.Text = statusText;
        }

        /// <summary>
        /// Prefixes the configured application title, e.g. a title "Shell" and text "Project" give
        /// "Shell - Project".
        /// </summary>
        public void SetApplicationText(string applicationText)
        {
            this.Text = Settings.Default.MainForm_Text + " - " + applicationText;
        }

        /// <summary>
        /// The Edit menu entry, the tab context menu entry and the close link all end in
        /// closeActiveSmartPart.
        /// </summary>
        private void closeMenuItem_Click(object sender, EventArgs e)
        {
            closeActiveSmartPart();
        }

        private void closeAllMenuItem_Click(object sender, EventArgs e)
        {
            closeAllSmartParts();
        }

        private void closeTabMenuItem_Click(object sender, EventArgs e)
        {
            closeActiveSmartPart();
        }

        private void closeAllTabsMenuItem_Click(object sender, EventArgs e)
        {
            closeAllSmartParts();
        }

        /// <summary>
        /// Offered from the tab context menu only; its text is set to name the selected tab when
        /// the menu opens.
        /// </summary>
        private void closeAllInactiveSmartPartsMenuItem_Click(object sender, EventArgs e)
        {
            closeAllInactiveSmartParts();
        }

        private void tabWorkspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
            updateUI();
        }

        /// <summary>
        /// Focuses the active part only when it is a Control, since smart parts are plain objects
        /// to the workspace.
        /// </summary>
        private void tabWorkspace_SmartPartActivated(object sender, WorkspaceEventArgs e)
        {
            updateUI();

            if (tabWorkspace.ActiveSmartPart is Control)
            {
                (tabWorkspace.ActiveSmartPart as Control).Focus();
            }
        }

        private void sideWorkspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
        }

        /// <summary>
        /// Moves keyboard focus into the newly active side smart part when it is a Control.
        /// </summary>
        private void sideWorkspace_SmartPartActivated(object sender, WorkspaceEventArgs e)
        {
            if (sideWorkspace.ActiveSmartPart is Control)
            {
                (sideWorkspace.ActiveSmartPart as Control).Focus();
            }
        }

        /// <summary>
        /// Copies the non-active parts into a list first, because closing removes entries from
        /// SmartParts while the loop runs.
        /// </summary>
        private void closeAllInactiveSmartParts()
        {
            List<Control> smartParts = new List<Control>();
            for (int i = 0; i < tabWorkspace.SmartParts.Count; i++)
            {
                if (!tabWorkspace.SmartParts[i].Equals(tabWorkspace.ActiveSmartPart))
                    smartParts.Add(tabWorkspace.SmartParts[i] as Control);
            }

            foreach (Control smartPart in smartParts)
            {
                tabWorkspace.Close(smartPart);

                // A closing handler can cancel, leaving the part in SmartParts; only parts that
                // really left are disposed.
                if (!tabWorkspace.SmartParts.Contains(smartPart))
                {
                    smartPart.Dispose();
                }
            }

            smartParts.Clear();
            // Refreshes the commands after the last close, since the closing event fired with the
            // old counts.
            this.updateUI();
        }

        /// <summary>
        /// Same two-step pattern as closeAllInactiveSmartParts, including the active part.
        /// </summary>
        private void closeAllSmartParts()
        {
            List<Control> smartParts = new List<Control>();
            for (int i = 0; i < tabWorkspace.SmartParts.Count; i++)
            {
                smartParts.Add(tabWorkspace.SmartParts[i] as Control);
            }

            foreach (Control smartPart in smartParts)
            {
                tabWorkspace.Close(smartPart);

                if (!tabWorkspace.SmartParts.Contains(smartPart))
                {
                    smartPart.Dispose();
                }
            }

            smartParts.Clear();
            this.updateUI();
        }

        /// <summary>
        /// Returns at once when no content part is active, so the close commands are harmless with
        /// no tabs open.
        /// </summary>
        private void closeActiveSmartPart()
        {
            Control activeSmartPart = tabWorkspace.ActiveSmartPart as Control;

            if (activeSmartPart == null)
                return;

            tabWorkspace.Close(activeSmartPart);

            // A cancelled close leaves the part open and undisposed.
            if (!tabWorkspace.SmartParts.Contains(activeSmartPart))
            {
                activeSmartPart.Dispose();
            }

            this.updateUI();
        }

        /// <summary>
        /// Derives the close commands from the content workspace: with one tab, Close and Close All
        /// are enabled while Close All Inactive stays disabled, which needs at least two.
        /// </summary>
        private void updateUI()
        {
            this.closeMenuItem.Enabled = (tabWorkspace.ActiveSmartPart != null);
            this.closeTabMenuItem.Enabled = (tabWorkspace.ActiveSmartPart != null);
            this.closeActvieTabLinkLabel.Visible = (tabWorkspace.ActiveSmartPart != null);
            this.closeAllMenuItem.Enabled = (tabWorkspace.SmartParts.Count > 0);
            this.closeAllTabsMenuItem.Enabled = (tabWorkspace.SmartParts.Count > 0);
            this.closeAllInactiveSmartPartsMenuItem.Enabled = (tabWorkspace.SmartParts.Count > 1);

            this.tabWorkspaceContextMenuSeparator1.Visible = (tabWorkspace.SmartParts.Count > 0);

            // The content area is hidden whenever it holds no smart parts.
            tabWorkspace.Visible = (tabWorkspace.SmartParts.Count > 0);

            // With the last tab gone, focus goes back to the active side smart part so the
            // keyboard stays usable.
            if (tabWorkspace.SmartParts.Count == 0)
            {
                if (sideWorkspace.ActiveSmartPart is Control)
                {
                    (sideWorkspace.ActiveSmartPart as Control).Focus();
                }
            }
        }

        /// <summary>
        /// Adjusts the tab context menu just before it opens: the close-all entries appear only
        /// with a selected tab and more than one smart part, and the close entry names and pictures
        /// the selected tab.
        /// </summary>
        private void tabWorkspaceContextMenu_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                if ((tabWorkspace.SelectedTab != null) && (tabWorkspace.SmartParts.Count > 1))
                {
                    this.tabWorkspaceContextMenuSeparator1.Visible = true;
                    this.closeAllTabsMenuItem.Visible = true;
                    this.closeAllInactiveSmartPartsMenuItem.Visible = true;
                    this.closeAllInactiveSmartPartsMenuItem.Text = string.Format("Alle ausser '{0}' schliessen", tabWorkspace.SelectedTab.Text);
                }
                else
                {
                    this.tabWorkspaceContextMenuSeparator1.Visible = false;
                    this.closeAllTabsMenuItem.Visible = false;
                    this.closeAllInactiveSmartPartsMenuItem.Visible = false;
                }

                if (tabWorkspace.SelectedTab != null)
                {
                    this.closeTabMenuItem.Text = string.Format("'{0}' schliessen", tabWorkspace.SelectedTab.Text);
                    // The previous image is disposed before a new one is assigned, so repeated
                    // openings do not keep older images alive.
                    if (this.closeTabMenuItem.Image != null)
                        this.closeTabMenuItem.Image.Dispose();

                    // The image is looked up by the selected tab's ImageKey in the image list
                    // shared with both workspaces.
                    this.closeTabMenuItem.Image = this.tabWorkspaceImageList.Images[tabWorkspace.SelectedTab.ImageKey];
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A right click does not select a tab on its own, so this selects the tab under the
        /// pointer, which the context menu then acts on.
        /// </summary>
        private void tabWorkspace_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            for (int i = 0; i < tabWorkspace.TabCount; i++)
            {
                // Stops at the first tab whose rectangle holds the click; a click outside every
                // tab leaves the selection unchanged.
                if (tabWorkspace.GetTabRect(i).Contains(e.Location))
                {
                    tabWorkspace.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// The link is visible only while a content smart part is active, as set in updateUI.
        /// </summary>
        private void closeActvieTabLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            closeActiveSmartPart();
        }
    }
}
