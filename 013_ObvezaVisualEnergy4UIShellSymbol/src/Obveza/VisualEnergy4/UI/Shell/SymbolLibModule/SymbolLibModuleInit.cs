/*
 * Adds the symbol library module to the shell under the Composite UI Application Block. The block
 * first injects the catalog, shell extension service, root work item and trace source through the
 * setter properties, then calls Load. Load registers five work item types with the catalog and
 * then extends the shell. The shell gets a toolbar button and a view menu entry for the editor,
 * plus two identical "new item" submenus whose entries fire commands on the root work item. All
 * eight of those new-item commands start disabled.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Commands;
using Obveza.VisualEnergy4.UI.Library;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.PaintObjectWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.SymbolWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.ObjectDataTypeWorkItem;
using Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.DefaultCollectionWorkItem;
using SL= Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule
{ 
    
    public class SymbolLibModuleInit : ModuleInit 
    {
        /// <summary>
        /// Root work item whose Commands collection receives every menu invoker and the disabled
        /// status set in extendUI.
        /// </summary>
        private WorkItem rootWorkItem = null;
        private IShellExtensionService shellService = null;
        // this trace source registered in the main application configuration
        // this way the main application can control which tracelevel is used
        private TraceSource traceSource = null;
        /// <summary>
        /// Only read in registerWorkItems; it has no getter because nothing else in the class reads
        /// it back.
        /// </summary>
        private IWorkItemTypeCatalogService workitemCatalog;  

        [TraceSource("Obveza.VisualEnergy4.UI.Shell.SymbolLibModule")]
        public TraceSource TraceSource
        {
          get { return traceSource; }
          set { this.traceSource = value; }
        }

        [ServiceDependency]
        public IWorkItemTypeCatalogService WorkitemCatalog
        {
            set {workitemCatalog = value; }
        }

        [ServiceDependency (Type=typeof(IShellExtensionService))]
        public IShellExtensionService ShellExtensionService
        {
            set { this.shellService = value; }
        }

        [ServiceDependency(Type=typeof(WorkItem))]
        public WorkItem RootWorkItem
        {
            set { this.rootWorkItem = value; }
        }  
        
        #region override methods
        // the Load() method is called right 
        // after the Initialize() method by Composite Application Block
        public override void Load()
        {
            // Load assumes every dependency property was injected beforehand; a null trace source,
            // catalog, shell service or root work item would throw a NullReferenceException when
            // first used.
            traceSource.TraceInformation("Obveza.VisualEnergy4.UI.Shell.SymbolLibModule is starting...");

            this.registerWorkItems();
            this.extendUI();	
        }

        private void registerWorkItems()
        {
            // Registers the five work item types with the catalog service so they are known to it
            // by type.
            workitemCatalog.RegisterWorkItem<MainWorkItem>();
            workitemCatalog.RegisterWorkItem<PaintObjectWorkItem>();
            workitemCatalog.RegisterWorkItem<SymbolWorkItem>();
            workitemCatalog.RegisterWorkItem<ObjectDataTypeWorkItem>();
            workitemCatalog.RegisterWorkItem<DefaultCollectionWorkItem>();
        }

        private void extendUI()
        {
            // The toolbar button and the view menu entry both name the command
            // "ShowSymbolLibEditor", so either one opens the same editor.
            shellService.AddToolStripButton("Stammdaten", SL.Resources.MetaData,
                ExtensionSiteNames.MODULESTOOLSTRIP, "ShowSymbolLibEditor", ToolStripItemDisplayStyle.ImageAndText);

            shellService.AddToolStripMenuItem("Stammdateneditor",
                SL.Resources.MetaData,
                ExtensionSiteNames.VIEWMENUDROPDOWN, "ShowSymbolLibEditor");

            // The file-add and add-button entries get an empty command name because they only act
            // as parents for the items added below them.
            ToolStripMenuItem fileMenu = shellService.AddToolStripMenuItem("Stammdateneditor",
                SL.Resources.MetaData,
                ExtensionSiteNames.FILEADDDROPDOWN, string.Empty);


            ToolStripMenuItem addButton = shellService.AddToolStripMenuItem("Stammdateneditor",
                SL.Resources.MetaData,
                ExtensionSiteNames.ADDBUTTONDROPDOWN, string.Empty);

            // Each helper call adds the same entry to both submenus, so the two stay identical in
            // order: folder, separator, symbol, paint object, separator, data type, separator,
            // country, region, separator, energy supplier, network operator.
            this.AddToolStripMenuItem(fileMenu, addButton, "Ordner", 
                SL.Resources.XpFolderClosed, "NewFolder");
            this.AddToolStripSeparator(fileMenu, addButton);

            this.AddToolStripMenuItem(fileMenu, addButton, "Symbol", 
                SL.Resources.Symbol16x14, "NewSymbol");
            this.AddToolStripMenuItem(fileMenu, addButton, "Zeichenobjekt", 
                SL.Resources.PaintObject16x14, "NewPaintObject");
            this.AddToolStripSeparator(fileMenu, addButton);

            this.AddToolStripMenuItem(fileMenu, addButton, "Datentyp", 
                SL.Resources.EditTable, "NewDataType");
            
            this.AddToolStripSeparator(fileMenu, addButton);
            this.AddToolStripMenuItem(fileMenu, addButton, "Land", 
                SL.Resources.Flag, "NewCountry");
            this.AddToolStripMenuItem(fileMenu, addButton, "Region", 
                SL.Resources.Flag, "NewRegion");  
          
            this.AddToolStripSeparator(fileMenu, addButton);
            this.AddToolStripMenuItem(fileMenu, addButton, "Energieversorger",
                SL.Resources.Factory, "NewEnergySupplier");

            this.AddToolStripMenuItem(fileMenu, addButton, "Netzbetreiber",
                SL.Resources.Factory, "NewNetworkOperator");

            // The status is set after the invokers are wired, so the menu items are disabled from
            // the start and stay that way until other code changes the status of these commands.
            rootWorkItem.Commands["NewFolder"].Status  = CommandStatus.Disabled;
            rootWorkItem.Commands["NewSymbol"].Status  = CommandStatus.Disabled;
            rootWorkItem.Commands["NewPaintObject"].Status = CommandStatus.Disabled;
            rootWorkItem.Commands["NewDataType"].Status = CommandStatus.Disabled;
            rootWorkItem.Commands["NewCountry"].Status = CommandStatus.Disabled;
            rootWorkItem.Commands["NewRegion"].Status = CommandStatus.Disabled;
            rootWorkItem.Commands["NewEnergySupplier"].Status = CommandStatus.Disabled;
            rootWorkItem.Commands["NewNetworkOperator"].Status = CommandStatus.Disabled;
        }

        /// <summary>
        /// A null parent is skipped. Each non-null parent gets its own separator instance, because
        /// a WinForms ToolStripItem can sit in only one owner's item collection at a time.
        /// </summary>
        private void  AddToolStripSeparator(ToolStripMenuItem parent1, ToolStripMenuItem parent2)
        {
            if(parent1 != null)
            {               
                ToolStripSeparator t1 = new ToolStripSeparator();
                parent1.DropDownItems.Add(t1);
            }

            if(parent2 != null)
            {
                ToolStripSeparator t2 = new ToolStripSeparator();
                parent2.DropDownItems.Add(t2);
            }
        }

        /// <summary>
        /// Creates one menu item per non-null parent, so the returned array holds zero, one or two
        /// items; the callers here ignore it. A separate item is built for each parent for the same
        /// single-owner reason as the separators. Click is wired to the named command only when
        /// commandName is non-empty.
        /// </summary>
        private ToolStripMenuItem[] AddToolStripMenuItem(ToolStripMenuItem parent1, ToolStripMenuItem parent2, 
            string name, Image icon, string commandName)
        {
            List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();
            if(parent1 != null)
            {
                ToolStripMenuItem t1 = new ToolStripMenuItem(name, icon);
                // Magenta pixels in the icon bitmap are drawn as transparent.
                t1.ImageTransparentColor = System.Drawing.Color.Magenta;
                items.Add(t1);
                parent1.DropDownItems.Add(t1);

                if (!String.IsNullOrEmpty(commandName))
                {
                    rootWorkItem.Commands[commandName].AddInvoker(t1, "Click");
                }
            }

            if(parent2 != null)
            {
                ToolStripMenuItem t2 = new ToolStripMenuItem(name, icon);
                t2.ImageTransparentColor = System.Drawing.Color.Magenta;
                items.Add(t2);
                parent2.DropDownItems.Add(t2);

                if (!String.IsNullOrEmpty(commandName))
                {
                    rootWorkItem.Commands[commandName].AddInvoker(t2, "Click");
                }
            }

            return items.ToArray();
        }
        #endregion override

    }
}
