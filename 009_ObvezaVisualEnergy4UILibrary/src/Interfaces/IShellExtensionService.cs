using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.CompositeUI;

namespace Obveza.VisualEnergy4.UI.Library.Interfaces
{
    /// <summary>
    /// The three workspaces that callers of IShellExtensionService choose from. The names the
    /// module uses stand for them: Side and Toolbox for the side workspace, Modal, Dialog,
    /// Floating, Window and Page for the window workspace.
    /// </summary>
    public enum ShellWorkspaceType {SideWorkspace, ContentWorkspace, WindowWorkspace,
        Side, Toolbox, Modal, Dialog, Floating, Window, Page}
    
    /// <summary>
    /// The shell's service through which modules place views, menu entries, toolbar items and shell
    /// text.
    /// </summary>
    public interface IShellExtensionService
    {
        void ShowInWorkspace(Control smartPart, ShellWorkspaceType shellWorkspaceType);
        void ShowInWorkspace(Control smartPart, ISmartPartInfo smartPartInfo, ShellWorkspaceType shellWorkspaceType);
        /// <summary>
        /// Only this overload returns the created item, so a caller can attach sub-items to it.
        /// </summary>
        ToolStripMenuItem AddToolStripMenuItem(string name, Image icon, string extensionSiteName, string commandName);
        /// <summary>
        /// The command name links the button to its command handler.
        /// </summary>
        void AddToolStripButton(string name, Image icon, string extensionSiteName, string commandName);
        void AddToolStripButton(string name, Image icon, string extensionSiteName, string commandName, 
            ToolStripItemDisplayStyle displayStyle);
        void AddToolStripLinkLabel(string name, Image icon, string extensionSiteName, string commandName);
        /// <summary>
        /// Sets the shell's status text.
        /// </summary>
        void SetStatusText(string statusNext);
        void SetApplicationText(string applicationText);
        void ApplyTabSmartPartInfo(Control smartPart, TabSmartPartInfo smartPartInfo);
        void SetTabIcon(Control smartPart, string imageKey, Image image);
        /// <summary>
        /// Takes the workspace explicitly for a part not shown in the default one.
        /// </summary>
        void SetTabIcon(Control smartPart, ShellWorkspaceType shellWorkspaceType, 
            string imageKey, Image image);
    }
}
