// Stands in for the Composite UI Application Block's Controller and ModuleInit (Microsoft.Practices.CompositeUI),
// the work item type catalogue (Microsoft.Practices.CompositeUI.Services) and the loading of the
// modules listed in ProfileCatalog.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Practices.CompositeUI.Services
{
    /// <summary>Work item types that modules register, created on demand under a parent.</summary>
    public interface IWorkItemTypeCatalogService
    {
        void RegisterWorkItem<TWorkItem>() where TWorkItem : WorkItem;

        /// <summary>Adds one child of each registered type that is a T to the parent and passes it on.</summary>
        void CreateEachWorkItem<T>(WorkItem parent, Action<T> action);
    }

    internal class WorkItemTypeCatalogService : IWorkItemTypeCatalogService
    {
        private readonly List<Type> types = new List<Type>();

        public void RegisterWorkItem<TWorkItem>() where TWorkItem : WorkItem
        {
            if (!types.Contains(typeof(TWorkItem)))
                types.Add(typeof(TWorkItem));
        }

        public void CreateEachWorkItem<T>(WorkItem parent, Action<T> action)
        {
            foreach (Type type in types.Where(t => typeof(T).IsAssignableFrom(t)).ToList())
                action((T)parent.WorkItems.AddNew(type, null));
        }
    }
}

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>Base of the controllers: the owning work item and its state.</summary>
    public class Controller
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        protected State State { get { return WorkItem.State; } }
    }

    /// <summary>A module's entry point, built up in the root work item, then AddServices and Load.</summary>
    public abstract class ModuleInit
    {
        public virtual void AddServices() { }
        public virtual void Load() { }
    }

    /// <summary>Loads the modules listed as &lt;ModuleInfo AssemblyFile="..."/&gt; in a profile catalogue.</summary>
    internal static class ModuleLoader
    {
        internal static void Load(WorkItem root, string catalog)
        {
            if (!File.Exists(catalog))
                return;
            string folder = Path.GetDirectoryName(Path.GetFullPath(catalog));
            foreach (XElement module in XDocument.Load(catalog).Descendants().Where(e => e.Name.LocalName == "ModuleInfo"))
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(folder, (string)module.Attribute("AssemblyFile")));
                foreach (Type type in assembly.GetTypes().Where(t => typeof(ModuleInit).IsAssignableFrom(t) && !t.IsAbstract))
                {
                    ModuleInit init = (ModuleInit)root.Items.AddNew(type, null);
                    init.AddServices();
                    init.Load();
                }
            }
        }
    }
}
