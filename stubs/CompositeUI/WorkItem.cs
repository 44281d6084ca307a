// Stands in for the Composite UI Application Block's WorkItem, WorkItemStatus and State
// (Microsoft.Practices.CompositeUI): the container that owns items, services, commands and state.
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;

namespace Microsoft.Practices.CompositeUI
{
    public enum WorkItemStatus { Active, Inactive, Terminated }

    /// <summary>A string-keyed bag of values; a missing key reads as null.</summary>
    public class State
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            get { object value; return values.TryGetValue(key, out value) ? value : null; }
            set { values[key] = value; }
        }
    }

    /// <summary>
    /// A unit of work: its items (child work items and views among them), services found up the
    /// parent chain, commands, workspaces, UI extension sites and state. One work item per root is
    /// active at a time.
    /// </summary>
    public class WorkItem
    {
        internal readonly List<KeyValuePair<string, object>> Store = new List<KeyValuePair<string, object>>();
        internal readonly List<Action> Teardown = new List<Action>();
        internal Broker Broker;
        private WorkItem parent, active;
        private bool terminating;

        public WorkItem()
        {
            Items = new ManagedObjectCollection<object>(this, o => true);
            WorkItems = new ManagedObjectCollection<WorkItem>(this, o => o is WorkItem);
            SmartParts = new ManagedObjectCollection<object>(this, o => o is System.Windows.Forms.Control);
            Commands = new ManagedObjectCollection<Command>(this, o => o is Command, FindOrCreateCommand);
            Services = new ServiceCollection(this);
            Workspaces = new WorkspaceCollection();
            UIExtensionSites = new UIExtensionSiteCollection();
            State = new State();
            Status = WorkItemStatus.Inactive;
            Broker = new Broker();
        }

        public event EventHandler Activated, Deactivated, RunStarted, Terminating, Terminated;

        public string ID { get; set; }
        public WorkItem Parent { get { return parent; } }
        public WorkItem RootWorkItem { get { return parent == null ? this : parent.RootWorkItem; } }
        public WorkItemStatus Status { get; private set; }
        public State State { get; private set; }
        public ManagedObjectCollection<object> Items { get; private set; }
        public ManagedObjectCollection<WorkItem> WorkItems { get; private set; }
        public ManagedObjectCollection<object> SmartParts { get; private set; }
        public ManagedObjectCollection<Command> Commands { get; private set; }
        public ServiceCollection Services { get; private set; }
        public WorkspaceCollection Workspaces { get; private set; }
        public UIExtensionSiteCollection UIExtensionSites { get; private set; }

        /// <summary>Joins this work item under its parent before anything is injected.</summary>
        internal void Attach(WorkItem owner, string id)
        {
            parent = owner;
            ID = id;
            Broker = owner.RootWorkItem.Broker;
        }

        public void Run()
        {
            OnRunStarted();
        }

        /// <summary>Makes this the active work item of its root; the one active before is deactivated.</summary>
        public void Activate()
        {
            if (Status != WorkItemStatus.Inactive)
                return;
            WorkItem root = RootWorkItem;
            if (root.active != null && root.active != this)
                root.active.Deactivate();
            root.active = this;
            Status = WorkItemStatus.Active;
            OnActivated();
        }

        public void Deactivate()
        {
            if (Status != WorkItemStatus.Active)
                return;
            Status = WorkItemStatus.Inactive;
            if (RootWorkItem.active == this)
                RootWorkItem.active = null;
            OnDeactivated();
        }

        /// <summary>
        /// Ends the work item once: OnTerminating while everything is intact, then the status, the
        /// event and command wiring, the children, the disposable items and the place in the parent.
        /// </summary>
        public void Terminate()
        {
            if (terminating)
                return;
            terminating = true;
            OnTerminating();
            Status = WorkItemStatus.Terminated;
            if (RootWorkItem.active == this)
                RootWorkItem.active = null;
            foreach (Action undo in Teardown.ToArray())
                undo();
            Teardown.Clear();
            foreach (WorkItem child in new List<WorkItem>(WorkItems))
                child.Terminate();
            foreach (object item in new List<object>(Items))
            {
                if (item is IDisposable && !(item is WorkItem))
                    ((IDisposable)item).Dispose();
            }
            Store.Clear();
            if (parent != null)
                parent.Items.Remove(this);
            OnTerminated();
        }

        protected virtual void OnActivated() { Raise(Activated); }
        protected virtual void OnDeactivated() { Raise(Deactivated); }
        protected virtual void OnRunStarted() { Raise(RunStarted); }
        protected virtual void OnTerminating() { Raise(Terminating); }
        protected virtual void OnTerminated() { Raise(Terminated); }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>Commands[name]: the first work item up the chain that has it, else a new one here.</summary>
        private Command FindOrCreateCommand(string name)
        {
            for (WorkItem wi = parent; wi != null; wi = wi.parent)
            {
                Command found = wi.Commands.Get<Command>(name);
                if (found != null)
                    return found;
            }
            return Commands.AddNew<Command>(name);
        }
    }
}
