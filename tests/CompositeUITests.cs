using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Obveza.VisualEnergy4.UI.Library;
using Obveza.VisualEnergy4.UI.Library.Interfaces;
using Xunit;

namespace Obveza.Tests
{
    /// <summary>
    /// The Composite UI replacement (stubs/CompositeUI) as the shell (011) and the master-data
    /// module (013) use it: work items, commands, events, injection, modules and workspaces. The
    /// program's own ProfileCatalog.xml is replaced for one test, so they run apart from the shell's.
    /// </summary>
    [Collection("Program database")]
    public class CompositeUITests
    {
        #region work items in the shape of the module's

        /// <summary>A service of the shell, added to the root like SymbolLibService.</summary>
        public class LibraryService { }

        /// <summary>An editor work item: Save handler, a published and subscribed topic, one tab page.</summary>
        public class Editor : WorkItem, IShowInShell
        {
            public readonly List<WorkItemStatus> Saves = new List<WorkItemStatus>();
            public readonly List<string> Heard = new List<string>();
            public WorkItem ToTerminate;
            public bool KeepOpen;
            public Control View;

            [EventPublication("topic://NamedObjectBaseSaved", PublicationScope.Global)]
            public event EventHandler<DataEventArgs<string>> Saved;

            public void Save(string name)
            {
                Saved(this, new DataEventArgs<string>(name));
            }

            [EventSubscription("topic://NamedObjectBaseSaved")]
            public void OnSaved(object sender, DataEventArgs<string> args)
            {
                Heard.Add(args.Data);
                if (ToTerminate != null)
                    ToTerminate.Terminate();
            }

            [CommandHandler("Save")]
            public void Save(object sender, EventArgs e)
            {
                Saves.Add(Status);
            }

            /// <summary>As the editors do: one view, a closing that may be refused, the end with the view.</summary>
            public void Show(IWorkspace sideBar, IWorkspace content)
            {
                View = View ?? Items.AddNew<UserControl>("view");
                content.SmartPartClosing += (s, e) => { if (e.SmartPart == View) e.Cancel = KeepOpen; };
                View.Disposed += (s, e) =>
                {
                    if (SmartParts.ContainsObject(s))
                        SmartParts.Remove(s);
                    if (SmartParts.Count == 0 && Status != WorkItemStatus.Terminated)
                        Terminate();
                };
                content.Show(View, new TabSmartPartInfo { Title = "Land", Description = "Land bearbeiten" });
            }
        }

        /// <summary>A controller as the views get it through [CreateNew].</summary>
        public class EditorController : Controller
        {
            public WorkItem ParentWhenInjected;

            [ServiceDependency]
            public LibraryService Library { get; set; }

            [ServiceDependency(Type = typeof(WorkItem))]
            public Editor Editor { set { ParentWhenInjected = value.Parent; } }
        }

        public class EditorView : UserControl
        {
            [CreateNew]
            public EditorController Controller { get; set; }
        }

        #endregion

        [Fact]
        public void AClickRunsTheHandlersOfTheCommandFoundUpTheChainAndShowsItsStatus()
        {
            WorkItem root = new WorkItem();
            ToolStripButton button = new ToolStripButton();
            ToolStripMenuItem menuItem = new ToolStripMenuItem();
            root.Commands["Save"].AddInvoker(button, "Click");
            root.Commands["Save"].AddInvoker(menuItem, "Click");
            Editor first = root.WorkItems.AddNew<Editor>("first");
            Editor second = root.WorkItems.AddNew<Editor>("second");

            first.Activate();
            second.Activate();
            button.PerformClick();
            // Every editor's handler runs; only one work item is active at a time.
            Assert.Equal(WorkItemStatus.Inactive, Assert.Single(first.Saves));
            Assert.Equal(WorkItemStatus.Active, Assert.Single(second.Saves));

            // The editor's Commands["Save"] is the root's, so its status shows on the shell's items.
            second.Commands["Save"].Status = CommandStatus.Disabled;
            Assert.False(button.Enabled);
            Assert.False(menuItem.Enabled);
            root.Commands["Save"].Status = CommandStatus.Enabled;
            Assert.True(menuItem.Enabled);

            // A terminated editor's handler is detached and the editor leaves its parent.
            second.Terminate();
            menuItem.PerformClick();
            Assert.Single(second.Saves);
            Assert.Equal(2, first.Saves.Count);
            Assert.Null(root.Items.Get<Editor>("second"));
            Assert.Single(root.WorkItems);
        }

