using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.Definitions;
using Obveza.VisualEnergy4.Definitions.Base;
using Obveza.VisualEnergy4.Definitions.Common;
using Obveza.VisualEnergy4.Definitions.ObjectData;
using Obveza.VisualEnergy4.UI.Shell.Services;
using Region = Obveza.VisualEnergy4.Definitions.Common.Region;
using SL = Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.Properties;

namespace Obveza.VisualEnergy4.UI.Shell.SymbolLibModule.WorkItems.MainWorkItem
{
    /// <summary>
    /// The side panel "Stammdaten": a tree of symbol and paint-object folders with their items,
    /// data types, countries with their regions, energy suppliers and network operators. Its
    /// context menu and reload button are the controller's command invokers; editing needs the
    /// right to manage the symbol library.
    /// </summary>
    public class MainView : UserControl
    {
        private MainController controller;
        private SymbolLibService symbolLibService;
        private readonly Label titleLabel = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
        internal readonly TreeView treeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false, AllowDrop = true, Name = "treeView" };
        private readonly ToolStrip toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
        private readonly StatusStrip statusStrip = new StatusStrip { SizingGrip = false };
        internal readonly ToolStripStatusLabel connectionStatusLabel = new ToolStripStatusLabel();
        internal readonly ToolStripButton reloadButton = new ToolStripButton("Aktualisieren") { DisplayStyle = ToolStripItemDisplayStyle.Text };
        internal readonly ToolStripMenuItem newMenuItem = new ToolStripMenuItem("Neu");
        internal readonly ToolStripMenuItem newFolderMenuItem = new ToolStripMenuItem("Ordner", SL.Resources.XpFolderClosed);
        internal readonly ToolStripMenuItem newSymbolMenuItem = new ToolStripMenuItem("Symbol", SL.Resources.Symbol16x14);
        internal readonly ToolStripMenuItem newPaintObjectMenuItem = new ToolStripMenuItem("Zeichenobjekt", SL.Resources.PaintObject16x14);
        internal readonly ToolStripMenuItem newObjectDataTypeMenuItem = new ToolStripMenuItem("Datentyp", SL.Resources.EditTable);
        internal readonly ToolStripMenuItem newCountryMenuItem = new ToolStripMenuItem("Land", SL.Resources.Flag);
        internal readonly ToolStripMenuItem newRegionMenuItem = new ToolStripMenuItem("Region", SL.Resources.Flag);
        internal readonly ToolStripMenuItem newEnergySupplierMenuItem = new ToolStripMenuItem("Energieversorger", SL.Resources.Factory);
        internal readonly ToolStripMenuItem newNetworkOperatorMenuItem = new ToolStripMenuItem("Netzbetreiber", SL.Resources.Factory);
        internal readonly ToolStripMenuItem cutMenuItem = new ToolStripMenuItem("Ausschneiden");
        internal readonly ToolStripMenuItem copyMenuItem = new ToolStripMenuItem("Kopieren");
        internal readonly ToolStripMenuItem pasteMenuItem = new ToolStripMenuItem("Einfügen");
        internal readonly ToolStripMenuItem renameMenuItem = new ToolStripMenuItem("Umbenennen");
        internal readonly ToolStripMenuItem editMenuItem = new ToolStripMenuItem("Bearbeiten");
        internal readonly ToolStripMenuItem deleteMenuItem = new ToolStripMenuItem("Löschen");
        internal readonly ToolStripMenuItem reloadMenuItem = new ToolStripMenuItem("Aktualisieren");

        // The branches of the tree; the folder branches carry a root folder (Guid.Empty) so that
        // new folders, symbols and paint objects can be made at the top.
        private TreeNode symbolsNode, paintObjectsNode, dataTypesNode, countriesNode, energySuppliersNode, networkOperatorsNode;
        private readonly Dictionary<Guid, TreeNode> nodes = new Dictionary<Guid, TreeNode>();
        private ObjectBase clipboard;
        private bool clipboardIsCut;

