// Stands in for the Composite UI Application Block's Windows Forms workspaces and smart part infos
// (Microsoft.Practices.CompositeUI.WinForms): TabWorkspace, WindowWorkspace, ZoneWorkspace,
// TabSmartPartInfo, WindowSmartPartInfo, and the shell's own tab workspace (KbrTabWorkspace,
// ObvezaTabWorkspace, ObvezaTabPage, KbrTabScrollButtonStyle).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms.Controls;

namespace Microsoft.Practices.CompositeUI.WinForms.Controls
{
    public enum KbrTabScrollButtonStyle { Standard, Always, Never }
}

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>Where a new tab goes; Bottom appends like End.</summary>
    public enum TabPosition { Beginning, End, Bottom }

    public class TabSmartPartInfo : SmartPartInfo
    {
        public TabSmartPartInfo() { Position = TabPosition.End; }
        public TabPosition Position { get; set; }
    }

    public class WindowSmartPartInfo : SmartPartInfo
    {
        public WindowSmartPartInfo() { ControlBox = MaximizeBox = MinimizeBox = true; }
        public bool ControlBox { get; set; }
        public bool MaximizeBox { get; set; }
        public bool MinimizeBox { get; set; }
        public bool Modal { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public FormStartPosition StartPosition { get; set; }
    }

    /// <summary>The tab page that shows a smart part, looked up by the part; null when not shown.</summary>
    public class TabPageLookup<TPage> where TPage : TabPage
    {
        private readonly TabWorkspace workspace;

        internal TabPageLookup(TabWorkspace workspace) { this.workspace = workspace; }

        public TPage this[object smartPart] { get { return workspace.PageOf(smartPart) as TPage; } }
    }

    /// <summary>
    /// A tab control showing one part per tab: Title is the tab text, Description its tooltip.
    /// Selecting a tab, by the user or by code, raises SmartPartActivated.
    /// </summary>
    public class TabWorkspace : TabControl, IWorkspace
    {
        private readonly SmartPartHost host;
        private readonly Dictionary<Control, TabPage> pages = new Dictionary<Control, TabPage>();
        private bool selecting;

        public TabWorkspace()
        {
            host = new SmartPartHost(this);
            host.Place = (part, info) =>
            {
                TabPage page = CreatePage();
                page.Controls.Add(part);
                part.Dock = DockStyle.Fill;
                pages[part] = page;
                host.Apply(part, info);
                TabSmartPartInfo tab = info as TabSmartPartInfo;
                Quietly(() =>
                {
                    if (tab != null && tab.Position == TabPosition.Beginning)
                        TabPages.Insert(0, page);
                    else
                        TabPages.Add(page);
                });
            };
            host.Apply = (part, info) =>
            {
                pages[part].Text = info.Title;
                pages[part].ToolTipText = info.Description;
            };
            host.Select = part => Quietly(() => SelectedTab = pages[part]);
            host.TakeOut = part =>
            {
                TabPage page = pages[part];
                pages.Remove(part);
                Quietly(() =>
                {
                    // Mono gives a removed selected page's place to the next page but leaves that
                    // hidden: the next page is selected first.
                    if (SelectedTab == page && SelectedIndex < TabCount - 1)
                        SelectedIndex++;
                    page.Controls.Remove(part);
                    TabPages.Remove(page);
                });
                page.Dispose();
            };
            host.Next = () => PartOn(SelectedTab) ?? pages.Keys.FirstOrDefault();
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated { add { host.Activated += value; } remove { host.Activated -= value; } }
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing { add { host.Closing += value; } remove { host.Closing -= value; } }

        public ReadOnlyCollection<object> SmartParts { get { return host.Parts; } }
        public object ActiveSmartPart { get { return host.Active; } }
        public TabPageLookup<TabPage> Pages { get { return new TabPageLookup<TabPage>(this); } }

        public void Show(object smartPart) { host.Show(smartPart, null); }
        public void Show(object smartPart, ISmartPartInfo smartPartInfo) { host.Show(smartPart, smartPartInfo); }
        public void Activate(object smartPart) { host.Activate(smartPart); }
        public void Close(object smartPart) { host.Close(smartPart); }

        /// <summary>Relabels the part's tab; a part that is not shown is ignored.</summary>
        public void ApplySmartPartInfo(object smartPart, ISmartPartInfo smartPartInfo)
        {
            if (PageOf(smartPart) != null)
                host.Apply((Control)smartPart, smartPartInfo);
        }

        protected virtual TabPage CreatePage() { return new TabPage(); }

        internal TabPage PageOf(object smartPart)
        {
            TabPage page;
            return smartPart is Control && pages.TryGetValue((Control)smartPart, out page) ? page : null;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!selecting)
                host.Activate(PartOn(SelectedTab));
        }

        private Control PartOn(TabPage page)
        {
            return pages.Where(p => p.Value == page).Select(p => p.Key).FirstOrDefault();
        }

        /// <summary>Changes the tabs without the selection change counting as an activation.</summary>
        private void Quietly(Action change)
        {
            selecting = true;
            try { change(); }
            finally { selecting = false; }
        }
    }

    /// <summary>The shell's tab workspace whose pages carry an image index.</summary>
    public class ObvezaTabWorkspace : TabWorkspace
    {
        public new TabPageLookup<ObvezaTabPage> Pages { get { return new TabPageLookup<ObvezaTabPage>(this); } }

        protected override TabPage CreatePage() { return new ObvezaTabPage(); }
    }

    public class ObvezaTabPage : TabPage { }

    /// <summary>The shell's side workspace; its designer properties are kept, TabDock places the tabs.</summary>
    public class KbrTabWorkspace : ObvezaTabWorkspace
    {
        public Color ActiveColor { get; set; }
        public Color InactiveColor { get; set; }
        public Color BorderColor { get; set; }
        public int ImageIndex { get; set; }
        public KbrTabScrollButtonStyle ScrollButtonStyle { get; set; }
        public object TabDrawer { get; set; }
        public Font TabFont { get { return Font; } set { Font = value; } }

        public DockStyle TabDock
        {
            get { return Alignment == TabAlignment.Bottom ? DockStyle.Bottom : Alignment == TabAlignment.Left ? DockStyle.Left : Alignment == TabAlignment.Right ? DockStyle.Right : DockStyle.Top; }
            set { Alignment = value == DockStyle.Bottom ? TabAlignment.Bottom : value == DockStyle.Left ? TabAlignment.Left : value == DockStyle.Right ? TabAlignment.Right : TabAlignment.Top; }
        }
    }

    /// <summary>
    /// Shows each part in its own window owned by the shell; a modal window blocks Show until it
    /// closes. Closing the window closes the part, which is taken out, not disposed.
    /// </summary>
    public class WindowWorkspace : IWorkspace
    {
        private readonly SmartPartHost host;
        private readonly Dictionary<Control, Form> windows = new Dictionary<Control, Form>();
        private Form closingByUser;

        public WindowWorkspace(IWin32Window owner)
        {
            host = new SmartPartHost(this);
            host.Place = (part, info) =>
            {
                Form form = new Form();
                windows[part] = form;
                part.Dock = DockStyle.Fill;
                form.Controls.Add(part);
                host.Apply(part, info);
                WindowSmartPartInfo window = info as WindowSmartPartInfo;
                form.Tag = window != null && window.Modal;
                form.FormClosing += (s, e) =>
                {
                    if (!windows.ContainsKey(part))
                        return;
                    closingByUser = form;
                    e.Cancel = !host.Close(part);
                    closingByUser = null;
                };
            };
            host.Apply = (part, info) =>
            {
                Form form = windows[part];
                form.Text = info.Title;
                WindowSmartPartInfo window = info as WindowSmartPartInfo;
                if (window == null)
                    return;
                form.ControlBox = window.ControlBox;
                form.MaximizeBox = window.MaximizeBox;
                form.MinimizeBox = window.MinimizeBox;
                form.StartPosition = window.StartPosition;
                if (window.Width > 0 && window.Height > 0)
                    form.Size = new Size(window.Width, window.Height);
            };
            host.Select = part =>
            {
                Form form = windows[part];
                if (form.Visible)
                    form.Activate();
                else if ((bool)form.Tag)
                {
                    form.ShowDialog(owner);
                    form.Dispose();
                }
                else
                    form.Show(owner);
            };
            host.TakeOut = part =>
            {
                Form form = windows[part];
                windows.Remove(part);
                form.Controls.Remove(part);
                if (form != closingByUser)
                    form.Close();
            };
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated { add { host.Activated += value; } remove { host.Activated -= value; } }
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing { add { host.Closing += value; } remove { host.Closing -= value; } }

        public ReadOnlyCollection<object> SmartParts { get { return host.Parts; } }
        public object ActiveSmartPart { get { return host.Active; } }

        public void Show(object smartPart) { host.Show(smartPart, null); }
        public void Show(object smartPart, ISmartPartInfo smartPartInfo) { host.Show(smartPart, smartPartInfo); }
        public void Activate(object smartPart) { host.Activate(smartPart); }
        public void Close(object smartPart) { host.Close(smartPart); }
    }

    /// <summary>A panel that shows parts filling it, the active one in front.</summary>
    public class ZoneWorkspace : Panel, ISupportInitialize, IWorkspace
    {
        private readonly SmartPartHost host;

        public ZoneWorkspace()
        {
            host = new SmartPartHost(this);
            host.Place = (part, info) =>
            {
                part.Dock = DockStyle.Fill;
                Controls.Add(part);
            };
            host.Apply = (part, info) => { };
            host.Select = part => part.BringToFront();
            host.TakeOut = part => Controls.Remove(part);
        }

        public event EventHandler<WorkspaceEventArgs> SmartPartActivated { add { host.Activated += value; } remove { host.Activated -= value; } }
        public event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing { add { host.Closing += value; } remove { host.Closing -= value; } }

        public ReadOnlyCollection<object> SmartParts { get { return host.Parts; } }
        public object ActiveSmartPart { get { return host.Active; } }

        public void Show(object smartPart) { host.Show(smartPart, null); }
        public void Show(object smartPart, ISmartPartInfo smartPartInfo) { host.Show(smartPart, smartPartInfo); }
        public void Activate(object smartPart) { host.Activate(smartPart); }
        public void Close(object smartPart) { host.Close(smartPart); }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
