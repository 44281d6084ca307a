using System;
using System.Threading;


namespace Obveza.Utility.DotNet
{
    /// <summary>
    /// Class represents worker thread with automatic and safe start and stop logic.
    /// </summary>
    [Serializable]
    public class WorkerThread : IDisposable
    {
        /// <summary>
        /// The same event WaitForStopRequest waits on, so the threadstart body can poll it or block
        /// on it directly.
        /// </summary>
        public ManualResetEventSlim StopRequestEvent { get { return evStopRequest; } }

        private System.Threading.ManualResetEventSlim evStopRequest = new ManualResetEventSlim(false);
        /// <summary>
        /// Starts set, so an instance that was never started counts as stopped.
        /// </summary>
        private System.Threading.ManualResetEventSlim evThreadStopped = new ManualResetEventSlim(true);
        private Thread workerthread;

        public int StopTimeout = 1000;

        public WorkerThread()
        {
            Name = GetType().Name;
        }

        public string Name { get; set; }

        /// <summary>
        /// Class constructor, where you can specify threadstop timeout to control wait time when the thread is stopped.
        /// </summary>
        public WorkerThread(int stopTimeout)
        {
            this.StopTimeout = stopTimeout;
        }

        public WorkerThread(int stopTimeout, ThreadStart threadstart)
        {
            this.StopTimeout = stopTimeout;
            Start(threadstart);
        }

        /// <summary>
        /// Start the worker thread.
        /// </summary>
        /// <param name="threadstart">Description of the method to call when thread is started.</param>
        public void Start(ThreadStart threadstart)
        {
            // Only one workerthread reference is tracked, so a still running job is stopped before
            // the new one is queued.
            if (IsRunning)
            {
                Stop();
            }

            // Clearing both events marks the instance as running and withdraws any earlier stop
            // request. This comes before queueing, so a job that ends at once keeps its SignalStopped.
            evStopRequest.Reset();
            evThreadStopped.Reset();

            // workerthread is assigned only once the pool callback begins; until then IsRunning
            // and Stop go by evThreadStopped.
            ThreadPool.QueueUserWorkItem(new WaitCallback((obj) =>
                {
                    workerthread = Thread.CurrentThread;
                    threadstart.Invoke();

                }));
        }

        /// <summary>
        /// get the info if the thread instance is running
        /// </summary>
        public bool IsRunning
        {
            get
            {
                if (workerthread != null || !evThreadStopped.IsSet)
                {
                    // The thread counts as stopped only after SignalStopped or Stop sets
                    // evThreadStopped, not when the delegate returns.
                    if (evThreadStopped.Wait(1) == false)
                    {
                        return true;
                    }
                    workerthread = null;
                }
                return false;
            }
        }

        /// <summary>
        /// Stop thread and wait for termination.
        /// </summary>
        public void Stop(bool throwExceptions = true)
        {
            // The worker has StopTimeout (1000 ms unless set) to call SignalStopped.
            Stop(timeout: StopTimeout, throwExceptions: throwExceptions);
        }

        /// <summary>
        /// Stop thread and wait for termination.
        /// </summary>
        public void Stop(int timeout, bool throwExceptions = true)
        {
            try
            {
                if (workerthread != null || !evThreadStopped.IsSet)
                {

                    evStopRequest.Set();

                    // A worker that has not called SignalStopped within the timeout is aborted.
                    if (evThreadStopped.Wait(timeout) == false)
                    {
                        if (workerthread != null)
                        {
                            try
                            {
                                workerthread.Abort();
                            }
                            catch (Exception) { }
                        }
                        workerthread = null;
                    }
                    // Leaves both events idle (no request, stopped) however the thread ended.
                    evStopRequest.Reset();
                    evThreadStopped.Set();
                }
            }
            catch (Exception)
            {
                // With throwExceptions false, every failure during the stop is swallowed.
                if (throwExceptions)
                    throw;
            }
        }


        /// <summary>
        /// Call this function from within the worker thread to wait for the stop event . Once it is set you should terminate your thread's threadstart routine.
        /// </summary>
        public bool WaitForStopRequest(int millisec = -1)
        {
            // -1 waits without limit; returns true once a stop has been requested.
            return evStopRequest.Wait(millisec);
        }

        /// <summary>
        /// The threadstart routine must call this before it exits, or Stop waits the full timeout
        /// and then aborts the thread.
        /// </summary>
        public void SignalStopped()
        {
            evThreadStopped.Set();
        }

        public WaitHandle StopSignal { get { return evStopRequest.WaitHandle; } }


        private bool disposedValue;

        /// <summary>
        /// Releases only the two events; a running thread is not stopped.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    evStopRequest?.Dispose();
                    evThreadStopped?.Dispose();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
        }
    }

}
