// Stands in for the Composite UI Application Block's FormShellApplication<TWorkItem, TShell>
// (Microsoft.Practices.CompositeUI.WinForms): the start-up of a Windows Forms shell.
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Services;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    /// <summary>
    /// Run: the root work item and its services (AddServices), the shell form built in the root
    /// with its workspaces registered by name, AfterShellCreated, the modules of ProfileCatalog.xml
    /// beside the program, then the message loop until the shell closes.
    /// </summary>
    public abstract class FormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        public TWorkItem RootWorkItem { get; private set; }
        protected TShell Shell { get; private set; }

        public void Run()
        {
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            Application.ThreadException += OnThreadException;
            try
            {
                RootWorkItem = new TWorkItem();
                Builder.BuildUp(RootWorkItem, RootWorkItem);
                RootWorkItem.Services.Add<IWorkItemTypeCatalogService>(new WorkItemTypeCatalogService());
                AddServices();
                Shell = RootWorkItem.Items.AddNew<TShell>();
                AfterShellCreated();
                ModuleLoader.Load(RootWorkItem, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProfileCatalog.xml"));
                RootWorkItem.Run();
                Application.Run(Shell);
            }
            finally
            {
                Application.ThreadException -= OnThreadException;
                AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
            }
        }

        protected virtual void AddServices() { }

        protected virtual void AfterShellCreated() { }

        public virtual void OnUnhandledException(object sender, UnhandledExceptionEventArgs e) { }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            OnUnhandledException(sender, new UnhandledExceptionEventArgs(e.Exception, false));
        }
    }
}
