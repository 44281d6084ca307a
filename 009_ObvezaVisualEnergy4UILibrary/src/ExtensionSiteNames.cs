/*
 * Names the shell's extension sites (menus, status bar, tool strips and tree views) as strings of
 * the kind IShellExtensionService's add methods take as extensionSiteName. The fields are static
 * readonly rather than const, so callers read them at run time and a change needs no rebuild of
 * other assemblies. They cannot, however, be used as attribute arguments or switch labels.
 */
namespace Obveza.VisualEnergy4.UI.Library
{
    public class ExtensionSiteNames
    {
        public static readonly string MAINMENU = "mainMenu";
        public static readonly string VIEWMENUDROPDOWN = "viewDropDown";
        public static readonly string MAINSTATUS = "mainStatus";
        public static readonly string FILEMENU = "fileMenu";
        public static readonly string HELPMENU = "helpMenu";
        public static readonly string FILEADDDROPDOWN = "fileAddDropDown";
        public static readonly string ADDBUTTONDROPDOWN = "addButtonDropDown";
        public static readonly string MAINTOOLSTRIP = "mainToolStrip";
        public static readonly string MODULESTOOLSTRIP = "modulesToolStrip";
        public static readonly string PROJECTS = "projects";
        public static readonly string PROJECT = "project";
        public static readonly string SYMBOLLIB = "symbolLib";
        /// <summary>
        /// Tree-view sites: one for servers, one for the main module and five for editor modules.
        /// </summary>
        public static readonly string SERVERTREEVIEW = "serverTreeView";
        public static readonly string MAINMODULETREEVIEW = "mainModuleTreeView";
        public static readonly string SYMBOLLIBMODULETREEVIEW = "symbolLibModuleTreeView";
        public static readonly string COMMUNICATIONMODULETREEVIEW = "communicationModuleTreeView";
        public static readonly string AUTOMATIONMODULETREEVIEW = "automationModuleTreeView";
        public static readonly string LICENSEMODULETREEVIEW = "licenseModuleTreeView";
        public static readonly string USERMODULETREEVIEW = "userModuleTreeView";
    }
}
