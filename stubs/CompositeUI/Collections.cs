// Stands in for the Composite UI Application Block's ManagedObjectCollection<T>
// (Microsoft.Practices.CompositeUI.Collections), ServiceCollection and WorkspaceCollection
// (Microsoft.Practices.CompositeUI).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.Collections
{
    /// <summary>
    /// A view of one work item's items, filtered by kind (all items, child work items, views or
    /// commands). Objects added through it are built up in that work item.
    /// </summary>
    public class ManagedObjectCollection<T> : IEnumerable<T>
    {
        private readonly WorkItem owner;
        private readonly Func<object, bool> filter;
        private readonly Func<string, T> missing;

        internal ManagedObjectCollection(WorkItem owner, Func<object, bool> filter, Func<string, T> missing = null)
        {
            this.owner = owner;
            this.filter = filter;
            this.missing = missing;
        }

        /// <summary>The item stored under the id; for commands one found up the chain or new.</summary>
        public T this[string id]
        {
            get
            {
                T item = Get<T>(id);
                return item == null && missing != null ? missing(id) : item;
            }
        }

        public int Count { get { return Entries().Count(); } }

        public TT AddNew<TT>() where TT : T { return (TT)AddNew(typeof(TT), null); }
        public TT AddNew<TT>(string id) where TT : T { return (TT)AddNew(typeof(TT), id); }

        /// <summary>Creates the object in the owning work item; a used id throws.</summary>
        internal object AddNew(Type type, string id)
        {
            id = CheckId(id);
            return Builder.Create(type, owner, id);
        }

        /// <summary>Stores an existing object under the id and builds it up.</summary>
        public void Add(T item, string id = null)
        {
            owner.Store.Add(new KeyValuePair<string, object>(CheckId(id), item));
            Builder.BuildUp(item, owner);
        }

        /// <summary>This work item's item under the id, or null; there is no search upwards.</summary>
        public TT Get<TT>(string id)
        {
            foreach (KeyValuePair<string, object> entry in Entries())
            {
                if (entry.Key == id && entry.Value is TT)
                    return (TT)entry.Value;
            }
            return default(TT);
        }

        public bool ContainsObject(T item)
        {
            return Entries().Any(e => ReferenceEquals(e.Value, item));
        }

        public void Remove(T item)
        {
            owner.Store.RemoveAll(e => ReferenceEquals(e.Value, item));
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Entries().Select(e => (T)e.Value).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        private IEnumerable<KeyValuePair<string, object>> Entries()
        {
            return owner.Store.Where(e => filter(e.Value));
        }

        private string CheckId(string id)
        {
            if (id == null)
                return Guid.NewGuid().ToString();
            if (owner.Store.Any(e => e.Key == id))
                throw new ArgumentException("An item with the id '" + id + "' already exists.", "id");
            return id;
        }
    }
}

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>Services by the type they are registered under, found from a work item upwards.</summary>
    public class ServiceCollection
    {
        private readonly WorkItem owner;
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        internal ServiceCollection(WorkItem owner)
        {
            this.owner = owner;
        }

        /// <summary>Creates and builds up a T in the owning work item and registers it as T.</summary>
        public T AddNew<T>()
        {
            CheckFree(typeof(T));
            T service = (T)Builder.Create(typeof(T), owner, null, false);
            services.Add(typeof(T), service);
            return service;
        }

        public void Add<T>(T service)
        {
            CheckFree(typeof(T));
            services.Add(typeof(T), service);
        }

        public T Get<T>()
        {
            return (T)Get(typeof(T));
        }

        internal object Get(Type type)
        {
            object service;
            if (services.TryGetValue(type, out service))
                return service;
            return owner.Parent == null ? null : owner.Parent.Services.Get(type);
        }

        private void CheckFree(Type type)
        {
            if (services.ContainsKey(type))
                throw new ArgumentException("A service of type " + type + " is already registered.");
        }
    }

    /// <summary>Workspaces by name; an unknown name gives null.</summary>
    public class WorkspaceCollection
    {
        private readonly Dictionary<string, IWorkspace> workspaces = new Dictionary<string, IWorkspace>();

        public IWorkspace this[string name]
        {
            get { IWorkspace ws; return workspaces.TryGetValue(name, out ws) ? ws : null; }
        }

        public void Add(IWorkspace workspace, string name)
        {
            workspaces[name] = workspace;
        }
    }
}
