// Stands in for the Composite UI Application Block's event broker (Microsoft.Practices.CompositeUI.EventBroker)
// and DataEventArgs<T> (Microsoft.Practices.CompositeUI.Utility).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Utility
{
    public class DataEventArgs<T> : EventArgs
    {
        public DataEventArgs(T data) { Data = data; }
        public T Data { get; private set; }
    }
}

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    /// <summary>Who receives a publication: everyone, its own work item, or it and its descendants.</summary>
    public enum PublicationScope { Global, WorkItem, Descendants }

    /// <summary>Marks an event whose raising fires the topic.</summary>
    [AttributeUsage(AttributeTargets.Event, AllowMultiple = true)]
    public class EventPublicationAttribute : Attribute
    {
        public EventPublicationAttribute(string topic) : this(topic, PublicationScope.Global) { }
        public EventPublicationAttribute(string topic, PublicationScope scope) { Topic = topic; Scope = scope; }
        public string Topic { get; private set; }
        public PublicationScope Scope { get; private set; }
    }

    /// <summary>Marks a method (object sender, TArgs e) called when the topic fires.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class EventSubscriptionAttribute : Attribute
    {
        public EventSubscriptionAttribute(string topic) { Topic = topic; }
        public string Topic { get; private set; }
    }

    /// <summary>Thrown after a topic has reached all subscribers when some of them threw.</summary>
    public class EventTopicException : AggregateException
    {
        public EventTopicException(string topic, IEnumerable<Exception> errors)
            : base("Subscribers of " + topic + " failed.", errors) { }
    }

    /// <summary>
    /// One root's topics: subscribers are called synchronously in the order they were wired, from a
    /// snapshot, skipping those removed meanwhile (a handler may terminate work items).
    /// </summary>
    internal class Broker
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        private class Subscription
        {
            public string Topic;
            public object Target;
            public MethodInfo Method;
            public WorkItem WorkItem;
            public bool Removed;
        }

        private class Publication
        {
            public Broker Broker;
            public string Topic;
            public PublicationScope Scope;
            public WorkItem WorkItem;

            public void Fire<TArgs>(object sender, TArgs e)
            {
                Broker.Fire(this, sender, e);
            }
        }

        internal Action Publish(string topic, PublicationScope scope, object publisher, EventInfo e, WorkItem workItem)
        {
            Publication publication = new Publication { Broker = this, Topic = topic, Scope = scope, WorkItem = workItem };
            Type args = e.EventHandlerType.GetMethod("Invoke").GetParameters()[1].ParameterType;
            MethodInfo fire = typeof(Publication).GetMethod("Fire").MakeGenericMethod(args);
            Delegate handler = Delegate.CreateDelegate(e.EventHandlerType, publication, fire);
            e.AddEventHandler(publisher, handler);
            return () => e.RemoveEventHandler(publisher, handler);
        }

        internal Action Subscribe(string topic, object subscriber, MethodInfo method, WorkItem workItem)
        {
            Subscription s = new Subscription { Topic = topic, Target = subscriber, Method = method, WorkItem = workItem };
            subscriptions.Add(s);
            return () => { s.Removed = true; subscriptions.Remove(s); };
        }

        private void Fire(Publication publication, object sender, object e)
        {
            List<Exception> errors = new List<Exception>();
            foreach (Subscription s in subscriptions.Where(s => s.Topic == publication.Topic).ToList())
            {
                if (s.Removed || !Reaches(publication, s.WorkItem))
                    continue;
                try
                {
                    s.Method.Invoke(s.Target, new[] { sender, e });
                }
                catch (TargetInvocationException ex)
                {
                    errors.Add(ex.InnerException);
                }
            }
            if (errors.Count > 0)
                throw new EventTopicException(publication.Topic, errors);
        }

        private static bool Reaches(Publication publication, WorkItem subscriber)
        {
            if (publication.Scope == PublicationScope.Global || subscriber == publication.WorkItem)
                return true;
            if (publication.Scope == PublicationScope.Descendants)
            {
                for (WorkItem wi = subscriber.Parent; wi != null; wi = wi.Parent)
                {
                    if (wi == publication.WorkItem)
                        return true;
                }
            }
            return false;
        }
    }
}
