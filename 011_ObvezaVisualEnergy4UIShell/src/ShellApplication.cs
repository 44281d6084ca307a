/*
 * Starts the shell form, registers the root work item's services, extension sites, window
 * workspace and command invokers, and then acts as the shell extension service through which other
 * code adds toolstrip items, sets status and title text, shows smart parts and sets tab icons.
 * Setup runs in a fixed order: the named extension sites are registered before the configured menu
 * items are loaded into them. Every added item and every workspace is found by a string name on
 * RootWorkItem. An unhandled exception is shown in a message box with its whole inner-exception
 * chain, and then the process exits.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.WinForms.Controls;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using System.Reflection;
using System.Diagnostics;

namespace Obveza.VisualEnergy4.UI.Shell
{
    internal class ShellApplication : FormShellApplication<WorkItem, MainForm>, IShellExtensionService
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features
        /// such as the clipboard and common dialogs.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            //Handle settings for user from client to client
            string CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            if (Properties.Settings.Default.ApplicationVersion != CurrentVersion)
            {
                //Upgrade settings
                Properties.Settings.Default.Upgrade();
                //Set new version to prevent upgrade on every startup
                Properties.Settings.Default.ApplicationVersion = CurrentVersion;
            }

            // Run passes control to the framework, which calls AddServices and AfterShellCreated
            // below and then runs the message loop of MainForm.
            new ShellApplication().Run();
        }

        /// <summary>
        /// Services added to RootWorkItem can be obtained by type by child work items and modules.
        /// The base call runs first so that the framework's own services exist before these six are
        /// built by AddNew.
        /// </summary>
        protected override void AddServices()
        {
            ////// Add services
            base.AddServices();
            ////// Symbol library service
            RootWorkItem.Services.AddNew<Obveza.VisualEnergy4.UI.Shell.Services.SymbolLibService>();
            ////// Project Service
            RootWorkItem.Services.AddNew<Obveza.VisualEnergy4.UI.Shell.Services.ProjectService>();
            ////// Automation Service
            RootWorkItem.Services.AddNew<Obveza.VisualEnergy4.UI.Shell.Services.AutomationService>();
            RootWorkItem.Services.AddNew<Obveza.VisualEnergy4.UI.Shell.Services.CommunicationService>();
            RootWorkItem.Services.AddNew<Obveza.VisualEnergy4.UI.Shell.Services.LicenseService>();
            RootWorkItem.Services.AddNew<Obveza.VisualEnergy4.UI.Shell.Services.UserService>();
        }

        protected override void AfterShellCreated()
        {
            base.AfterShellCreated();

            ////// Register extension sites
            RootWorkItem.UIExtensionSites.RegisterSite(Obveza.VisualEnergy4.UI.Library.ExtensionSiteNames.MAINMENU
                , Shell.mainMenuStrip);
            // Each call maps a constant site name to a strip or an item collection. The
            // AddToolStrip methods and UIElementBuilder add items only by these names, so a site
            // must be registered before anything is added to it.
            RootWorkItem.UIExtensionSites.RegisterSite(Obveza.VisualEnergy4.UI.Library.ExtensionSiteNames.MAINSTATUS
                , Shell.mainStatusStrip);
            RootWorkItem.UIExtensionSites.RegisterSite(Obveza.VisualEnergy4.UI.Library.ExtensionSiteNames.MAINTOOLSTRIP
                , Shell.mainToolStrip);
            RootWorkItem.UIExtensionSites.RegisterSite(Obveza.VisualEnergy4.UI.Library.ExtensionSiteNames.MODULESTOOLSTRIP
                , Shell.modulesToolStrip);
            // Here the site is a drop-down item collection rather than a strip, so items added to
            // it appear as entries of that submenu or split button.
            RootWorkItem.UIExtensionSites.RegisterSite(Obveza.VisualEnergy4.UI.Library.ExtensionSiteNames.FILEADDDROPDOWN
                , Shell.fileNewMenuItem.DropDownItems);
            RootWorkItem.UIExtensionSites.RegisterSite(Obveza.VisualEnergy4.UI.Library.ExtensionSiteNames.ADDBUTTONDROPDOWN
                , Shell.newButton.DropDownItems);
            RootWorkItem.UIExtensionSites.RegisterSite(Obveza.VisualEnergy4.UI.Library.ExtensionSiteNames.VIEWMENUDROPDOWN
                , Shell.viewMenuItem.DropDownItems);

            // The server tree view is stored as a named item rather than a site, so other code can
            // fetch it from RootWorkItem.Items by this key.
            RootWorkItem.Items.Add(Shell.registeredServersView.serverTreeView, Obveza.VisualEnergy4.UI.Library.ExtensionSiteNames.SERVERTREEVIEW);

            ////// Create window workspace
            WindowWorkspace windowWorkspace = new WindowWorkspace(Shell);
            // ShowInWorkspace finds this window workspace by this name; it shows smart parts in
            // separate windows owned by the shell form.
            RootWorkItem.Workspaces.Add(windowWorkspace, Obveza.VisualEnergy4.UI.Library.WorkspaceNames.WINDOWWORKSPACE);

            ////// register workspace events
            Shell.ContentWorkspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(contentWorkspace_SmartPartClosing);
            Shell.ContentWorkspace.SmartPartActivated += new EventHandler<WorkspaceEventArgs>(contentWorkspace_SmartPartActivated);
            Shell.SideWorkspace.SmartPartClosing += new EventHandler<WorkspaceCancelEventArgs>(sideWorkspace_SmartPartClosing);
            Shell.SideWorkspace.SmartPartActivated += new EventHandler<WorkspaceEventArgs>(sideWorkspace_SmartPartActivated);

            //// Register Shell Extension
            RootWorkItem.Services.Add<IShellExtensionService>(this);

            //// Create commands
            CreateCommands();

            //// Menu items of the "shellitems" config section, now that their sites exist
            UIElementBuilder.LoadFromConfig(RootWorkItem, Shell.mainMenuStrip);

        }

        private void contentWorkspace_SmartPartActivated(object sender, WorkspaceEventArgs e)
        {
        }

        private void contentWorkspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
        }

        private void sideWorkspace_SmartPartActivated(object sender, WorkspaceEventArgs e)
        {
        }

        private void sideWorkspace_SmartPartClosing(object sender, WorkspaceCancelEventArgs e)
        {
        }

        /// <summary>
        /// Binds each toolbar button and its matching menu item to one named command, so clicking
        /// either runs the same command handlers.
        /// </summary>
        private void CreateCommands()
        {
            RootWorkItem.Commands["New"].AddInvoker(Shell.newButton, "Click");
            RootWorkItem.Commands["New"].AddInvoker(Shell.fileNewMenuItem, "Click");

            RootWorkItem.Commands["Open"].AddInvoker(Shell.openButton, "Click");
            RootWorkItem.Commands["Open"].AddInvoker(Shell.fileOpenMenuItem, "Click");

            RootWorkItem.Commands["Save"].AddInvoker(Shell.saveButton, "Click");
            RootWorkItem.Commands["Save"].AddInvoker(Shell.fileSaveMenuItem, "Click");

            RootWorkItem.Commands["SaveAs"].AddInvoker(Shell.fileSaveAsMenuItem, "Click");

            RootWorkItem.Commands["SaveAll"].AddInvoker(Shell.fileSaveAllMenuItem, "Click");
            RootWorkItem.Commands["SaveAll"].AddInvoker(Shell.saveAllButton, "Click");

            RootWorkItem.Commands["Print"].AddInvoker(Shell.filePrintMenuItem, "Click");
            RootWorkItem.Commands["Print"].AddInvoker(Shell.printButton, "Click");

            RootWorkItem.Commands["PrintPreview"].AddInvoker(Shell.filePrintPreviewMenuItem, "Click");
            RootWorkItem.Commands["PrintPreview"].AddInvoker(Shell.printPreviewButton, "Click");

            RootWorkItem.Commands["PageSetup"].AddInvoker(Shell.filePrintSetupPageMenuItem, "Click");
            RootWorkItem.Commands["PageSetup"].AddInvoker(Shell.pageSetupButton, "Click");

            RootWorkItem.Commands["Undo"].AddInvoker(Shell.undoButton, "Click");
            RootWorkItem.Commands["Undo"].AddInvoker(Shell.editUndoMenuItem, "Click");

            RootWorkItem.Commands["Redo"].AddInvoker(Shell.redoButton, "Click");
            RootWorkItem.Commands["Redo"].AddInvoker(Shell.editRedoMenuItem, "Click");

            RootWorkItem.Commands["Cut"].AddInvoker(Shell.cutButton, "Click");
            RootWorkItem.Commands["Cut"].AddInvoker(Shell.editCutMenuItem, "Click");

            RootWorkItem.Commands["Copy"].AddInvoker(Shell.copyButton, "Click");
            RootWorkItem.Commands["Copy"].AddInvoker(Shell.editCopyMenuItem, "Click");

            RootWorkItem.Commands["Paste"].AddInvoker(Shell.pasteButton, "Click");
            RootWorkItem.Commands["Paste"].AddInvoker(Shell.editPasteMenuItem, "Click");

            RootWorkItem.Commands["Delete"].AddInvoker(Shell.deleteButton, "Click");
            RootWorkItem.Commands["Delete"].AddInvoker(Shell.editDeleteMenuItem, "Click");

            RootWorkItem.Commands["SelectAll"].AddInvoker(Shell.editSelectAllMenuItem, "Click");

            RootWorkItem.Commands["ContextHelp"].AddInvoker(Shell.helpButton, "Click");
            RootWorkItem.Commands["ContextHelp"].AddInvoker(Shell.helpMenuItem, "Click");

            RootWorkItem.Commands["Rename"].AddInvoker(Shell.editRenameMenuItem, "Click");

            RootWorkItem.Commands["Edit"].AddInvoker(Shell.editEditMenuItem, "Click");

            RootWorkItem.Commands["Help"].AddInvoker(Shell.helpButton, "Click");
            RootWorkItem.Commands["Help"].AddInvoker(Shell.helpMenuItem, "Click");
        }

        /// <summary>
        /// Called for exceptions that reach the application unhandled. Whether or not details are
        /// available, the process ends with exit code 0 after the message box closes.
        /// </summary>
        public override void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, and a thrown object that isn't an Exception
            // becomes null here and takes the generic message branch.
            Exception ex = e.ExceptionObject as Exception;
            if (ex != null)
            {
                MessageBox.Show(BuildExceptionString(ex));
            }
            else
            {
                MessageBox.Show("An Exception has occured, unable to get details");
            }

            System.Environment.Exit(0);
        }

        /// <summary>
        /// Builds the text for the message box. For example, an exception wrapping one inner
        /// exception yields the outer message and stack trace, then an " InnerException " header
        /// line, then the inner message and stack trace.
        /// </summary>
        private string BuildExceptionString(Exception exception)
        {
            string message = string.Empty;

            message = exception.Message + System.Environment.NewLine + exception.StackTrace;

            // Moves down one level per pass, so every inner exception is appended in order from
            // outermost to innermost, and the loop stops at the first exception with no inner
            // exception.
            while (exception.InnerException != null)
            {
                message += BuildInnerExceptionString(exception.InnerException);
                exception = exception.InnerException;
            }

            return message;
        }

        /// <summary>
        /// Makes one block for a single exception: a newline, the header, and then its message and
        /// stack trace on separate lines.
        /// </summary>
        private string BuildInnerExceptionString(Exception innerException)
        {
            string message = string.Empty;

            message = System.Environment.NewLine + " InnerException ";
            message = message + System.Environment.NewLine + innerException.Message + System.Environment.NewLine + innerException.StackTrace;

            return message;
        }
    

        /// <summary>
        /// Add tool strip menuitem, also register for commands and adds it to the specified extensionsite
        /// </summary>
        /// <param name="name"></param>
        /// <param name="icon"></param>
        /// <param name="extensionSiteName"></param>
        /// <param name="commandName">If null then the created menu item will not be connected to any commands</param>
        /// <returns>The created Toolstrip menu item</returns>
        public ToolStripMenuItem AddToolStripMenuItem(string name, Image icon, string extensionSiteName, string commandName)
        {
            // Magenta pixels in the icon are drawn as transparent; this holds for all three
            // AddToolStrip methods.
            ToolStripMenuItem menuItem = new ToolStripMenuItem(name, icon);
            menuItem.ImageTransparentColor = Color.Magenta;
            // extensionSiteName must be a site registered in AfterShellCreated, in
            // UIElementBuilder or elsewhere.
            RootWorkItem.UIExtensionSites[extensionSiteName].Add<ToolStripMenuItem>(menuItem);
            // A null or empty command name leaves the item with no invoker, so clicking it runs no
            // command.
            if (!string.IsNullOrEmpty(commandName))
            {
                RootWorkItem.Commands[commandName].AddInvoker(menuItem, "Click");
            }

            return menuItem;
        }

        public void AddToolStripButton(string name, Image icon, string extensionSiteName, string commandName)
        {
            // With no icon the button shows its text; with an icon it shows only the image, with
            // no text.
            AddToolStripButton(name, icon, extensionSiteName, commandName, icon == null ? System.Windows.Forms.ToolStripItemDisplayStyle.Text : System.Windows.Forms.ToolStripItemDisplayStyle.Image);
        }

        public void AddToolStripButton(string name, Image icon, string extensionSiteName, string commandName, ToolStripItemDisplayStyle displayStyle)
        {
            ToolStripButton button = new ToolStripButton(name, icon);
            button.ImageTransparentColor = Color.Magenta;
            button.DisplayStyle = displayStyle;

            RootWorkItem.UIExtensionSites[extensionSiteName].Add<ToolStripButton>(button);
            if (!string.IsNullOrEmpty(commandName))
            {
                RootWorkItem.Commands[commandName].AddInvoker(button, "Click");
            }
        }

        public void AddToolStripLinkLabel(string name, Image icon, string extensionSiteName, string commandName)
        {
            // The label is given the same click-to-command wiring as a button, but it is drawn as
            // a hyperlink that is underlined on hover.
            ToolStripLabel label = new ToolStripLabel(name, icon);
            label.ImageTransparentColor = Color.Magenta;
            label.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            label.IsLink = true;
            RootWorkItem.UIExtensionSites[extensionSiteName].Add<ToolStripLabel>(label);

            if (!string.IsNullOrEmpty(commandName))
            {
                RootWorkItem.Commands[commandName].AddInvoker(label, "Click");
            }
        }

        /// <summary>
        /// Passes the text straight on to the shell form; SetApplicationText below works the same
        /// way.
        /// </summary>
        public void SetStatusText(string statusNext)
        {
            Shell.SetStatusText(statusNext);
        }

        public void SetApplicationText(string applicationText)
        {
            Shell.SetApplicationText(applicationText);
        }

        /// <summary>
        /// Maps each workspace type onto one of the three named workspaces. Side and Toolbox go to
        /// the side workspace, and Window, Modal, Dialog, Floating and Page all go to the window
        /// workspace.
        /// </summary>
        public void ShowInWorkspace(Control smartPart, Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType shellWorkspaceType)
        {
            switch (shellWorkspaceType)
            {
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.SideWorkspace:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Side:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Toolbox:
                    RootWorkItem.Workspaces[Obveza.VisualEnergy4.UI.Library.WorkspaceNames.SIDEWORKSPACE].Show(smartPart);
                    break;
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.ContentWorkspace:
                    RootWorkItem.Workspaces[Obveza.VisualEnergy4.UI.Library.WorkspaceNames.CONTENTWORKSPACE].Show(smartPart);
                    break;
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.WindowWorkspace:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Window:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Modal:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Dialog:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Floating:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Page:
                    RootWorkItem.Workspaces[Obveza.VisualEnergy4.UI.Library.WorkspaceNames.WINDOWWORKSPACE].Show(smartPart);
                    break;
                // Any other value shows nothing and throws nothing, so the smart part is left
                // undisplayed.
                default:
                    break;
            }
        }

        /// <summary>
        /// The same mapping as the overload above, but the smart part info is passed on to the
        /// workspace along with the control.
        /// </summary>
        public void ShowInWorkspace(Control smartPart, ISmartPartInfo smartPartInfo, Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType shellWorkspaceType)
        {
            switch (shellWorkspaceType)
            {
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.SideWorkspace:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Side:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Toolbox:
                    RootWorkItem.Workspaces[Obveza.VisualEnergy4.UI.Library.WorkspaceNames.SIDEWORKSPACE].Show(smartPart, smartPartInfo);
                    break;
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.ContentWorkspace:
                    RootWorkItem.Workspaces[Obveza.VisualEnergy4.UI.Library.WorkspaceNames.CONTENTWORKSPACE].Show(smartPart, smartPartInfo);
                    break;
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.WindowWorkspace:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Window:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Modal:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Dialog:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Floating:
                case Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Page:
                    RootWorkItem.Workspaces[Obveza.VisualEnergy4.UI.Library.WorkspaceNames.WINDOWWORKSPACE].Show(smartPart, smartPartInfo);
                    break;
                default:
                    break;
            }
        }

        public void ApplyTabSmartPartInfo(Control smartPart, TabSmartPartInfo smartPartInfo)
        {
            // If the content workspace is missing or isn't a TabWorkspace, the cast gives null and
            // the call does nothing.
            TabWorkspace tabWorkspace = RootWorkItem.Workspaces[Obveza.VisualEnergy4.UI.Library.WorkspaceNames.CONTENTWORKSPACE] as TabWorkspace;
            if (tabWorkspace != null)
            {
                tabWorkspace.ApplySmartPartInfo(smartPart, smartPartInfo);
            }
        }

        public void SetTabIcon(Control smartPart, string imageKey, Image image)
        {
            SetTabIcon(smartPart, Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.ContentWorkspace, imageKey, image);
        }

        public void SetTabIcon(Control smartPart, Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType shellWorkspaceType, string imageKey, Image image)
        {
            // Only the content and side workspaces have tab icons. For any other workspace type
            // the method returns without doing anything.
            if (shellWorkspaceType == Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.ContentWorkspace)
            {
                TabWorkspace tabWorkspace = RootWorkItem.Workspaces[Obveza.VisualEnergy4.UI.Library.WorkspaceNames.CONTENTWORKSPACE] as TabWorkspace;
                if (tabWorkspace != null)
                {
                    // Pages are looked up by the smart part control; a control that isn't shown in
                    // this workspace gives no page, and the method returns quietly.
                    TabPage page = tabWorkspace.Pages[smartPart];

                    if (page == null)
                        return;

                    // Both workspaces share one image list keyed by imageKey. If the key is
                    // already there, the image passed in is ignored and the first image stored
                    // under that key is kept.
                    if (!Shell.tabWorkspaceImageList.Images.ContainsKey(imageKey))
                    {
                        Shell.tabWorkspaceImageList.Images.Add(imageKey, image);
                    }
                    // TabPage takes the image by key, so no index lookup is needed in this branch.
                    page.ImageKey = imageKey;
                }
            }
            else if (shellWorkspaceType == Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.SideWorkspace || shellWorkspaceType == Obveza.VisualEnergy4.UI.Library.Interfaces.ShellWorkspaceType.Side)
            {
                // The side workspace is cast to KbrTabWorkspace rather than TabWorkspace; if it is
                // some other type, the call does nothing.
                KbrTabWorkspace tabWorkspace = RootWorkItem.Workspaces[Obveza.VisualEnergy4.UI.Library.WorkspaceNames.SIDEWORKSPACE] as KbrTabWorkspace;
                if (tabWorkspace != null)
                {
                    ObvezaTabPage page = tabWorkspace.Pages[smartPart];

                    if (page == null)
                        return;

                    if (!Shell.tabWorkspaceImageList.Images.ContainsKey(imageKey))
                    {
                        Shell.tabWorkspaceImageList.Images.Add(imageKey, image);
                    }
                    // ObvezaTabPage is given an index rather than a key, so the index is looked
                    // up after the image has been added.
                    page.ImageIndex = Shell.tabWorkspaceImageList.Images.IndexOfKey(imageKey);
                }
            }

        }
    }
}