        [Fact]
        public void APublishedEventReachesEverySubscriberIncludingThePublisherWhileTheyLive()
        {
            WorkItem root = new WorkItem();
            Editor publisher = root.WorkItems.AddNew<Editor>("a");
            Editor other = root.WorkItems.AddNew<WorkItem>("main").WorkItems.AddNew<Editor>("b");

            publisher.Save("Symbol 1");
            Assert.Equal(new[] { "Symbol 1" }, publisher.Heard);
            Assert.Equal(new[] { "Symbol 1" }, other.Heard);

            // A subscriber that terminates a later one during delivery: the later one hears nothing.
            publisher.ToTerminate = other;
            publisher.Save("Symbol 2");
            Assert.Equal(new[] { "Symbol 1", "Symbol 2" }, publisher.Heard);
            Assert.Equal(new[] { "Symbol 1" }, other.Heard);
        }

        [Fact]
        public void ServicesAndTheOwningWorkItemAreInjectedIntoWhatAWorkItemBuilds()
        {
            WorkItem root = new WorkItem();
            LibraryService library = root.Services.AddNew<LibraryService>();
            Editor editor = root.WorkItems.AddNew<Editor>("country#1");
            Assert.Same(editor, root.Items.Get<Editor>("country#1"));

            EditorView view = editor.Items.AddNew<EditorView>("view");
            Assert.Same(library, view.Controller.Library);
            Assert.Same(editor, view.Controller.WorkItem);
            Assert.Same(root, view.Controller.ParentWhenInjected);

            // Ids are unique per work item, Get finds nothing elsewhere, a missing service throws.
            Assert.Throws<ArgumentException>(() => editor.Items.AddNew<EditorView>("view"));
            Assert.Null(root.Items.Get<EditorView>("view"));
            Assert.Throws<ArgumentException>(() => root.Services.AddNew<LibraryService>());
            Assert.Throws<InvalidOperationException>(() => new WorkItem().Items.AddNew<EditorView>());
        }

        #region a shell and a module

        public class Shell : Form
        {
            private readonly WorkItem workItem;
            private readonly IWorkItemTypeCatalogService catalog;
            internal readonly TabWorkspace Content = new TabWorkspace { Name = "tabWorkspace" };
            internal LibraryService LibraryAtLogin;
            internal readonly List<IShowInShell> Shown = new List<IShowInShell>();

            public Shell() { }

            [InjectionConstructor]
            public Shell(WorkItem workItem, IWorkItemTypeCatalogService catalog)
            {
                this.workItem = workItem;
                this.catalog = catalog;
                Controls.Add(new Panel { Controls = { Content } });
                Content.Name = WorkspaceNames.CONTENTWORKSPACE;
                LibraryAtLogin = workItem.RootWorkItem.Services.Get<LibraryService>();
            }

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                catalog.CreateEachWorkItem<IShowInShell>(workItem, item =>
                {
                    Shown.Add(item);
                    item.Show(null, Content);
                });
                BeginInvoke((Action)Close);
            }
        }

        public class ShellApplication : FormShellApplication<WorkItem, Shell>
        {
            internal Shell TheShell { get { return Shell; } }

            protected override void AddServices()
            {
                base.AddServices();
                RootWorkItem.Services.AddNew<LibraryService>();
            }

            protected override void AfterShellCreated()
            {
                base.AfterShellCreated();
                RootWorkItem.Services.Add<IWorkspace>(Shell.Content);
            }
        }

        public class Module : ModuleInit
        {
            internal static Module Loaded;
            internal IWorkItemTypeCatalogService Catalog;
            internal WorkItem Root;
            internal IWorkspace Content;

            [TraceSource("Obveza.VisualEnergy4.UI.Shell.SymbolLibModule")]
            public TraceSource TraceSource { get; set; }

            [ServiceDependency]
            public IWorkItemTypeCatalogService WorkitemCatalog { set { Catalog = value; } }

            [ServiceDependency(Type = typeof(IWorkspace))]
            public IWorkspace ShellContent { set { Content = value; } }

            [ServiceDependency(Type = typeof(WorkItem))]
            public WorkItem RootWorkItem { set { Root = value; } }

