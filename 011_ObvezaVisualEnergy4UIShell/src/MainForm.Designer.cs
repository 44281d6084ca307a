namespace Obveza.VisualEnergy4.UI.Shell {
    partial class MainForm {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.zoneWorkspace = new Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.registeredServersPanel = new System.Windows.Forms.Panel();
            this.closeRegisteredServersViewButton = new System.Windows.Forms.Button();
            this.registeredServersView = new Obveza.VisualEnergy4.UI.Shell.RegisteredServersView();
            this.registeredServersCaption = new System.Windows.Forms.Label();
            this.sideWorkspace = new Microsoft.Practices.CompositeUI.WinForms.KbrTabWorkspace();
            this.tabWorkspaceImageList = new System.Windows.Forms.ImageList(this.components);
            this.tabWorkspace = new Microsoft.Practices.CompositeUI.WinForms.TabWorkspace();
            this.tabWorkspaceContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.closeTabMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabWorkspaceContextMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeAllInactiveSmartPartsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllTabsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainToolStrip = new System.Windows.Forms.ToolStrip();
            this.newButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.openButton = new System.Windows.Forms.ToolStripButton();
            this.saveButton = new System.Windows.Forms.ToolStripButton();
            this.saveAllButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cutButton = new System.Windows.Forms.ToolStripButton();
            this.copyButton = new System.Windows.Forms.ToolStripButton();
            this.pasteButton = new System.Windows.Forms.ToolStripButton();
            this.deleteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.undoButton = new System.Windows.Forms.ToolStripButton();
            this.redoButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.printPreviewButton = new System.Windows.Forms.ToolStripButton();
            this.pageSetupButton = new System.Windows.Forms.ToolStripButton();
            this.printButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.helpButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.modulesToolStrip = new System.Windows.Forms.ToolStrip();
            this.showRegisteredServersButton = new System.Windows.Forms.ToolStripButton();
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.userStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.objectExplorerToolStrip = new System.Windows.Forms.ToolStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileDoLoginMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.fileNewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.fileSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSaveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSaveAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.filePrintSetupPageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filePrintPreviewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filePrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this.fileExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editUndoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editRedoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.editCutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editPasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.editEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editRenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.editSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showRegisteredServersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specialsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.specialsSqlServicesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sqlServicesCreateDatabaseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sqlServicesKillDatabaseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sqlServicesUpgradeDatabaseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sqlServicesExportDataMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sqlServicesExportFullDataMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.sqlServicesExportSymbolLibDataMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sqlServicesExportProjectDataMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.sqlServicesCreateDefaultUsersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.specialsViewEventLogMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.specialsEditConfiguationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.helpInfoAboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeActvieTabLinkLabel = new System.Windows.Forms.LinkLabel();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zoneWorkspace)).BeginInit();
            this.zoneWorkspace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.registeredServersPanel.SuspendLayout();
            this.tabWorkspaceContextMenu.SuspendLayout();
            this.mainToolStrip.SuspendLayout();
            this.modulesToolStrip.SuspendLayout();
            this.mainStatusStrip.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            resources.ApplyResources(this.toolStripContainer1, "toolStripContainer1");
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.BottomToolStripPanel, "toolStripContainer1.BottomToolStripPanel");
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.ContentPanel, "toolStripContainer1.ContentPanel");
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.toolStripContainer1.LeftToolStripPanel, "toolStripContainer1.LeftToolStripPanel");
            this.toolStripContainer1.Name = "toolStripContainer1";
            resources.ApplyResources(this.toolStripContainer1.RightToolStripPanel, "toolStripContainer1.RightToolStripPanel");
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            resources.ApplyResources(this.toolStripContainer1.TopToolStripPanel, "toolStripContainer1.TopToolStripPanel");
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.mainToolStrip);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.modulesToolStrip);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.DataBindings.Add(new System.Windows.Forms.Binding("SplitterDistance", global::Obveza.VisualEnergy4.UI.Shell.Properties.Settings.Default, "SplitterX", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.Controls.Add(this.zoneWorkspace);
            // 
            // splitContainer1.Panel2
            // 
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.Controls.Add(this.tabWorkspace);
            this.splitContainer1.SplitterDistance = global::Obveza.VisualEnergy4.UI.Shell.Properties.Settings.Default.SplitterX;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // zoneWorkspace
            // 
            resources.ApplyResources(this.zoneWorkspace, "zoneWorkspace");
            this.zoneWorkspace.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.zoneWorkspace.Controls.Add(this.splitContainer2);
            this.zoneWorkspace.Name = "zoneWorkspace";
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            this.splitContainer2.Panel1.Controls.Add(this.registeredServersPanel);
            this.splitContainer2.Panel1Collapsed = true;
            // 
            // splitContainer2.Panel2
            // 
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            this.splitContainer2.Panel2.Controls.Add(this.sideWorkspace);
            // 
            // registeredServersPanel
            // 
            resources.ApplyResources(this.registeredServersPanel, "registeredServersPanel");
            this.registeredServersPanel.BackColor = System.Drawing.SystemColors.InactiveCaption;
            this.registeredServersPanel.Controls.Add(this.closeRegisteredServersViewButton);
            this.registeredServersPanel.Controls.Add(this.registeredServersView);
            this.registeredServersPanel.Controls.Add(this.registeredServersCaption);
            this.registeredServersPanel.Name = "registeredServersPanel";
            // 
            // closeRegisteredServersViewButton
            // 
            resources.ApplyResources(this.closeRegisteredServersViewButton, "closeRegisteredServersViewButton");
            this.closeRegisteredServersViewButton.BackColor = System.Drawing.Color.Transparent;
            this.closeRegisteredServersViewButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeRegisteredServersViewButton.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.closeRegisteredServersViewButton.FlatAppearance.BorderSize = 0;
            this.closeRegisteredServersViewButton.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
            this.closeRegisteredServersViewButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.closeRegisteredServersViewButton.Name = "closeRegisteredServersViewButton";
            this.closeRegisteredServersViewButton.UseVisualStyleBackColor = false;
            this.closeRegisteredServersViewButton.Click += new System.EventHandler(this.closeRegisteredServersViewButton_Click);
            // 
            // registeredServersView
            // 
            resources.ApplyResources(this.registeredServersView, "registeredServersView");
            this.registeredServersView.Name = "registeredServersView";
            this.registeredServersView.RegisteredServerAdded += new Obveza.VisualEnergy4.UI.Shell.RegisteredServersView.RegisteredServerAddedHandler(this.registeredServersView_RegisteredServerAdded);
            this.registeredServersView.RegisteredServerDeleted += new Obveza.VisualEnergy4.UI.Shell.RegisteredServersView.RegisteredServerDeletedHandler(this.registeredServersView_RegisteredServerDeleted);
            this.registeredServersView.Enter += new System.EventHandler(this.registeredServersView_Enter);
            // 
            // registeredServersCaption
            // 
            resources.ApplyResources(this.registeredServersCaption, "registeredServersCaption");
            this.registeredServersCaption.BackColor = System.Drawing.Color.Transparent;
            this.registeredServersCaption.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.registeredServersCaption.Name = "registeredServersCaption";
            this.registeredServersCaption.Click += new System.EventHandler(this.registeredServersCaption_Click);
            this.registeredServersCaption.Enter += new System.EventHandler(this.registeredServersCaption_Enter);
            // 
            // sideWorkspace
            // 
            resources.ApplyResources(this.sideWorkspace, "sideWorkspace");
            this.sideWorkspace.ActiveColor = System.Drawing.SystemColors.Window;
            this.sideWorkspace.BackColor = System.Drawing.SystemColors.Control;
            this.sideWorkspace.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(169)))), ((int)(((byte)(169)))), ((int)(((byte)(169)))));
            this.sideWorkspace.ImageIndex = -1;
            this.sideWorkspace.ImageList = this.tabWorkspaceImageList;
            this.sideWorkspace.InactiveColor = System.Drawing.SystemColors.Control;
            this.sideWorkspace.Name = "sideWorkspace";
            this.sideWorkspace.ScrollButtonStyle = Microsoft.Practices.CompositeUI.WinForms.Controls.KbrTabScrollButtonStyle.Standard;
            this.sideWorkspace.SelectedIndex = -1;
            this.sideWorkspace.SelectedTab = null;
            this.sideWorkspace.TabDock = System.Windows.Forms.DockStyle.Bottom;
            this.sideWorkspace.TabDrawer = null;
            this.sideWorkspace.TabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // tabWorkspaceImageList
            // 
            this.tabWorkspaceImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tabWorkspaceImageList.ImageStream")));
            this.tabWorkspaceImageList.TransparentColor = System.Drawing.Color.Magenta;
            this.tabWorkspaceImageList.Images.SetKeyName(0, "ProjectBmp16x14.bmp");
            this.tabWorkspaceImageList.Images.SetKeyName(1, "BalanceBmp16x16.bmp");
            this.tabWorkspaceImageList.Images.SetKeyName(2, "DistributingPlantBmp16x16.bmp");
            this.tabWorkspaceImageList.Images.SetKeyName(3, "DistributionPlanBmp16x16.bmp");
            this.tabWorkspaceImageList.Images.SetKeyName(4, "LocationBmp16x14.bmp");
            this.tabWorkspaceImageList.Images.SetKeyName(5, "UserBmp.bmp");
            this.tabWorkspaceImageList.Images.SetKeyName(6, "Questionmark");
            // 
            // tabWorkspace
            // 
            resources.ApplyResources(this.tabWorkspace, "tabWorkspace");
            this.tabWorkspace.ContextMenuStrip = this.tabWorkspaceContextMenu;
            this.tabWorkspace.ImageList = this.tabWorkspaceImageList;
            this.tabWorkspace.Multiline = true;
            this.tabWorkspace.Name = "tabWorkspace";
            this.tabWorkspace.SelectedIndex = 0;
            this.tabWorkspace.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabWorkspace_MouseDown);
            // 
            // tabWorkspaceContextMenu
            // 
            resources.ApplyResources(this.tabWorkspaceContextMenu, "tabWorkspaceContextMenu");
            this.tabWorkspaceContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeTabMenuItem,
            this.tabWorkspaceContextMenuSeparator1,
            this.closeAllInactiveSmartPartsMenuItem,
            this.closeAllTabsMenuItem});
            this.tabWorkspaceContextMenu.Name = "tabWorkspaceContextMenu";
            this.tabWorkspaceContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.tabWorkspaceContextMenu_Opening);
            // 
            // closeTabMenuItem
            // 
            resources.ApplyResources(this.closeTabMenuItem, "closeTabMenuItem");
            this.closeTabMenuItem.Name = "closeTabMenuItem";
            this.closeTabMenuItem.Click += new System.EventHandler(this.closeTabMenuItem_Click);
            // 
            // tabWorkspaceContextMenuSeparator1
            // 
            resources.ApplyResources(this.tabWorkspaceContextMenuSeparator1, "tabWorkspaceContextMenuSeparator1");
            this.tabWorkspaceContextMenuSeparator1.Name = "tabWorkspaceContextMenuSeparator1";
            // 
            // closeAllInactiveSmartPartsMenuItem
            // 
            resources.ApplyResources(this.closeAllInactiveSmartPartsMenuItem, "closeAllInactiveSmartPartsMenuItem");
            this.closeAllInactiveSmartPartsMenuItem.Name = "closeAllInactiveSmartPartsMenuItem";
            this.closeAllInactiveSmartPartsMenuItem.Click += new System.EventHandler(this.closeAllInactiveSmartPartsMenuItem_Click);
            // 
            // closeAllTabsMenuItem
            // 
            resources.ApplyResources(this.closeAllTabsMenuItem, "closeAllTabsMenuItem");
            this.closeAllTabsMenuItem.Name = "closeAllTabsMenuItem";
            this.closeAllTabsMenuItem.Click += new System.EventHandler(this.closeAllTabsMenuItem_Click);
            // 
            // mainToolStrip
            // 
            resources.ApplyResources(this.mainToolStrip, "mainToolStrip");
            this.mainToolStrip.AllowMerge = false;
            this.mainToolStrip.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::Obveza.VisualEnergy4.UI.Shell.Properties.Settings.Default, "MainToolStrip_Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newButton,
            this.openButton,
            this.saveButton,
            this.saveAllButton,
            this.toolStripSeparator1,
            this.cutButton,
            this.copyButton,
            this.pasteButton,
            this.deleteButton,
            this.toolStripSeparator4,
            this.undoButton,
            this.redoButton,
            this.toolStripSeparator3,
            this.printPreviewButton,
            this.pageSetupButton,
            this.printButton,
            this.toolStripSeparator,
            this.helpButton,
            this.toolStripButton1});
            this.mainToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.mainToolStrip.Location = global::Obveza.VisualEnergy4.UI.Shell.Properties.Settings.Default.MainToolStrip_Location;
            this.mainToolStrip.Name = "mainToolStrip";
            // 
            // newButton
            // 
            resources.ApplyResources(this.newButton, "newButton");
            this.newButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newButton.Name = "newButton";
            // 
            // openButton
            // 
            resources.ApplyResources(this.openButton, "openButton");
            this.openButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.openButton.Name = "openButton";
            // 
            // saveButton
            // 
            resources.ApplyResources(this.saveButton, "saveButton");
            this.saveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveButton.Name = "saveButton";
            // 
            // saveAllButton
            // 
            resources.ApplyResources(this.saveAllButton, "saveAllButton");
            this.saveAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveAllButton.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.SaveAll;
            this.saveAllButton.Name = "saveAllButton";
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // cutButton
            // 
            resources.ApplyResources(this.cutButton, "cutButton");
            this.cutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cutButton.Name = "cutButton";
            // 
            // copyButton
            // 
            resources.ApplyResources(this.copyButton, "copyButton");
            this.copyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.copyButton.Name = "copyButton";
            // 
            // pasteButton
            // 
            resources.ApplyResources(this.pasteButton, "pasteButton");
            this.pasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pasteButton.Name = "pasteButton";
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteButton.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.Delete;
            this.deleteButton.Name = "deleteButton";
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // undoButton
            // 
            resources.ApplyResources(this.undoButton, "undoButton");
            this.undoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.undoButton.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.Undo;
            this.undoButton.Name = "undoButton";
            // 
            // redoButton
            // 
            resources.ApplyResources(this.redoButton, "redoButton");
            this.redoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.redoButton.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.Redo;
            this.redoButton.Name = "redoButton";
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // printPreviewButton
            // 
            resources.ApplyResources(this.printPreviewButton, "printPreviewButton");
            this.printPreviewButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printPreviewButton.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.PrintPreview;
            this.printPreviewButton.Name = "printPreviewButton";
            // 
            // pageSetupButton
            // 
            resources.ApplyResources(this.pageSetupButton, "pageSetupButton");
            this.pageSetupButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.pageSetupButton.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.PageSetup;
            this.pageSetupButton.Name = "pageSetupButton";
            // 
            // printButton
            // 
            resources.ApplyResources(this.printButton, "printButton");
            this.printButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printButton.Name = "printButton";
            // 
            // toolStripSeparator
            // 
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            this.toolStripSeparator.Name = "toolStripSeparator";
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.helpButton.Name = "helpButton";
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // modulesToolStrip
            // 
            resources.ApplyResources(this.modulesToolStrip, "modulesToolStrip");
            this.modulesToolStrip.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::Obveza.VisualEnergy4.UI.Shell.Properties.Settings.Default, "ModulesToolStrip_Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.modulesToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showRegisteredServersButton});
            this.modulesToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.modulesToolStrip.Location = global::Obveza.VisualEnergy4.UI.Shell.Properties.Settings.Default.ModulesToolStrip_Location;
            this.modulesToolStrip.Name = "modulesToolStrip";
            // 
            // showRegisteredServersButton
            // 
            resources.ApplyResources(this.showRegisteredServersButton, "showRegisteredServersButton");
            this.showRegisteredServersButton.Name = "showRegisteredServersButton";
            this.showRegisteredServersButton.Click += new System.EventHandler(this.showRegisteredServersButton_Click);
            // 
            // mainStatusStrip
            // 
            resources.ApplyResources(this.mainStatusStrip, "mainStatusStrip");
            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.mainStatusLabel,
            this.toolStripProgressBar1,
            this.userStatusLabel});
            this.mainStatusStrip.Name = "mainStatusStrip";
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // mainStatusLabel
            // 
            resources.ApplyResources(this.mainStatusLabel, "mainStatusLabel");
            this.mainStatusLabel.Name = "mainStatusLabel";
            this.mainStatusLabel.Spring = true;
            // 
            // toolStripProgressBar1
            // 
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            // 
            // userStatusLabel
            // 
            resources.ApplyResources(this.userStatusLabel, "userStatusLabel");
            this.userStatusLabel.Name = "userStatusLabel";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // objectExplorerToolStrip
            // 
            resources.ApplyResources(this.objectExplorerToolStrip, "objectExplorerToolStrip");
            this.objectExplorerToolStrip.Name = "objectExplorerToolStrip";
            // 
            // fileMenuItem
            // 
            resources.ApplyResources(this.fileMenuItem, "fileMenuItem");
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileDoLoginMenuItem,
            this.toolStripMenuItem5,
            this.fileNewMenuItem,
            this.fileOpenMenuItem,
            this.toolStripMenuItem11,
            this.fileSaveMenuItem,
            this.fileSaveAsMenuItem,
            this.fileSaveAllMenuItem,
            this.toolStripMenuItem12,
            this.filePrintSetupPageMenuItem,
            this.filePrintPreviewMenuItem,
            this.filePrintMenuItem,
            this.toolStripMenuItem13,
            this.fileExitMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            // 
            // fileDoLoginMenuItem
            // 
            resources.ApplyResources(this.fileDoLoginMenuItem, "fileDoLoginMenuItem");
            this.fileDoLoginMenuItem.Name = "fileDoLoginMenuItem";
            this.fileDoLoginMenuItem.Click += new System.EventHandler(this.fileDoLoginMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            resources.ApplyResources(this.toolStripMenuItem5, "toolStripMenuItem5");
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            // 
            // fileNewMenuItem
            // 
            resources.ApplyResources(this.fileNewMenuItem, "fileNewMenuItem");
            this.fileNewMenuItem.Name = "fileNewMenuItem";
            // 
            // fileOpenMenuItem
            // 
            resources.ApplyResources(this.fileOpenMenuItem, "fileOpenMenuItem");
            this.fileOpenMenuItem.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.Open;
            this.fileOpenMenuItem.Name = "fileOpenMenuItem";
            // 
            // toolStripMenuItem11
            // 
            resources.ApplyResources(this.toolStripMenuItem11, "toolStripMenuItem11");
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            // 
            // fileSaveMenuItem
            // 
            resources.ApplyResources(this.fileSaveMenuItem, "fileSaveMenuItem");
            this.fileSaveMenuItem.Name = "fileSaveMenuItem";
            // 
            // fileSaveAsMenuItem
            // 
            resources.ApplyResources(this.fileSaveAsMenuItem, "fileSaveAsMenuItem");
            this.fileSaveAsMenuItem.Name = "fileSaveAsMenuItem";
            // 
            // fileSaveAllMenuItem
            // 
            resources.ApplyResources(this.fileSaveAllMenuItem, "fileSaveAllMenuItem");
            this.fileSaveAllMenuItem.Name = "fileSaveAllMenuItem";
            // 
            // toolStripMenuItem12
            // 
            resources.ApplyResources(this.toolStripMenuItem12, "toolStripMenuItem12");
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            // 
            // filePrintSetupPageMenuItem
            // 
            resources.ApplyResources(this.filePrintSetupPageMenuItem, "filePrintSetupPageMenuItem");
            this.filePrintSetupPageMenuItem.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.PageSetup;
            this.filePrintSetupPageMenuItem.Name = "filePrintSetupPageMenuItem";
            // 
            // filePrintPreviewMenuItem
            // 
            resources.ApplyResources(this.filePrintPreviewMenuItem, "filePrintPreviewMenuItem");
            this.filePrintPreviewMenuItem.Name = "filePrintPreviewMenuItem";
            // 
            // filePrintMenuItem
            // 
            resources.ApplyResources(this.filePrintMenuItem, "filePrintMenuItem");
            this.filePrintMenuItem.Name = "filePrintMenuItem";
            // 
            // toolStripMenuItem13
            // 
            resources.ApplyResources(this.toolStripMenuItem13, "toolStripMenuItem13");
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            // 
            // fileExitMenuItem
            // 
            resources.ApplyResources(this.fileExitMenuItem, "fileExitMenuItem");
            this.fileExitMenuItem.Name = "fileExitMenuItem";
            this.fileExitMenuItem.Click += new System.EventHandler(this.fileExitMenuItem_Click);
            // 
            // mainMenuStrip
            // 
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.editMenuItem,
            this.viewMenuItem,
            this.specialsMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenuStrip.Name = "mainMenuStrip";
            // 
            // editMenuItem
            // 
            resources.ApplyResources(this.editMenuItem, "editMenuItem");
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editUndoMenuItem,
            this.editRedoMenuItem,
            this.toolStripSeparator5,
            this.editCutMenuItem,
            this.editCopyMenuItem,
            this.editPasteMenuItem,
            this.toolStripSeparator6,
            this.editEditMenuItem,
            this.editRenameMenuItem,
            this.editDeleteMenuItem,
            this.toolStripMenuItem6,
            this.closeMenuItem,
            this.closeAllMenuItem,
            this.toolStripMenuItem8,
            this.editSelectAllMenuItem});
            this.editMenuItem.Name = "editMenuItem";
            // 
            // editUndoMenuItem
            // 
            resources.ApplyResources(this.editUndoMenuItem, "editUndoMenuItem");
            this.editUndoMenuItem.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.Undo;
            this.editUndoMenuItem.Name = "editUndoMenuItem";
            // 
            // editRedoMenuItem
            // 
            resources.ApplyResources(this.editRedoMenuItem, "editRedoMenuItem");
            this.editRedoMenuItem.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.Redo;
            this.editRedoMenuItem.Name = "editRedoMenuItem";
            // 
            // toolStripSeparator5
            // 
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // editCutMenuItem
            // 
            resources.ApplyResources(this.editCutMenuItem, "editCutMenuItem");
            this.editCutMenuItem.Name = "editCutMenuItem";
            // 
            // editCopyMenuItem
            // 
            resources.ApplyResources(this.editCopyMenuItem, "editCopyMenuItem");
            this.editCopyMenuItem.Name = "editCopyMenuItem";
            // 
            // editPasteMenuItem
            // 
            resources.ApplyResources(this.editPasteMenuItem, "editPasteMenuItem");
            this.editPasteMenuItem.Name = "editPasteMenuItem";
            // 
            // toolStripSeparator6
            // 
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // editEditMenuItem
            // 
            resources.ApplyResources(this.editEditMenuItem, "editEditMenuItem");
            this.editEditMenuItem.Name = "editEditMenuItem";
            // 
            // editRenameMenuItem
            // 
            resources.ApplyResources(this.editRenameMenuItem, "editRenameMenuItem");
            this.editRenameMenuItem.Name = "editRenameMenuItem";
            // 
            // editDeleteMenuItem
            // 
            resources.ApplyResources(this.editDeleteMenuItem, "editDeleteMenuItem");
            this.editDeleteMenuItem.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.Delete;
            this.editDeleteMenuItem.Name = "editDeleteMenuItem";
            // 
            // toolStripMenuItem6
            // 
            resources.ApplyResources(this.toolStripMenuItem6, "toolStripMenuItem6");
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            // 
            // closeMenuItem
            // 
            resources.ApplyResources(this.closeMenuItem, "closeMenuItem");
            this.closeMenuItem.Name = "closeMenuItem";
            this.closeMenuItem.Click += new System.EventHandler(this.closeMenuItem_Click);
            // 
            // closeAllMenuItem
            // 
            resources.ApplyResources(this.closeAllMenuItem, "closeAllMenuItem");
            this.closeAllMenuItem.Name = "closeAllMenuItem";
            this.closeAllMenuItem.Click += new System.EventHandler(this.closeAllMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            resources.ApplyResources(this.toolStripMenuItem8, "toolStripMenuItem8");
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            // 
            // editSelectAllMenuItem
            // 
            resources.ApplyResources(this.editSelectAllMenuItem, "editSelectAllMenuItem");
            this.editSelectAllMenuItem.Name = "editSelectAllMenuItem";
            // 
            // viewMenuItem
            // 
            resources.ApplyResources(this.viewMenuItem, "viewMenuItem");
            this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showRegisteredServersMenuItem});
            this.viewMenuItem.Name = "viewMenuItem";
            // 
            // showRegisteredServersMenuItem
            // 
            resources.ApplyResources(this.showRegisteredServersMenuItem, "showRegisteredServersMenuItem");
            this.showRegisteredServersMenuItem.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.RegisteredServersBmp;
            this.showRegisteredServersMenuItem.Name = "showRegisteredServersMenuItem";
            this.showRegisteredServersMenuItem.Click += new System.EventHandler(this.showRegisteredServersMenuItem_Click);
            // 
            // specialsMenuItem
            // 
            resources.ApplyResources(this.specialsMenuItem, "specialsMenuItem");
            this.specialsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.specialsSqlServicesMenuItem,
            this.toolStripMenuItem1,
            this.specialsViewEventLogMenuItem,
            this.toolStripMenuItem4,
            this.specialsEditConfiguationMenuItem});
            this.specialsMenuItem.Name = "specialsMenuItem";
            // 
            // specialsSqlServicesMenuItem
            // 
            resources.ApplyResources(this.specialsSqlServicesMenuItem, "specialsSqlServicesMenuItem");
            this.specialsSqlServicesMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sqlServicesCreateDatabaseMenuItem,
            this.sqlServicesKillDatabaseMenuItem,
            this.sqlServicesUpgradeDatabaseMenuItem,
            this.sqlServicesExportDataMenuItem,
            this.toolStripMenuItem3,
            this.sqlServicesCreateDefaultUsersMenuItem});
            this.specialsSqlServicesMenuItem.Name = "specialsSqlServicesMenuItem";
            // 
            // sqlServicesCreateDatabaseMenuItem
            // 
            resources.ApplyResources(this.sqlServicesCreateDatabaseMenuItem, "sqlServicesCreateDatabaseMenuItem");
            this.sqlServicesCreateDatabaseMenuItem.Name = "sqlServicesCreateDatabaseMenuItem";
            this.sqlServicesCreateDatabaseMenuItem.Click += new System.EventHandler(this.createDatabaseMenuItem_Click);
            // 
            // sqlServicesKillDatabaseMenuItem
            // 
            resources.ApplyResources(this.sqlServicesKillDatabaseMenuItem, "sqlServicesKillDatabaseMenuItem");
            this.sqlServicesKillDatabaseMenuItem.Name = "sqlServicesKillDatabaseMenuItem";
            this.sqlServicesKillDatabaseMenuItem.Click += new System.EventHandler(this.killDatabaseMenuItem_Click);
            // 
            // sqlServicesUpgradeDatabaseMenuItem
            // 
            resources.ApplyResources(this.sqlServicesUpgradeDatabaseMenuItem, "sqlServicesUpgradeDatabaseMenuItem");
            this.sqlServicesUpgradeDatabaseMenuItem.Name = "sqlServicesUpgradeDatabaseMenuItem";
            this.sqlServicesUpgradeDatabaseMenuItem.Click += new System.EventHandler(this.upgradeDatabaseMenuItem_Click);
            // 
            // sqlServicesExportDataMenuItem
            // 
            resources.ApplyResources(this.sqlServicesExportDataMenuItem, "sqlServicesExportDataMenuItem");
            this.sqlServicesExportDataMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sqlServicesExportFullDataMenuItem,
            this.toolStripMenuItem9,
            this.sqlServicesExportSymbolLibDataMenuItem,
            this.sqlServicesExportProjectDataMenuItem});
            this.sqlServicesExportDataMenuItem.Name = "sqlServicesExportDataMenuItem";
            this.sqlServicesExportDataMenuItem.Visible = global::Obveza.VisualEnergy4.UI.Shell.Properties.Settings.Default.ShowExportMenuItem;
            // 
            // sqlServicesExportFullDataMenuItem
            // 
            resources.ApplyResources(this.sqlServicesExportFullDataMenuItem, "sqlServicesExportFullDataMenuItem");
            this.sqlServicesExportFullDataMenuItem.Name = "sqlServicesExportFullDataMenuItem";
            this.sqlServicesExportFullDataMenuItem.Click += new System.EventHandler(this.sqlServicesExportFullDataMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            resources.ApplyResources(this.toolStripMenuItem9, "toolStripMenuItem9");
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            // 
            // sqlServicesExportSymbolLibDataMenuItem
            // 
            resources.ApplyResources(this.sqlServicesExportSymbolLibDataMenuItem, "sqlServicesExportSymbolLibDataMenuItem");
            this.sqlServicesExportSymbolLibDataMenuItem.Name = "sqlServicesExportSymbolLibDataMenuItem";
            this.sqlServicesExportSymbolLibDataMenuItem.Click += new System.EventHandler(this.sqlServicesExportSymbolLibDataMenuItem_Click);
            // 
            // sqlServicesExportProjectDataMenuItem
            // 
            resources.ApplyResources(this.sqlServicesExportProjectDataMenuItem, "sqlServicesExportProjectDataMenuItem");
            this.sqlServicesExportProjectDataMenuItem.Name = "sqlServicesExportProjectDataMenuItem";
            this.sqlServicesExportProjectDataMenuItem.Click += new System.EventHandler(this.sqlServicesExportProjectDataMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // sqlServicesCreateDefaultUsersMenuItem
            // 
            resources.ApplyResources(this.sqlServicesCreateDefaultUsersMenuItem, "sqlServicesCreateDefaultUsersMenuItem");
            this.sqlServicesCreateDefaultUsersMenuItem.Name = "sqlServicesCreateDefaultUsersMenuItem";
            this.sqlServicesCreateDefaultUsersMenuItem.Click += new System.EventHandler(this.createDefaultUsersMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // specialsViewEventLogMenuItem
            // 
            resources.ApplyResources(this.specialsViewEventLogMenuItem, "specialsViewEventLogMenuItem");
            this.specialsViewEventLogMenuItem.Name = "specialsViewEventLogMenuItem";
            this.specialsViewEventLogMenuItem.Click += new System.EventHandler(this.viewEventLogMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            // 
            // specialsEditConfiguationMenuItem
            // 
            resources.ApplyResources(this.specialsEditConfiguationMenuItem, "specialsEditConfiguationMenuItem");
            this.specialsEditConfiguationMenuItem.Name = "specialsEditConfiguationMenuItem";
            this.specialsEditConfiguationMenuItem.Click += new System.EventHandler(this.configuationToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpMenuItem,
            this.toolStripMenuItem7,
            this.helpInfoAboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            // 
            // helpMenuItem
            // 
            resources.ApplyResources(this.helpMenuItem, "helpMenuItem");
            this.helpMenuItem.Image = global::Obveza.VisualEnergy4.UI.Shell.Properties.Resources.Help;
            this.helpMenuItem.Name = "helpMenuItem";
            // 
            // toolStripMenuItem7
            // 
            resources.ApplyResources(this.toolStripMenuItem7, "toolStripMenuItem7");
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            // 
            // helpInfoAboutToolStripMenuItem
            // 
            resources.ApplyResources(this.helpInfoAboutToolStripMenuItem, "helpInfoAboutToolStripMenuItem");
            this.helpInfoAboutToolStripMenuItem.Name = "helpInfoAboutToolStripMenuItem";
            this.helpInfoAboutToolStripMenuItem.Click += new System.EventHandler(this.helpInfoAboutToolStripMenuItem_Click);
            // 
            // closeActvieTabLinkLabel
            // 
            resources.ApplyResources(this.closeActvieTabLinkLabel, "closeActvieTabLinkLabel");
            this.closeActvieTabLinkLabel.BackColor = System.Drawing.SystemColors.Control;
            this.closeActvieTabLinkLabel.Name = "closeActvieTabLinkLabel";
            this.closeActvieTabLinkLabel.TabStop = true;
            this.closeActvieTabLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.closeActvieTabLinkLabel_LinkClicked);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.closeActvieTabLinkLabel);
            this.Controls.Add(this.mainStatusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.Controls.Add(this.toolStripContainer1);
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.zoneWorkspace)).EndInit();
            this.zoneWorkspace.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.registeredServersPanel.ResumeLayout(false);
            this.tabWorkspaceContextMenu.ResumeLayout(false);
            this.mainToolStrip.ResumeLayout(false);
            this.mainToolStrip.PerformLayout();
            this.modulesToolStrip.ResumeLayout(false);
            this.modulesToolStrip.PerformLayout();
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.StatusStrip mainStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel registeredServersPanel;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        internal System.Windows.Forms.MenuStrip mainMenuStrip;
        internal System.Windows.Forms.ToolStrip mainToolStrip;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.Label registeredServersCaption;
        private System.Windows.Forms.ToolStrip objectExplorerToolStrip;
        private System.Windows.Forms.ToolStripStatusLabel mainStatusLabel;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel userStatusLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button closeRegisteredServersViewButton;
        internal Obveza.VisualEnergy4.UI.Shell.RegisteredServersView registeredServersView;
        private System.Windows.Forms.ToolStripMenuItem specialsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sqlServicesCreateDatabaseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sqlServicesKillDatabaseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem specialsSqlServicesMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem specialsViewEventLogMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sqlServicesCreateDefaultUsersMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem fileDoLoginMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sqlServicesUpgradeDatabaseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sqlServicesExportDataMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem specialsEditConfiguationMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpInfoAboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem11;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem12;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem13;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        internal System.Windows.Forms.ToolStripMenuItem editUndoMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editRedoMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editCutMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editCopyMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editPasteMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editSelectAllMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem fileNewMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem fileSaveMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem fileSaveAsMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem filePrintMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem filePrintPreviewMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editDeleteMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        internal System.Windows.Forms.ToolStripButton saveButton;
        internal System.Windows.Forms.ToolStripButton cutButton;
        internal System.Windows.Forms.ToolStripButton copyButton;
        internal System.Windows.Forms.ToolStripButton pasteButton;
        internal System.Windows.Forms.ToolStripButton undoButton;
        internal System.Windows.Forms.ToolStripButton redoButton;
        internal System.Windows.Forms.ToolStripButton saveAllButton;
        internal System.Windows.Forms.ToolStripButton openButton;
        internal System.Windows.Forms.ToolStripButton printButton;
        internal System.Windows.Forms.ToolStripButton helpButton;
        internal System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem fileOpenMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem fileSaveAllMenuItem;
        internal System.Windows.Forms.ToolStripButton deleteButton;
        internal System.Windows.Forms.ToolStripMenuItem editEditMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editRenameMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem viewMenuItem;
        internal System.Windows.Forms.ToolStripDropDownButton newButton;
        internal System.Windows.Forms.ToolStrip modulesToolStrip;
        internal System.Windows.Forms.ToolStripButton showRegisteredServersButton;
        private System.Windows.Forms.ToolStripMenuItem showRegisteredServersMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem filePrintSetupPageMenuItem;
        internal System.Windows.Forms.ToolStripButton printPreviewButton;
        internal System.Windows.Forms.ToolStripButton pageSetupButton;
        internal System.Windows.Forms.ToolStripMenuItem closeMenuItem;
        Microsoft.Practices.CompositeUI.WinForms.ZoneWorkspace zoneWorkspace;
        Microsoft.Practices.CompositeUI.WinForms.TabWorkspace tabWorkspace;
        Microsoft.Practices.CompositeUI.WinForms.KbrTabWorkspace sideWorkspace;
        private System.Windows.Forms.ContextMenuStrip tabWorkspaceContextMenu;
        internal System.Windows.Forms.ToolStripMenuItem closeTabMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem closeAllTabsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllInactiveSmartPartsMenuItem;
        internal System.Windows.Forms.ImageList tabWorkspaceImageList;
        private System.Windows.Forms.ToolStripSeparator tabWorkspaceContextMenuSeparator1;
        private System.Windows.Forms.LinkLabel closeActvieTabLinkLabel;
        private System.Windows.Forms.ToolStripMenuItem sqlServicesExportSymbolLibDataMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sqlServicesExportProjectDataMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sqlServicesExportFullDataMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
    }
}
