/*
 * Contract for a view that shows itself in side-bar and content workspaces.
 */
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Obveza.VisualEnergy4.UI.Library.Interfaces
{
    public interface IShowInShell
    {
        void Show(IWorkspace sideBar, IWorkspace content);
    }
}
