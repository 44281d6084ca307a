/*
 * A WinForms control that lists registered servers in a tree under four fixed category nodes and
 * lets the user add or remove them. Setting AppContext builds a ProjectManager, and showServers
 * then rebuilds the whole tree from it. Every registered server goes under the communication
 * category, with an icon chosen from the state of its Windows service on the server's machine.
 * Adding and removing go through a dialog, save through ProjectManager, rebuild the tree and then
 * raise RegisteredServerAdded or RegisteredServerDeleted. Each selection change, and each opening
 * of the context menu, re-enables only the toolbar and menu items that fit the selected node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Application.SqlLibrary;
using Obveza.VisualEnergy4.Definitions.Remoting;
using Obveza.VisualEnergy4.Definitions.Logging;

namespace Obveza.VisualEnergy4.UI.Shell
{
    public class RegisteredServersView : UserControl
    {
        /// <summary>
        /// Handler type for RegisteredServerAdded; it receives the server built from the
        /// registration dialog.
        /// </summary>
        public delegate void RegisteredServerAddedHandler(object sender, RegisteredServer server);
        /// <summary>
        /// Raised by addCommunicationServer after addServer has returned, once the dialog was
        /// closed with OK.
        /// </summary>
        public event RegisteredServerAddedHandler RegisteredServerAdded;
        /// <summary>
        /// Subscribers are called on the calling thread, which here is the UI thread. With no
        /// subscribers nothing happens.
        /// </summary>
        private void FireOnRegisteredServerAdded(RegisteredServer server)
        {
            if (this.RegisteredServerAdded != null)
            {
                this.RegisteredServerAdded(this, server);

            }
        }

        /// <summary>
        /// Handler type for RegisteredServerDeleted; it receives the server taken from the selected
        /// node's Tag.
        /// </summary>
        public delegate void RegisteredServerDeletedHandler(object sender, RegisteredServer server);
        /// <summary>
        /// Raised by removeServer() after the user confirmed and removeServer(RegisteredServer) has
        /// returned.
        /// </summary>
        public event RegisteredServerDeletedHandler RegisteredServerDeleted;
        private void FireOnRegisteredServerDeleted(RegisteredServer server)
        {
            if (this.RegisteredServerDeleted != null)
            {
                this.RegisteredServerDeleted(this, server);
            }
        }


        /// <summary>
        /// The four category nodes are created again on every showServers call, so these fields
        /// always point at the current tree's roots. setButtonAndMenuItemStates reads them, so they
        /// must not be null when it runs.
        /// </summary>
        TreeNode automationServersNode;
        TreeNode commServersNode;
        TreeNode dataServersNode;
        TreeNode licenceServersNode;
        /// <summary>
        /// Stays null until AppContext is set to a non-null value; while it is null the tree shows
        /// only the empty categories.
        /// </summary>
        ProjectManager projectManager;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripButton removeServerButton;
        private System.Windows.Forms.ToolStripButton refreshButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        internal System.Windows.Forms.TreeView serverTreeView;
        /// <summary>
        /// A single controller that is pointed at each server's machine and service in turn while
        /// the tree is built.
        /// </summary>
        private System.ServiceProcess.ServiceController serviceController;
        private System.Windows.Forms.ContextMenuStrip treeViewContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addDataServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addAutomationServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addCommunicationServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addLicenseServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem removeServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton addServerDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem addDataServerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addAutomationServerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addCommunicationServerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addLicenceServerMenuItem;

        /// <summary>
        /// The order matters: InitializeComponent creates the tree view, showServers creates the
        /// category nodes, and only then can setButtonAndMenuItemStates read them. No AppContext
        /// exists yet, so the first tree holds only the four empty categories.
        /// </summary>
        public RegisteredServersView()
        {
            InitializeComponent();
            showServers();
            setButtonAndMenuItemStates();
        }

        /// <summary>
        /// Set a new AppContext to be used by this View.
        /// </summary>
        public IAppContext AppContext
        {
            // Write-only. Setting null drops the manager, and the tree then falls back to its
            // empty categories; any other value creates a new ProjectManager. The tree is rebuilt
            // in both cases.
            set
            {
                if (value == null)
                    projectManager = null;
                else
                    projectManager = new ProjectManager(value);
                showServers();
            }
        }

        /// <summary>
        /// Collect the Registered Servers from the Database and display them in a
        /// tree view.
        /// </summary>
        private void showServers()
        {
            // Clearing first means each rebuild starts from an empty tree, so servers never appear
            // twice.
            this.serverTreeView.Nodes.Clear();

            // The node keys ("data", "comm", …) and the German captions are fixed here. The image
            // keys must match the names given to the image list in InitializeComponent.
            this.dataServersNode = this.serverTreeView.Nodes.Add("data", "Datenserver");
            this.dataServersNode.ImageKey = "DataServer";
            this.dataServersNode.SelectedImageKey = this.dataServersNode.ImageKey;

            this.automationServersNode = this.serverTreeView.Nodes.Add("automation", "Automationsserver");
            this.automationServersNode.ImageKey = "AutomationServer";
            this.automationServersNode.SelectedImageKey = this.automationServersNode.ImageKey;

            this.commServersNode = this.serverTreeView.Nodes.Add("comm", "Kommunikationsserver");
            this.commServersNode.ImageKey = "CommServer";
            this.commServersNode.SelectedImageKey = this.commServersNode.ImageKey;

            this.licenceServersNode = this.serverTreeView.Nodes.Add("licence", "Lizenzserver");
            this.licenceServersNode.ImageKey = "LicenceServer";
            this.licenceServersNode.SelectedImageKey = this.licenceServersNode.ImageKey;

            // Without a manager there is nothing to load, and the categories stay collapsed.
            if (this.projectManager == null)
                return;


            foreach (RegisteredServer server in this.projectManager.GetRegisteredServers())
            {
                // All servers go under the communication category, keyed by ServerName. The Tag
                // holds the RegisteredServer, which is how isRegisteredServer and
                // getRegisteredServer tell server nodes apart from category nodes.
                TreeNode node = this.commServersNode.Nodes.Add(server.ServerName, server.DisplayName);
                node.Tag = server;
                // For example, DisplayName "Main" and ServerName "srv1" give the tooltip "Main
                // (srv1)".
                node.ToolTipText = server.DisplayName + " (" + server.ServerName + ")";

                try
                {
                    // Both properties are set again for each server because the one controller is
                    // shared. Reading Status then asks the service on that machine for its state.
                    serviceController.MachineName = server.MachineName;
                    serviceController.ServiceName = RegisteredServer.ServiceName;
                    serverTreeView.ShowNodeToolTips = true;
                    // Only Paused, Running and Stopped get their own icons. All pending states,
                    // and any other value, show the unknown icon.
                    switch (this.serviceController.Status)
                    {
                        case System.ServiceProcess.ServiceControllerStatus.ContinuePending:
                            node.ImageKey = "ServerStateUnknown";
                            node.SelectedImageKey = "ServerStateUnknown";
                            break;
                        case System.ServiceProcess.ServiceControllerStatus.PausePending:
                            node.ImageKey = "ServerStateUnknown";
                            node.SelectedImageKey = "ServerStateUnknown";
                            break;
                        case System.ServiceProcess.ServiceControllerStatus.Paused:
                            node.ImageKey = "ServerStatePaused";
                            node.SelectedImageKey = "ServerStatePaused";
                            break;
                        case System.ServiceProcess.ServiceControllerStatus.Running:
                            node.ImageKey = "ServerStateRunning";
                            node.SelectedImageKey = "ServerStateRunning";
                            break;
                        case System.ServiceProcess.ServiceControllerStatus.StartPending:
                            node.ImageKey = "ServerStateUnknown";
                            node.SelectedImageKey = "ServerStateUnknown";
                            break;
                        case System.ServiceProcess.ServiceControllerStatus.StopPending:
                            node.ImageKey = "ServerStateUnknown";
                            node.SelectedImageKey = "ServerStateUnknown";
                            break;
                        case System.ServiceProcess.ServiceControllerStatus.Stopped:
                            node.ImageKey = "ServerStateStopped";
                            node.SelectedImageKey = "ServerStateStopped";
                            break;
                        default:
                            node.ImageKey = "ServerStateUnknown";
                            node.SelectedImageKey = "ServerStateUnknown";
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    Obveza.VisualEnergy4.Definitions.Logging.Log.LogEntry(99, ex.ToString(), LogCategories.Error, TraceEventType.Warning);
                    node.ImageKey = "ServerStateUnknown";
                    node.SelectedImageKey = "ServerStateUnknown";
                    node.ToolTipText += Environment.NewLine + ex.Message;
                }
            }

            // Expands each category so a rebuilt tree shows every server without further clicks.
            dataServersNode.Expand();
            commServersNode.Expand();
            licenceServersNode.Expand();
            automationServersNode.Expand();
        }

        /// <summary>
        /// Registers a new Server
        /// </summary>
        /// <param name="server">Server to be registered</param>
        private void addServer(RegisteredServer server)
        {
            // UpdateRegisteredServer saves the server, and the tree is rebuilt so the new node
            // appears. If projectManager is null, the resulting exception is caught here too.
            try
            {
                this.projectManager.UpdateRegisteredServer(server);
                this.showServers();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }

        /// <summary>
        /// Registers a new Server
        /// </summary>
        private void addCommunicationServer()
        {
            try
            {
                // The dialog is prefilled with the local machine name as both machine and display
                // name, and with port 9000. The user can change all three.
                RegisterServerForm form = new RegisterServerForm();
                form.MachineName = Environment.MachineName;
                form.DisplayName = Environment.MachineName;
                form.Port = 9000;
                form.ShowDialog(this);

                // Cancelling the dialog adds nothing and raises no event.
                if (form.DialogResult == DialogResult.OK)
                {
                    RegisteredServer server = new RegisteredServer(form.MachineName,
                                                                   form.DisplayName,
                                                                   form.Port);
                    addServer(server);
                    this.FireOnRegisteredServerAdded(server);
                }
                form.Dispose();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void removeServerButton_Click(object sender, EventArgs e)
        {
            this.removeServer();
        }

        /// <summary>
        /// Acts only when the selected node holds a RegisteredServer in its Tag; category nodes and
        /// an empty selection return silently. Nothing is deleted unless the user answers Yes.
        /// </summary>
        private void removeServer()
        {
            try
            {
                if(!this.isRegisteredServer(this.serverTreeView.SelectedNode))
                    return;

                RegisteredServer server = this.getRegisteredServer(this.serverTreeView.SelectedNode);

                if (MessageBox.Show(this, string.Format("Sind Sie sicher, dass Sie den Registrierten Server '{0}' löschen möchten?", server.DisplayName), "Registrierten Server löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                this.removeServer(server);
                this.FireOnRegisteredServerDeleted(server);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// A null Tag also fails the type test, so category nodes return false.
        /// </summary>
        private bool isRegisteredServer(TreeNode node)
        {
            if (node == null)
                return false;
            if (!(node.Tag is RegisteredServer))
                return false;
            
            return true;
        }

        /// <summary>
        /// Returns null for a null node and for any node whose Tag is not a RegisteredServer, such
        /// as a category node.
        /// </summary>
        private RegisteredServer getRegisteredServer(TreeNode node)
        {
            if (node == null)
                return null;
            return node.Tag as RegisteredServer;
        }

        /// <summary>
        /// Deletes by the server's Guid, then rebuilds the tree. Errors are shown and not rethrown,
        /// so removeServer() still raises RegisteredServerDeleted afterwards.
        /// </summary>
        private void removeServer(RegisteredServer server)
        {
            try
            {
                this.projectManager.DeleteRegisteredServer(server.Guid);
                this.showServers();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        /// <summary>
        /// A manual reload that also reads every service state again.
        /// </summary>
        private void refreshButton_Click(object sender, EventArgs e)
        {
            this.showServers();
        }



        private void serverTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            setButtonAndMenuItemStates();
        }

        /// <summary>
        /// A right-click selects the node under the cursor, or no node if the click misses every
        /// node, so the context menu acts on what was clicked. The selection change fires
        /// AfterSelect, which refreshes the item states.
        /// </summary>
        private void serverTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    break;
                case MouseButtons.Right:
                    TreeViewHitTestInfo info = this.serverTreeView.HitTest(e.Location);
                    this.serverTreeView.SelectedNode = info.Node;
                    break;
                default:
                    break;
            }
        }

        private void removeServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.removeServer();
        }

        private void addDataServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new NotImplementedException().Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void addAutomationServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new NotImplementedException().Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void addCommunicationServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addCommunicationServer();
        }

        private void addLicenseServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new NotImplementedException().Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// States are refreshed again here so that opening the menu by keyboard also sees current
        /// values.
        /// </summary>
        private void treeViewContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            setButtonAndMenuItemStates();
        }

        /// <summary>
        /// Activates or deactivates Menuitems and buttons
        /// </summary>
        private void setButtonAndMenuItemStates()
        {
            // Yields null for a category node or an empty selection, which disables both remove
            // commands.
            RegisteredServer server = getRegisteredServer(serverTreeView.SelectedNode);

            removeServerToolStripMenuItem.Enabled = server != null;
            removeServerButton.Enabled = server != null;

            // Each flag is true only when its own category node is selected. A selected server
            // node, which is a child node, leaves all four false.
            bool isAutomationServers = this.automationServersNode.Equals(this.serverTreeView.SelectedNode);
            bool isCommServers = this.commServersNode.Equals(this.serverTreeView.SelectedNode);
            bool isDataServers = this.dataServersNode.Equals(this.serverTreeView.SelectedNode);
            bool isLicenceServers = this.licenceServersNode.Equals(this.serverTreeView.SelectedNode);

            addToolStripMenuItem.Enabled = server != null;

            this.addAutomationServerToolStripMenuItem.Enabled = isAutomationServers;
            addCommunicationServerToolStripMenuItem.Enabled = isCommServers;
            this.addDataServerToolStripMenuItem.Enabled = isDataServers;
            addLicenseServerToolStripMenuItem.Enabled = isLicenceServers;

            // Example: with the communication category selected, only the communication entries
            // and their parents, the context Add item and the toolbar drop-down, are enabled.
            // Selecting a server node disables every add entry and enables remove.
            this.addToolStripMenuItem.Enabled = isAutomationServers |
                                                isCommServers |
                                                isDataServers |
                                                isLicenceServers;

            this.addAutomationServerMenuItem.Enabled = isAutomationServers;
            this.addCommunicationServerMenuItem.Enabled = isCommServers;
            this.addDataServerMenuItem.Enabled = isDataServers;
            this.addLicenceServerMenuItem.Enabled = isLicenceServers;

            this.addServerDropDownButton.Enabled = isAutomationServers |
                                                   isCommServers |
                                                   isDataServers |
                                                   isLicenceServers;
        }

        private void addDataServerMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new NotImplementedException().Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void addAutomationServerMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new NotImplementedException().Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void newCommunicationServerMenuItem_Click(object sender, EventArgs e)
        {
            this.addCommunicationServer();
        }

        private void newLicenceServerMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show(this, new NotImplementedException().Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The components container holds the image list and the context menu, which were created
        /// with it. base.Dispose handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, tree view, context menu and image list, and applies layout and text
        /// from the control's resources. The image list keys set here are the ones showServers uses
        /// for category and service-state icons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisteredServersView));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.serverTreeView = new System.Windows.Forms.TreeView();
            this.treeViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.serviceController = new System.ServiceProcess.ServiceController();
            this.addDataServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAutomationServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCommunicationServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLicenseServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addServerDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.addDataServerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addAutomationServerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCommunicationServerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLicenceServerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeServerButton = new System.Windows.Forms.ToolStripButton();
            this.refreshButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.treeViewContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addServerDropDownButton,
            this.toolStripSeparator,
            this.removeServerButton,
            this.toolStripSeparator3,
            this.refreshButton});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripSeparator
            // 
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            this.toolStripSeparator.Name = "toolStripSeparator";
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "DataServer");
            this.imageList1.Images.SetKeyName(1, "CommServer");
            this.imageList1.Images.SetKeyName(2, "LicenceServer");
            this.imageList1.Images.SetKeyName(3, "AutomationServer");
            this.imageList1.Images.SetKeyName(4, "ServerStateUnknown");
            this.imageList1.Images.SetKeyName(5, "ServerStatePaused");
            this.imageList1.Images.SetKeyName(6, "ServerStateRunning");
            this.imageList1.Images.SetKeyName(7, "ServerStateStopped");
            // 
            // serverTreeView
            // 
            resources.ApplyResources(this.serverTreeView, "serverTreeView");
            this.serverTreeView.ContextMenuStrip = this.treeViewContextMenuStrip;
            this.serverTreeView.ImageList = this.imageList1;
            this.serverTreeView.Name = "serverTreeView";
            this.serverTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.serverTreeView_AfterSelect);
            this.serverTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.serverTreeView_MouseDown);
            // 
            // treeViewContextMenuStrip
            // 
            resources.ApplyResources(this.treeViewContextMenuStrip, "treeViewContextMenuStrip");
            this.treeViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.toolStripMenuItem1,
            this.removeServerToolStripMenuItem});
            this.treeViewContextMenuStrip.Name = "treeViewContextMenuStrip";
            this.treeViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.treeViewContextMenuStrip_Opening);
            // 
            // addToolStripMenuItem
            // 
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDataServerToolStripMenuItem,
            this.addAutomationServerToolStripMenuItem,
            this.addCommunicationServerToolStripMenuItem,
            this.addLicenseServerToolStripMenuItem});
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // addDataServerToolStripMenuItem
            // 
            resources.ApplyResources(this.addDataServerToolStripMenuItem, "addDataServerToolStripMenuItem");
            this.addDataServerToolStripMenuItem.Image = Properties.Resources.Database;
            this.addDataServerToolStripMenuItem.Name = "addDataServerToolStripMenuItem";
            this.addDataServerToolStripMenuItem.Click += new System.EventHandler(this.addDataServerToolStripMenuItem_Click);
            // 
            // addAutomationServerToolStripMenuItem
            // 
            resources.ApplyResources(this.addAutomationServerToolStripMenuItem, "addAutomationServerToolStripMenuItem");
            this.addAutomationServerToolStripMenuItem.Image = Properties.Resources.AutomationBmp;
            this.addAutomationServerToolStripMenuItem.Name = "addAutomationServerToolStripMenuItem";
            this.addAutomationServerToolStripMenuItem.Click += new System.EventHandler(this.addAutomationServerToolStripMenuItem_Click);
            // 
            // addCommunicationServerToolStripMenuItem
            // 
            resources.ApplyResources(this.addCommunicationServerToolStripMenuItem, "addCommunicationServerToolStripMenuItem");
            this.addCommunicationServerToolStripMenuItem.Image = Properties.Resources.OPC;
            this.addCommunicationServerToolStripMenuItem.Name = "addCommunicationServerToolStripMenuItem";
            this.addCommunicationServerToolStripMenuItem.Click += new System.EventHandler(this.addCommunicationServerToolStripMenuItem_Click);
            // 
            // addLicenseServerToolStripMenuItem
            // 
            resources.ApplyResources(this.addLicenseServerToolStripMenuItem, "addLicenseServerToolStripMenuItem");
            this.addLicenseServerToolStripMenuItem.Image = Properties.Resources.LicenceServerBmp;
            this.addLicenseServerToolStripMenuItem.Name = "addLicenseServerToolStripMenuItem";
            this.addLicenseServerToolStripMenuItem.Click += new System.EventHandler(this.addLicenseServerToolStripMenuItem_Click);
            // 
            // removeServerToolStripMenuItem
            // 
            resources.ApplyResources(this.removeServerToolStripMenuItem, "removeServerToolStripMenuItem");
            this.removeServerToolStripMenuItem.Image = Properties.Resources.Delete;
            this.removeServerToolStripMenuItem.Name = "removeServerToolStripMenuItem";
            this.removeServerToolStripMenuItem.Click += new System.EventHandler(this.removeServerToolStripMenuItem_Click);
            // 
            // addServerDropDownButton
            // 
            resources.ApplyResources(this.addServerDropDownButton, "addServerDropDownButton");
            this.addServerDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addServerDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addDataServerMenuItem,
            this.addAutomationServerMenuItem,
            this.addCommunicationServerMenuItem,
            this.addLicenceServerMenuItem});
            this.addServerDropDownButton.Image = Properties.Resources.NewDocument;
            this.addServerDropDownButton.Name = "addServerDropDownButton";
            // 
            // addDataServerMenuItem
            // 
            resources.ApplyResources(this.addDataServerMenuItem, "addDataServerMenuItem");
            this.addDataServerMenuItem.Image = Properties.Resources.Database;
            this.addDataServerMenuItem.Name = "addDataServerMenuItem";
            this.addDataServerMenuItem.Click += new System.EventHandler(this.addDataServerMenuItem_Click);
            // 
            // addAutomationServerMenuItem
            // 
            resources.ApplyResources(this.addAutomationServerMenuItem, "addAutomationServerMenuItem");
            this.addAutomationServerMenuItem.Image = Properties.Resources.AutomationBmp;
            this.addAutomationServerMenuItem.Name = "addAutomationServerMenuItem";
            this.addAutomationServerMenuItem.Click += new System.EventHandler(this.addAutomationServerMenuItem_Click);
            // 
            // addCommunicationServerMenuItem
            // 
            resources.ApplyResources(this.addCommunicationServerMenuItem, "addCommunicationServerMenuItem");
            this.addCommunicationServerMenuItem.Image = Properties.Resources.OPC;
            this.addCommunicationServerMenuItem.Name = "addCommunicationServerMenuItem";
            this.addCommunicationServerMenuItem.Click += new System.EventHandler(this.newCommunicationServerMenuItem_Click);
            // 
            // addLicenceServerMenuItem
            // 
            resources.ApplyResources(this.addLicenceServerMenuItem, "addLicenceServerMenuItem");
            this.addLicenceServerMenuItem.Image = Properties.Resources.LicenceServerBmp;
            this.addLicenceServerMenuItem.Name = "addLicenceServerMenuItem";
            this.addLicenceServerMenuItem.Click += new System.EventHandler(this.newLicenceServerMenuItem_Click);
            // 
            // removeServerButton
            // 
            resources.ApplyResources(this.removeServerButton, "removeServerButton");
            this.removeServerButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.removeServerButton.Image = Properties.Resources.Delete;
            this.removeServerButton.Name = "removeServerButton";
            this.removeServerButton.Click += new System.EventHandler(this.removeServerButton_Click);
            // 
            // refreshButton
            // 
            resources.ApplyResources(this.refreshButton, "refreshButton");
            this.refreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshButton.Image = Properties.Resources.Refresh;
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // RegisteredServersView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.serverTreeView);
            this.Controls.Add(this.toolStrip1);
            this.Name = "RegisteredServersView";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.treeViewContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
