// Stands in for the Composite UI Application Block's build-up of objects (Microsoft.Practices.ObjectBuilder
// and the injection attributes of Microsoft.Practices.CompositeUI): constructor choice, property
// injection, event and command wiring, workspace registration.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

namespace Microsoft.Practices.ObjectBuilder
{
    /// <summary>Marks the constructor the builder calls; its parameters are resolved like services.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public class InjectionConstructorAttribute : Attribute { }

    /// <summary>The property gets a new object built in the same work item.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public class CreateNewAttribute : Attribute { }
}

namespace Microsoft.Practices.CompositeUI
{
    /// <summary>
    /// The property gets the service registered under Type (or the property's type), searched from
    /// the owning work item upwards; a WorkItem type means the owning work item. A missing service throws.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public class ServiceDependencyAttribute : Attribute
    {
        public Type Type { get; set; }
    }

    /// <summary>The property gets the owning work item's State entry (by default named as the property).</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class StateAttribute : Attribute
    {
        public StateAttribute() { }
        public StateAttribute(string key) { Key = key; }
        public string Key { get; private set; }
    }

    /// <summary>The property gets the TraceSource of that name, configured by the program's config.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TraceSourceAttribute : Attribute
    {
        public TraceSourceAttribute(string sourceName) { SourceName = sourceName; }
        public string SourceName { get; private set; }
    }

    /// <summary>Marks a service class; it registers nothing by itself (the shell adds its services).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute { }

    internal static class Builder
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly Dictionary<string, TraceSource> traceSources = new Dictionary<string, TraceSource>();

        /// <summary>
        /// Creates a type through its [InjectionConstructor] (else the parameterless one), joins a
        /// work item to its parent, stores the object in the owner's items and builds it up.
        /// </summary>
        internal static object Create(Type type, WorkItem owner, string id, bool store = true)
        {
            ConstructorInfo ctor = type.GetConstructors().FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), false))
                ?? type.GetConstructor(Type.EmptyTypes);
            if (ctor == null)
                throw new InvalidOperationException(type + " has no constructor the builder can call.");
            object[] args = ctor.GetParameters().Select(p => Resolve(p.ParameterType, p.ParameterType, owner, type.Name)).ToArray();
            object obj = Call(() => ctor.Invoke(args));
            if (obj is WorkItem)
                ((WorkItem)obj).Attach(owner, id);
            if (store)
                owner.Store.Add(new KeyValuePair<string, object>(id, obj));
            BuildUp(obj, owner);
            return obj;
        }

        /// <summary>
        /// Injects the attributed properties, wires event publications, subscriptions and command
        /// handlers (undone when the work item terminates) and registers the workspaces of a control.
        /// </summary>
        internal static void BuildUp(object obj, WorkItem owner)
        {
            WorkItem context = obj as WorkItem ?? owner;
            Type type = obj.GetType();
            foreach (PropertyInfo p in type.GetProperties(Members))
            {
                object value;
                ServiceDependencyAttribute dependency = Find<ServiceDependencyAttribute>(p);
                StateAttribute state = Find<StateAttribute>(p);
                TraceSourceAttribute trace = Find<TraceSourceAttribute>(p);
                if (dependency != null)
                    value = Resolve(dependency.Type ?? p.PropertyType, p.PropertyType, context, type.Name + "." + p.Name);
                else if (Find<CreateNewAttribute>(p) != null)
                    value = context.Items.AddNew(p.PropertyType, null);
                else if (state != null)
                    value = context.State[state.Key ?? p.Name];
                else if (trace != null)
                    value = TraceSourceNamed(trace.SourceName);
                else
                    continue;
                Call(() => p.GetSetMethod(true).Invoke(obj, new[] { value }));
            }
            foreach (EventInfo e in type.GetEvents())
            {
                foreach (EventPublicationAttribute a in e.GetCustomAttributes(typeof(EventPublicationAttribute), true))
                    context.Teardown.Add(context.Broker.Publish(a.Topic, a.Scope, obj, e, context));
            }
            foreach (MethodInfo m in type.GetMethods(Members))
            {
                foreach (EventSubscriptionAttribute a in m.GetCustomAttributes(typeof(EventSubscriptionAttribute), true))
                    context.Teardown.Add(context.Broker.Subscribe(a.Topic, obj, m, context));
                foreach (CommandHandlerAttribute a in m.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
                {
                    Command command = context.Commands[a.CommandName];
                    EventHandler handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), obj, m);
                    command.ExecuteAction += handler;
                    context.Teardown.Add(() => command.ExecuteAction -= handler);
                }
            }
            Control control = obj as Control;
            if (control != null)
            {
                RegisterWorkspaces(control, context);
                // A view that gets the focus makes its work item the active one.
                if (context.Parent != null && !(control is Form))
                    control.Enter += delegate { context.Activate(); };
            }
        }

        private static object Resolve(Type wanted, Type target, WorkItem context, string what)
        {
            object value = typeof(WorkItem).IsAssignableFrom(wanted) ? context : context.Services.Get(wanted);
            if (value == null || !target.IsInstanceOfType(value))
                throw new InvalidOperationException("No " + wanted + " for " + what + " in work item " + context.ID + ".");
            return value;
        }

        private static void RegisterWorkspaces(Control control, WorkItem workItem)
        {
            if (control is IWorkspace && !string.IsNullOrEmpty(control.Name))
                workItem.Workspaces.Add((IWorkspace)control, control.Name);
            foreach (Control child in control.Controls)
                RegisterWorkspaces(child, workItem);
        }

        private static TraceSource TraceSourceNamed(string name)
        {
            lock (traceSources)
            {
                TraceSource source;
                if (!traceSources.TryGetValue(name, out source))
                    traceSources[name] = source = new TraceSource(name);
                return source;
            }
        }

        private static T Find<T>(PropertyInfo p) where T : Attribute
        {
            return (T)Attribute.GetCustomAttribute(p, typeof(T));
        }

        /// <summary>Calls through reflection and rethrows what the called code threw.</summary>
        internal static object Call(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }
    }
}