            public override void Load()
            {
                Loaded = this;
                Catalog.RegisterWorkItem<Editor>();
            }
        }

        #endregion

        [Fact]
        public void TheShellLoadsTheCatalogueModulesAfterItsSetUpAndShowsTheirWorkItems()
        {
            string catalog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProfileCatalog.xml");
            string program = File.ReadAllText(catalog);
            File.WriteAllText(catalog, "<SolutionProfile><Modules><ModuleInfo AssemblyFile=\"" + typeof(Module).Assembly.Location + "\" /></Modules></SolutionProfile>");
            ShellApplication application = new ShellApplication();
            try
            {
                application.Run();
            }
            finally
            {
                File.WriteAllText(catalog, program);
            }

            Shell shell = application.TheShell;
            Assert.NotNull(shell.LibraryAtLogin);
            Assert.Same(shell.Content, application.RootWorkItem.Workspaces[WorkspaceNames.CONTENTWORKSPACE]);
            Assert.Null(application.RootWorkItem.Workspaces["tabWorkspace"]);
            Module module = Module.Loaded;
            Assert.Same(application.RootWorkItem, module.Root);
            Assert.Same(shell.Content, module.Content);
            Assert.NotNull(module.TraceSource);
            // The shell's OnLoad created the module's editor under the root, which showed its view;
            // closing the shell disposed the view, which ended the editor.
            Editor editor = (Editor)Assert.Single(shell.Shown);
            Assert.Same(application.RootWorkItem, editor.Parent);
            Assert.True(editor.View.IsDisposed);
            Assert.Equal(WorkItemStatus.Terminated, editor.Status);
            Assert.Empty(application.RootWorkItem.WorkItems);
        }

        [Fact]
        public void ATabWorkspaceShowsAPartOnceAndClosesItUnlessAHandlerCancels()
        {
            WorkItem root = new WorkItem();
            Editor editor = root.WorkItems.AddNew<Editor>("country#1");
            using (TabWorkspace content = new TabWorkspace())
            {
                List<object> activated = new List<object>();
                content.SmartPartActivated += (s, e) => activated.Add(e.SmartPart);
                UserControl other = new UserControl();
                content.Show(other, new SmartPartInfo("Region", "Region bearbeiten"));
                editor.Show(null, content);
                content.Show(other);
                editor.Show(null, content);

                Assert.Equal(2, content.TabCount);
                Assert.Equal(new object[] { other, editor.View, other, editor.View }, activated);
                Assert.Equal("Land", content.Pages[editor.View].Text);
                Assert.Equal("Land bearbeiten", content.Pages[editor.View].ToolTipText);

                editor.KeepOpen = true;
                content.Close(editor.View);
                Assert.Contains(editor.View, content.SmartParts);

                // Closed: out of the workspace, not disposed; the next part becomes active.
                editor.KeepOpen = false;
                content.Close(editor.View);
                Assert.DoesNotContain(editor.View, content.SmartParts);
                Assert.False(editor.View.IsDisposed);
                Assert.Same(other, content.ActiveSmartPart);
                Assert.Null(content.Pages[editor.View]);

                // The caller disposes the view; the editor then ends.
                editor.View.Dispose();
                Assert.Equal(WorkItemStatus.Terminated, editor.Status);
                Assert.Empty(root.WorkItems);

                // A disposed part leaves without a closing that could be refused.
                content.SmartPartClosing += (s, e) => e.Cancel = true;
                other.Dispose();
                Assert.Empty(content.SmartParts);
                Assert.Equal(0, content.TabCount);
            }
        }

        [Fact]
        public void AModalWindowBlocksUntilItClosesAndLeavesThePartToTheCaller()
        {
            WindowWorkspace windows = new WindowWorkspace(null);
            List<object> closing = new List<object>();
            windows.SmartPartClosing += (s, e) => closing.Add(e.SmartPart);
            UserControl help = new UserControl();
            help.HandleCreated += (s, e) => help.BeginInvoke((Action)(() => help.FindForm().Close()));

            windows.Show(help, new WindowSmartPartInfo { Title = "Hilfe", Modal = true, Width = 600, Height = 400 });

            Assert.Equal(new object[] { help }, closing);
            Assert.Empty(windows.SmartParts);
            Assert.Null(help.Parent);
            Assert.False(help.IsDisposed);
            help.Dispose();
        }
    }
}
