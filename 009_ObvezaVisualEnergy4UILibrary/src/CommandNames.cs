/*
 * Holds the shell's command names as public string constants, so code that registers a command and
 * code that invokes it share one spelling. Because the fields are const, each use is compiled into
 * the calling assembly as a literal. A changed value therefore reaches other assemblies only after
 * they are rebuilt. The names can also appear in attribute arguments and switch labels.
 */
namespace Obveza.VisualEnergy4.UI.Library
{
    public class CommandNames
    {
        /// <summary>
        /// First group: Help, ShowConfig, and a Show/Hide pair for each of six editors.
        /// </summary>
        public const string HELP = "Help";
        public const string SHOW_CONFIG = "ShowConfig";
        public const string SHOW_PROJECTEDITOR = "ShowProjectEditor";
        public const string HIDE_PROJECTEDITOR = "HideProjectEditor";
        public const string SHOW_SYMBOLLIBEDITOR = "ShowSymbolLibEditor";
        public const string HIDE_SYMBOLLIBEDITOR = "HideSymbolLibEditor";
        public const string SHOW_LICENCEEDITOR = "ShowLicenceEditor";
        public const string HIDE_LICENCEEDITOR = "HideLicenceEditor";
        public const string SHOW_AUTOMATIONEDITOR = "ShowAutomationEditor";
        public const string HIDE_AUTOMATIONEDITOR = "HideAutomationEditor";
        public const string SHOW_COMMUNICATIONEDITOR = "ShowCommunicationEditor";
        public const string HIDE_COMMUNICATIONEDITOR = "HideCommunicationEditor";
        public const string SHOW_USEREDITOR = "ShowUserEditor";
        public const string HIDE_USEREDITOR = "HideUserEditor";

        /// <summary>
        /// Second group: document and editing commands, from New through ContextHelp.
        /// </summary>
        public const string NEW = "New";
        public const string OPEN = "Open";
        public const string SAVE = "Save";
        public const string SAVEAS = "SaveAs";
        public const string SAVEALL = "SaveAll";
        public const string PRINT = "Print";
        public const string PRINTPREVIEW = "PrintPreview";
        public const string PAGESETUP = "PageSetup";
        public const string UNDO = "Undo";
        public const string REDO = "Redo";
        public const string COPY = "Copy";
        public const string CUT = "Cut";
        public const string PASTE = "Paste";
        public const string DELETE = "Delete";
        public const string RENAME = "Rename";
        public const string EDIT = "Edit";
        public const string SELECTALL = "SelectAll";
        public const string CONTEXTHELP = "ContextHelp";
    }
}
