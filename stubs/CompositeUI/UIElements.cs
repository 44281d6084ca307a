// Stands in for the Composite UI Application Block's UI extension sites (Microsoft.Practices.CompositeUI.UIElements):
// named places in the shell (tool strips, menu strips, status strips, drop-down item lists) that
// modules add items to.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.UIElements
{
    public class UIExtensionSiteCollection
    {
        private readonly Dictionary<string, UIExtensionSite> sites = new Dictionary<string, UIExtensionSite>();

        /// <summary>The registered site; an unknown name throws.</summary>
        public UIExtensionSite this[string name]
        {
            get
            {
                UIExtensionSite site;
                if (!sites.TryGetValue(name, out site))
                    throw new KeyNotFoundException("No UI extension site named " + name + " is registered.");
                return site;
            }
        }

        /// <summary>Registers a ToolStrip (menu and status strips too) or a ToolStripItemCollection.</summary>
        public void RegisterSite(string name, object uiElement)
        {
            ToolStripItemCollection items = uiElement is ToolStrip ? ((ToolStrip)uiElement).Items : uiElement as ToolStripItemCollection;
            if (items == null)
                throw new ArgumentException("No adapter for " + uiElement + ".", "uiElement");
            sites.Add(name, new UIExtensionSite(items));
        }
    }

    public class UIExtensionSite
    {
        private readonly ToolStripItemCollection items;

        internal UIExtensionSite(ToolStripItemCollection items)
        {
            this.items = items;
        }

        /// <summary>Appends the item to the site.</summary>
        public T Add<T>(T item) where T : ToolStripItem
        {
            items.Add(item);
            return item;
        }
    }
}
