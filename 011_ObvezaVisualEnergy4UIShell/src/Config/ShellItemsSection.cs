using System.Configuration;
using System.Windows.Forms;

namespace Obveza.VisualEnergy4.UI.Shell.Config
{
    /// <summary>
    /// The config section "shellitems": menu items that the shell adds to its extension sites,
    /// in the order written.
    /// </summary>
    public class ShellItemsSection : ConfigurationSection
    {
        [ConfigurationProperty("menuitems", IsDefaultCollection = true)]
        public MenuItemElementCollection MenuItems
        {
            get { return (MenuItemElementCollection)base["menuitems"]; }
        }
    }

    [ConfigurationCollection(typeof(MenuItemElement))]
    public class MenuItemElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new MenuItemElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((MenuItemElement)element).Label;
        }
    }

    /// <summary>
    /// A menu item: its text, the site it goes to, the site its drop-down registers and the command
    /// it invokes.
    /// </summary>
    public class MenuItemElement : ConfigurationElement
    {
        [ConfigurationProperty("label", IsRequired = true, IsKey = true)]
        public string Label
        {
            get { return (string)this["label"]; }
        }

        [ConfigurationProperty("site", IsRequired = true)]
        public string Site
        {
            get { return (string)this["site"]; }
        }

        [ConfigurationProperty("register", DefaultValue = false)]
        public bool Register
        {
            get { return (bool)this["register"]; }
        }

        [ConfigurationProperty("registrationsite", DefaultValue = "")]
        public string RegistrationSite
        {
            get { return (string)this["registrationsite"]; }
        }

        [ConfigurationProperty("commandname", DefaultValue = "")]
        public string CommandName
        {
            get { return (string)this["commandname"]; }
        }

        public ToolStripMenuItem ToMenuItem()
        {
            return new ToolStripMenuItem(Label);
        }
    }
}
