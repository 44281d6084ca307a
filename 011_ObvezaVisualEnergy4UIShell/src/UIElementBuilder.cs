/*
 * Reads the "shellitems" configuration section and adds one menu item per element to the extension
 * site that the element names. Optionally it registers the new item's drop-down as a further site
 * and binds the item's Click to a command.
 */
using System.Configuration;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.UI.Shell.Config;
using System.Windows.Forms;

namespace Obveza.VisualEnergy4.UI.Shell
{
    public static class UIElementBuilder
    {

        public static void LoadFromConfig(WorkItem workItem, MenuStrip mainMenu)
        {
            ShellItemsSection section = (ShellItemsSection)ConfigurationManager.GetSection("shellitems");
            // A missing section means there are no configured items, and nothing is added.
            if (section == null)
                return;

            foreach (MenuItemElement itemElement in section.MenuItems)
            {
                ToolStripMenuItem menuItem = itemElement.ToMenuItem();

                workItem.UIExtensionSites[itemElement.Site].Add<ToolStripMenuItem>(menuItem);

                // The drop-down becomes a site only when this element is processed, so any element
                // that names it as Site must come later in the list.
                if (itemElement.Register)
                {
                    workItem.UIExtensionSites.RegisterSite(itemElement.RegistrationSite, menuItem.DropDownItems);
                }

                if (!string.IsNullOrEmpty(itemElement.CommandName))
                {
                    workItem.Commands[itemElement.CommandName].AddInvoker(menuItem, "Click");
                }
            }
        }
    }
}