        public MainView()
        {
            newMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newFolderMenuItem, new ToolStripSeparator(), newSymbolMenuItem, newPaintObjectMenuItem,
                new ToolStripSeparator(), newObjectDataTypeMenuItem, new ToolStripSeparator(), newCountryMenuItem, newRegionMenuItem,
                new ToolStripSeparator(), newEnergySupplierMenuItem, newNetworkOperatorMenuItem });
            treeView.ContextMenuStrip = new ContextMenuStrip();
            treeView.ContextMenuStrip.Items.AddRange(new ToolStripItem[] { newMenuItem, editMenuItem, new ToolStripSeparator(), cutMenuItem, copyMenuItem,
                pasteMenuItem, new ToolStripSeparator(), renameMenuItem, deleteMenuItem, new ToolStripSeparator(), reloadMenuItem });
            toolStrip.Items.Add(reloadButton);
            statusStrip.Items.Add(connectionStatusLabel);
            treeView.ImageList = new ImageList { TransparentColor = Color.Magenta };
            foreach (Image image in new Image[] { SL.Resources.XpFolderClosed, SL.Resources.Symbol16x14, SL.Resources.PaintObject16x14, SL.Resources.EditTable, SL.Resources.Flag, SL.Resources.Factory })
                treeView.ImageList.Images.Add(image);
            Controls.AddRange(new Control[] { treeView, toolStrip, titleLabel, statusStrip });

            // An editor sets the shared commands when it is active; the panel takes them back when
            // it gets the focus or opens its menu.
            treeView.AfterSelect += delegate { SetMenuStates(); };
            treeView.Enter += delegate { SetMenuStates(); };
            treeView.ContextMenuStrip.Opening += delegate { SetMenuStates(); };
            treeView.NodeMouseClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { if (e.Button == MouseButtons.Right) treeView.SelectedNode = e.Node; };
            treeView.NodeMouseDoubleClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { treeView.SelectedNode = e.Node; EditItem(); };
            treeView.ItemDrag += delegate(object sender, ItemDragEventArgs e)
            {
                TreeNode node = (TreeNode)e.Item;
                if (mayEdit() && movable(node.Tag as ObjectBase))
                    DoDragDrop(node, DragDropEffects.Move);
            };
            treeView.DragOver += delegate(object sender, DragEventArgs e)
            {
                TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                e.Effect = node != null && target(node.Tag as ObjectBase, nodeAt(e)) != null ? DragDropEffects.Move : DragDropEffects.None;
            };
            treeView.DragDrop += delegate(object sender, DragEventArgs e)
            {
                TreeNode node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                if (node != null)
                    move(node.Tag as ObjectBase, nodeAt(e));
            };
        }

        [CreateNew]
        public MainController Controller
        {
            set
            {
                controller = value;
                controller.View = this;
                symbolLibService = controller.SymbolLibService;
            }
        }

        #region called by the work item

        public void SetMainViewTitleBarText(string text)
        {
            titleLabel.Text = text;
        }

        /// <summary>Reads the whole tree from the database; empty while nobody is logged in.</summary>
        public void fillTreeView()
        {
            treeView.BeginUpdate();
            try
            {
                treeView.Nodes.Clear();
                nodes.Clear();
                clipboard = null;
                if (controller.GetAppContext() == null)
                    return;

                symbolsNode = addNode(treeView.Nodes, new Folder { Guid = Guid.Empty, Name = "Symbole", FolderObjectType = ObjectType.Symbol }, 0);
                paintObjectsNode = addNode(treeView.Nodes, new Folder { Guid = Guid.Empty, Name = "Zeichenobjekte", FolderObjectType = ObjectType.PaintObject }, 0);
                fillFolder(symbolsNode, symbolLibService.GetRootFolders(ObjectType.Symbol));
                fillFolder(paintObjectsNode, symbolLibService.GetRootFolders(ObjectType.PaintObject));
                dataTypesNode = treeView.Nodes.Add("Datentypen");
                foreach (DataType dataType in symbolLibService.GetObjectDataTypes())
                    show(dataType);
                countriesNode = treeView.Nodes.Add("Länder");
                foreach (Country country in symbolLibService.GetCountries())
                {
                    show(country);
                    foreach (Region region in symbolLibService.GetRegions(country.Guid))
                        show(region);
                }
                energySuppliersNode = treeView.Nodes.Add("Energieversorger");
                foreach (EnergySupplier energySupplier in symbolLibService.GetEnergySuppliers())
                    show(energySupplier);
                networkOperatorsNode = treeView.Nodes.Add("Netzbetreiber");
                foreach (NetworkOperator networkOperator in symbolLibService.GetNetworkOperators())
                    show(networkOperator);
                foreach (TreeNode node in treeView.Nodes)
                    node.Expand();
            }
            finally
            {
                treeView.EndUpdate();
                SetMenuStates();
            }
        }

        public void removeFolder(Folder folder) { remove(folder); }
        public void removePaintObject(PaintObject paintObject) { remove(paintObject); }
        public void removeSymbol(Symbol symbol) { remove(symbol); }
        public void removeObjectDataType(DataType dataType) { remove(dataType); }
        public void removeCountry(Country country) { remove(country); }
        public void removeRegion(Region region) { remove(region); }
        public void removeEnergySupplier(EnergySupplier energySupplier) { remove(energySupplier); }
        public void removeNetworkOperator(NetworkOperator networkOperator) { remove(networkOperator); }

        /// <summary>Adds the object's node, or updates it and puts it under its parent, and selects it.</summary>
        public void ShowNamedObjectBase(NamedObjectBase namedObjectBase)
        {
            TreeNode node = show(namedObjectBase);
            if (node != null)
                treeView.SelectedNode = node;
        }

        /// <summary>Marks a node whose editor holds unsaved changes with a trailing "*".</summary>
        public void SetNodeState(NamedObjectBase namedObjectBase, bool dirty)
        {
            TreeNode node;
            if (nodes.TryGetValue(namedObjectBase.Guid, out node))
                node.Text = namedObjectBase.Name + (dirty ? " *" : "");
        }

        public void SetMenuStates()
        {
            if (controller != null)
                controller.SetShellMenuState();
        }

        #endregion

        #region called by the controller

        /// <summary>The selected object; a folder branch answers its root folder.</summary>
        public ObjectBase GetObjectBase()
        {
            return treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag as ObjectBase;
        }

        /// <summary>The folder that a new symbol or paint object goes into: the selected one or the one holding the selection.</summary>
        public Guid getParentGuid()
        {
            for (TreeNode node = treeView.SelectedNode; node != null; node = node.Parent)
            {
                if (node.Tag is Folder)
                    return ((Folder)node.Tag).Guid;
            }
            return Guid.Empty;
        }

        public bool CanAddFolder() { return mayEdit() && GetObjectBase() is Folder; }
        public bool CanAddSymbol() { return mayEdit(); }
        public bool CanAddPaintObject() { return mayEdit(); }
        public bool CanAddDataType() { return mayEdit(); }
        public bool CanAddCountry() { return mayEdit(); }
        public bool CanAddRegion() { return mayEdit() && GetObjectBase() is Country; }
        public bool CanAddNetworkOperator() { return mayEdit(); }
        public bool CanAddEnergySupplier() { return mayEdit(); }

        public bool CanAdd() { return mayEdit(); }
        public bool CanOpen() { return false; }
        public bool CanSave() { return false; }
        public bool CanSaveAs() { return false; }
        public bool CanSaveAll() { return false; }
        public bool CanPrint() { return false; }
        public bool CanPageSetup() { return false; }
        public bool CanPrintPreview() { return false; }
        public bool CanUndo() { return false; }
        public bool CanRedo() { return false; }
        public bool CanSelectAll() { return false; }
        public bool CanContextHelp() { return false; }
        public bool CanReload() { return controller.GetAppContext() != null; }
        public bool CanEdit() { return selected() != null && !(selected() is Folder); }
        public bool CanCut() { return mayEdit() && movable(selected()); }
        public bool CanCopy() { return mayEdit() && selected() != null && (selected().ObjectType == ObjectType.Symbol || selected().ObjectType == ObjectType.PaintObject || selected().ObjectType == ObjectType.DataType); }
        public bool CanPaste() { return mayEdit() && clipboard != null && target(clipboard, treeView.SelectedNode) != null; }
        public bool CanRename() { return mayEdit() && selected() != null && (selected().ObjectType == ObjectType.Symbol || selected().ObjectType == ObjectType.PaintObject); }
        public bool CanDelete() { return mayEdit() && selected() != null; }

        public void Reload()
        {
            Guid selectedGuid = selected() == null ? Guid.Empty : selected().Guid;
            fillTreeView();
            TreeNode node;
            if (nodes.TryGetValue(selectedGuid, out node))
                treeView.SelectedNode = node;
        }

        /// <summary>Asks the editor's work item of the selected object to show it.</summary>
        public void EditItem()
        {
            ObjectBase item = selected();
            if (item is Symbol)
                controller.WorkWithSymbol((Symbol)item);
            else if (item is PaintObject)
                controller.WorkWithPaintObject((PaintObject)item);
            else if (item is DataType)
                controller.WorkWithObjectDataType((DataType)item);
            else if (item is Region)
                controller.WorkWithRegion((Region)item);
            else if (item is Country)
                controller.WorkWithCountry((Country)item);
            else if (item is EnergySupplier)
                controller.WorkWithEnergySupplier((EnergySupplier)item);
            else if (item is NetworkOperator)
                controller.WorkWithNetworkOperator((NetworkOperator)item);
        }

        /// <summary>Asks the new name; an empty name is refused by the dialog.</summary>
        public void BeginRename()
        {
            NamedObjectBase item = selected() as NamedObjectBase;
            if (item == null || !CanRename())
                return;
            using (RenameForm renameForm = new RenameForm())
            {
                renameForm.Text = "Umbenennen...";
                renameForm.Label.Text = "Bezeichnung:";
                renameForm.ObjectName = item.Name;
                if (renameForm.ShowDialog(this) != DialogResult.OK || renameForm.ObjectName == item.Name)
                    return;
                controller.RenameItem(item, renameForm.ObjectName);
                show(item);
            }
        }

        public void CutItem()
        {
            clipboard = selected();
            clipboardIsCut = true;
            SetMenuStates();
        }

        public void CopyItem()
        {
            clipboard = selected();
            clipboardIsCut = false;
            SetMenuStates();
        }

        /// <summary>Moves the cut item, or copies the copied one, into the selected folder or country.</summary>
        public void PasteItem()
        {
            if (!CanPaste())
                return;
            if (clipboardIsCut)
            {
                if (move(clipboard, treeView.SelectedNode))
                    clipboard = null;
                return;
            }
            NamedObjectBase copy = null;
            TreeNode folder = target(clipboard, treeView.SelectedNode);
            if (controller.CopyItem(clipboard, folder.Tag is Folder ? ((Folder)folder.Tag).Guid : Guid.Empty, ref copy))
                controller.OnStatusTextUpdate(string.Format("'{0}' wurde eingefügt", copy.Name));
        }

        public void DeleteItem()
        {
            NamedObjectBase item = selected() as NamedObjectBase;
            if (item == null || !CanDelete() || (item is Folder && item.Guid == Guid.Empty))
                return;
            if (MessageBox.Show(this, string.Format("Möchten Sie '{0}' wirklich löschen?", item.Name), "Löschen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                controller.DeleteObjectBase(item);
        }

        #endregion

        #region tree

        private ObjectBase selected()
        {
            ObjectBase item = GetObjectBase();
            return item == null || (item is Folder && item.Guid == Guid.Empty) ? null : item;
        }

        private bool mayEdit()
        {
            return controller != null && controller.GetAppContext() != null && controller.mayManageSymbolLib();
        }

        private static bool movable(ObjectBase item)
        {
            return item != null && item.Guid != Guid.Empty && (item is Folder || item is Symbol || item is PaintObject || item is Region);
        }

        /// <summary>
        /// The node an item moves or is copied into, from the node dropped on or selected: a folder
        /// of the item's kind (or the folder holding the node) for folders, symbols and paint
        /// objects, a country for regions, the data-type branch for data types; null if none fits.
        /// </summary>
        private TreeNode target(ObjectBase item, TreeNode node)
        {
            if (item is Region)
                return node != null && node.Tag is Country && node.Tag != ((Region)item).Country && ((Country)node.Tag).Guid != ((Region)item).CountryId ? node : null;
            if (item is DataType)
                return clipboardIsCut ? null : dataTypesNode;
            ObjectType kind = item is Folder ? ((Folder)item).FolderObjectType : item == null ? ObjectType.Unknown : item.ObjectType;
            for (; node != null; node = node.Parent)
            {
                Folder folder = node.Tag as Folder;
                if (folder == null)
                    continue;
                if (folder.FolderObjectType != kind)
                    return null;
                for (TreeNode up = node; up != null; up = up.Parent)
                {
                    if (up.Tag == item)
                        return null;
                }
                return node;
            }
            return null;
        }

        private TreeNode nodeAt(DragEventArgs e)
        {
            return treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));
        }

        private bool move(ObjectBase item, TreeNode node)
        {
            TreeNode to = target(item, node);
            if (to == null)
                return false;
            ObjectBase parent = (ObjectBase)to.Tag;
            if (!controller.MoveItem(item, parent.Guid))
                return false;
            if (item is Region)
                ((Region)item).Country = (Country)parent;
            ShowNamedObjectBase((NamedObjectBase)item);
            return true;
        }

        private void fillFolder(TreeNode folderNode, FolderCollection folders)
        {
            Folder folder = (Folder)folderNode.Tag;
            foreach (Folder subFolder in folders)
            {
                show(subFolder);
                fillFolder(nodes[subFolder.Guid], symbolLibService.GetSubFolders(subFolder.Guid));
            }
            if (folder.FolderObjectType == ObjectType.Symbol)
            {
                foreach (Symbol symbol in symbolLibService.GetSymbols(folder.Guid))
                    show(symbol);
            }
            else
            {
                foreach (PaintObject paintObject in symbolLibService.GetPaintObjects(folder.Guid))
                    show(paintObject);
            }
        }

        private TreeNode parentNode(NamedObjectBase item)
        {
            TreeNode node = null;
            if (item is Folder)
                node = find(((Folder)item).Parent) ?? (((Folder)item).FolderObjectType == ObjectType.Symbol ? symbolsNode : paintObjectsNode);
            else if (item is Symbol)
                node = find(((Symbol)item).Parent) ?? symbolsNode;
            else if (item is PaintObject)
                node = find(((PaintObject)item).Parent) ?? paintObjectsNode;
            else if (item is DataType)
                node = dataTypesNode;
            else if (item is Region)
                node = find(((Region)item).Country != null ? ((Region)item).Country.Guid : ((Region)item).CountryId);
            else if (item is Country)
                node = countriesNode;
            else if (item is EnergySupplier)
                node = energySuppliersNode;
            else if (item is NetworkOperator)
                node = networkOperatorsNode;
            return node;
        }

        private TreeNode find(Guid guid)
        {
            TreeNode node;
            return guid != Guid.Empty && nodes.TryGetValue(guid, out node) ? node : null;
        }

        private TreeNode show(NamedObjectBase item)
        {
            TreeNode parent = parentNode(item);
            if (parent == null)
                return null;
            TreeNode node;
            if (nodes.TryGetValue(item.Guid, out node))
            {
                node.Text = item.Name;
                node.Tag = item;
                if (node.Parent != parent)
                {
                    node.Remove();
                    parent.Nodes.Add(node);
                }
            }
            else
            {
                node = addNode(parent.Nodes, item, imageOf(item));
                nodes[item.Guid] = node;
            }
            return node;
        }

        private static TreeNode addNode(TreeNodeCollection collection, NamedObjectBase item, int image)
        {
            TreeNode node = collection.Add(item.Name);
            node.Tag = item;
            node.ImageIndex = node.SelectedImageIndex = image;
            return node;
        }

        private static int imageOf(NamedObjectBase item)
        {
            if (item is Folder) return 0;
            if (item is Symbol) return 1;
            if (item is PaintObject) return 2;
            if (item is DataType) return 3;
            if (item is Country || item is Region) return 4;
            return 5;
        }

        private void remove(NamedObjectBase item)
        {
            TreeNode node;
            if (item == null || !nodes.TryGetValue(item.Guid, out node))
                return;
            foreach (Guid guid in new List<Guid>(nodes.Keys))
            {
                for (TreeNode up = nodes[guid]; up != null; up = up.Parent)
                {
                    if (up == node)
                    {
                        nodes.Remove(guid);
                        break;
                    }
                }
            }
            node.Remove();
            if (clipboard != null && clipboard.Guid == item.Guid)
                clipboard = null;
            SetMenuStates();
        }

        #endregion
    }
}
