using System;
using System.Collections.Generic;
using System.Threading;

namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Locks the list, so it can be used in any thread without exceptions.
    /// </summary>
    [Serializable]
    
    public class LockedList<LISTITEM> : List<LISTITEM>, IDisposable
    {
        /// <summary>
        /// A latched flag for list changes that pollers read through ListChanged; it stays set
        /// until it is reset.
        /// </summary>
        ManualResetEventSlim evListChanged = new ManualResetEventSlim(false);

        public delegate void OnListChangedDelegate(LockedList<LISTITEM> list);
        public event OnListChangedDelegate OnListChanged;

        private void _listChanged()
        {
            evListChanged.Set();
            // Handlers run inside the lock of the mutating call, on the caller's thread; a handler
            // that waits on another thread that locks this list can deadlock.
            if (OnListChanged != null)
                OnListChanged(this);
        }

        public void SetListChanged()
        {
            this._listChanged();
        }

        /// <summary>
        /// These use new and not override, so a call through a List&lt;T&gt; or IList&lt;T&gt;
        /// reference skips the lock and the event.
        /// </summary>
        public new void Add(LISTITEM item)
        {
            lock (this)
            {
                base.Add(item);
                this._listChanged();
            }
        }

        public new void AddRange(IEnumerable<LISTITEM> collection)
        {
            lock (this)
            {
                base.AddRange(collection);
                this._listChanged();
            }
        }

        public new void Insert(int index, LISTITEM item)
        {
            lock (this)
            {
                base.Insert(index, item);
                this._listChanged();
            }
        }

        public new void InsertRange(int index, IEnumerable<LISTITEM> collection)
        {
            lock (this)
            {
                base.InsertRange(index, collection);
                this._listChanged();
            }
        }

        /// <summary>
        /// Raises the change notice even if nothing matched.
        /// </summary>
        public new int RemoveAll(Predicate<LISTITEM> match)
        {
            lock (this)
            {
                var ret = base.RemoveAll(match);
                this._listChanged();
                return ret;
            }
        }

        public new void RemoveAt(int index)
        {
            lock (this)
            {
                base.RemoveAt(index);
                this._listChanged();
            }
        }

        public new void RemoveRange(int index, int count)
        {
            lock (this)
            {
                base.RemoveRange(index, count);
                this._listChanged();
            }
        }

        public new void Remove(LISTITEM item)
        {
            lock (this)
            {
                // Raises the change notice even if the item was absent.
                base.Remove(item);
                this._listChanged();
            }
        }

        public new void Clear()
        {
            lock (this)
            {
                base.Clear();
                this._listChanged();
            }

        }

        /// <summary>
        /// Waits at most 1 ms, so this is in effect a poll. Passing true clears the flag after
        /// reading it.
        /// </summary>
        public bool ListChanged(bool resetEvent)
        {
            var ret = evListChanged.Wait(1);
            if (ret && resetEvent)
                evListChanged.Reset();
            return ret;
        }
        public void Reset()
        {
            evListChanged.Reset();
        }

        #region IDisposable Support
        private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Only the event handle is released; the items and subscribers are left as
                    // they are.
                    evListChanged?.Dispose();
                }

                disposedValue = true;
            }
        }

        // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie oben in Dispose(bool disposing) Bereinigungscode ein.
            Dispose(true);
        }
        #endregion



    }
}
