// Stands in for the Composite UI Application Block's commands (Microsoft.Practices.CompositeUI.Commands):
// Command with its invokers and status, CommandStatus and [CommandHandler].
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Microsoft.Practices.CompositeUI.Commands
{
    public enum CommandStatus { Enabled, Disabled, Unavailable }

    /// <summary>Marks a method (object sender, EventArgs e) that runs when the named command executes.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandHandlerAttribute : Attribute
    {
        public CommandHandlerAttribute(string commandName) { CommandName = commandName; }
        public string CommandName { get; private set; }
    }

    /// <summary>
    /// A named command: every attached invoker event executes it while it is enabled, and its
    /// status is shown on the invokers (Enabled, and Visible for Unavailable).
    /// </summary>
    public class Command
    {
        private static readonly MethodInfo onInvoke = typeof(Command).GetMethod("OnInvoke", BindingFlags.Instance | BindingFlags.NonPublic);
        private readonly List<object> invokers = new List<object>();
        private CommandStatus status = CommandStatus.Enabled;

        public event EventHandler ExecuteAction;

        public CommandStatus Status
        {
            get { return status; }
            set
            {
                CommandStatus old = status;
                status = value;
                foreach (object invoker in invokers)
                    Show(invoker, old);
            }
        }

        /// <summary>Hooks the invoker's event (a Click of a tool-strip item or control) to this command.</summary>
        public void AddInvoker(object invoker, string eventName)
        {
            EventInfo e = invoker.GetType().GetEvent(eventName);
            if (e == null)
                throw new ArgumentException(invoker.GetType() + " has no event " + eventName + ".", "eventName");
            e.AddEventHandler(invoker, Delegate.CreateDelegate(e.EventHandlerType, this, onInvoke));
            invokers.Add(invoker);
            Show(invoker, CommandStatus.Enabled);
        }

        public void Execute()
        {
            if (ExecuteAction != null)
                ExecuteAction(this, EventArgs.Empty);
        }

        private void OnInvoke(object sender, EventArgs e)
        {
            if (status == CommandStatus.Enabled)
                Execute();
        }

        private void Show(object invoker, CommandStatus old)
        {
            Set(invoker, "Enabled", status == CommandStatus.Enabled);
            if (status == CommandStatus.Unavailable || old == CommandStatus.Unavailable)
                Set(invoker, "Visible", status != CommandStatus.Unavailable);
        }

        private static void Set(object invoker, string property, bool value)
        {
            PropertyInfo p = invoker.GetType().GetProperty(property, typeof(bool));
            if (p != null && p.CanWrite)
                p.SetValue(invoker, value, null);
        }
    }
}
