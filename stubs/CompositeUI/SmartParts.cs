// Stands in for the Composite UI Application Block's smart part contracts (Microsoft.Practices.CompositeUI.SmartParts):
// IWorkspace, ISmartPartInfo, SmartPartInfo and the workspace event arguments, with the bookkeeping
// that the workspaces share.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.SmartParts
{
    /// <summary>A place that shows views (smart parts).</summary>
    public interface IWorkspace
    {
        event EventHandler<WorkspaceEventArgs> SmartPartActivated;
        event EventHandler<WorkspaceCancelEventArgs> SmartPartClosing;

        ReadOnlyCollection<object> SmartParts { get; }
        object ActiveSmartPart { get; }

        void Show(object smartPart);
        void Show(object smartPart, ISmartPartInfo smartPartInfo);
        void Activate(object smartPart);

        /// <summary>Raises SmartPartClosing and, unless a handler cancels, removes the part without disposing it.</summary>
        void Close(object smartPart);
    }

    public interface ISmartPartInfo
    {
        string Title { get; set; }
        string Description { get; set; }
    }

    public class SmartPartInfo : ISmartPartInfo
    {
        public SmartPartInfo() { }
        public SmartPartInfo(string title, string description) { Title = title; Description = description; }
        public string Title { get; set; }
        public string Description { get; set; }
    }

    public class WorkspaceEventArgs : EventArgs
    {
        public WorkspaceEventArgs(object smartPart) { SmartPart = smartPart; }
        public object SmartPart { get; private set; }
    }

    public class WorkspaceCancelEventArgs : CancelEventArgs
    {
        public WorkspaceCancelEventArgs(object smartPart) { SmartPart = smartPart; }
        public object SmartPart { get; private set; }
    }

    /// <summary>
    /// What every workspace does alike: the parts in show order, the active one, showing a part
    /// again activates it, a cancellable close, and a disposed part leaving without SmartPartClosing.
    /// The workspace supplies how a part is placed, selected, taken out and labelled.
    /// </summary>
    internal sealed class SmartPartHost
    {
        private readonly List<object> parts = new List<object>();
        private readonly IWorkspace workspace;
        internal Action<Control, ISmartPartInfo> Place, Apply;
        internal Action<Control> Select, TakeOut;
        internal Func<object> Next;
        internal EventHandler<WorkspaceEventArgs> Activated;
        internal EventHandler<WorkspaceCancelEventArgs> Closing;

        internal SmartPartHost(IWorkspace workspace)
        {
            this.workspace = workspace;
            Next = () => parts.Count > 0 ? parts[parts.Count - 1] : null;
        }

        internal ReadOnlyCollection<object> Parts { get { return parts.AsReadOnly(); } }
        internal object Active { get; private set; }

        internal void Show(object smartPart, ISmartPartInfo info)
        {
            Control part = (Control)smartPart;
            if (parts.Contains(part))
            {
                if (info != null)
                    Apply(part, info);
            }
            else
            {
                parts.Add(part);
                part.Disposed += OnDisposed;
                Place(part, info ?? new SmartPartInfo());
            }
            Activate(part);
        }

        /// <summary>Selects the part and raises SmartPartActivated while it is still shown.</summary>
        internal void Activate(object smartPart)
        {
            if (!parts.Contains(smartPart))
                return;
            Active = smartPart;
            Select((Control)smartPart);
            if (parts.Contains(smartPart) && Activated != null)
                Activated(workspace, new WorkspaceEventArgs(smartPart));
        }

        /// <summary>Closes the part unless a SmartPartClosing handler cancels; true when it left.</summary>
        internal bool Close(object smartPart)
        {
            if (!parts.Contains(smartPart))
                return true;
            WorkspaceCancelEventArgs e = new WorkspaceCancelEventArgs(smartPart);
            if (Closing != null)
                Closing(workspace, e);
            if (!e.Cancel)
                Remove((Control)smartPart);
            return !e.Cancel;
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            Remove((Control)sender);
        }

        private void Remove(Control part)
        {
            if (!parts.Remove(part))
                return;
            part.Disposed -= OnDisposed;
            TakeOut(part);
            if (Active == part)
            {
                Active = null;
                Activate(Next());
            }
        }
    }
}
