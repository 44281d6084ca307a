/*
 * Names the side, content and window workspaces; static readonly, so read at run time.
 */
namespace Obveza.VisualEnergy4.UI.Library
{
    public class WorkspaceNames
    {
        public static readonly string SIDEWORKSPACE = "sideWorkspace";
        public static readonly string CONTENTWORKSPACE = "contentWorkspace";
        public static readonly string WINDOWWORKSPACE = "windowWorkSpace";
    }
}
