using System;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework
{
    /// <summary>
    /// Thread that could be started, stopped and reused several times.
    /// </summary>
    public sealed class ReusableThread : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReusableThread"/> class.
        /// </summary>
        /// <param name="apartmentState">State of the apartment.</param>
        public ReusableThread(ApartmentState apartmentState)
        {
            // The worker thread gets a 5 MB stack (5 * 1024 * 1024 bytes), larger than the
            // default, and one thread serves every job for the lifetime of this instance.
            thread = new Thread(MyDoWork, maxStackSize: 5 * 1024 * 1024);
            thread.SetApartmentState(apartmentState);
            waitForJobManualResetEvent = new ManualResetEvent(initialState: false);
            // Idle starts signalled, so WaitForIdle returns at once before any job has been
            // queued.
            waitForIdleManualResetEvent = new ManualResetEvent(initialState: true);
        }

        /// <summary>
        /// Gets a value indicating whether this instance is executing.
        /// </summary>
        /// <value><c>true</c> if this instance is executing; otherwise, <c>false</c>.</value>
        public bool IsExecuting { get; private set; }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            thread.Start();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Abort()
        {
            // Thread.Abort ends the worker loop; afterwards no further job can run, because the
            // same thread cannot be started again.
            thread.Abort();
        }

        /// <summary>
        /// Executes the specified action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <exception cref="InvalidOperationException">Is thrown if this instance already executes some action.</exception>
        public void Execute(Action action)
        {
            ValidationHelper.IsNotNull(action, nameof(action), Component.Infrastructure, "{68F2BBC1-32A3-4F16-984F-D8609D59545B}");
            // Only one action at a time; a second call while a job runs throws instead of
            // replacing the pending action.
            if (IsExecuting)
                throw new InvalidOperationException();
            IsExecuting = true;
            actionToExecute = action;
            // Idle is reset before the job event is set, so a WaitForIdle that follows Execute
            // cannot slip through before the job starts.
            waitForIdleManualResetEvent.Reset();
            waitForJobManualResetEvent.Set();
        }

        /// <summary>
        /// Waits for idle of this instance.
        /// </summary>
        public void WaitForIdle()
        {
            waitForIdleManualResetEvent.WaitOne();
        }

        private void MyDoWork()
        {
            while (true)
            {
                // Blocks until Execute sets the job event; the loop never exits on its own, only
                // Abort ends it.
                waitForJobManualResetEvent.WaitOne();
                bool needToSignalIdle = false;
                try
                {
                    IsExecuting = true;
                    var action = actionToExecute;
                    // A null action leaves idle unsignalled; Execute rejects null, so this only
                    // matters if the loop wakes with no action stored.
                    if (action != null)
                    {
                        needToSignalIdle = true;
                        action();
                    }
                }
                finally
                {
                    // The job event is reset in finally, so the loop sleeps again even when the
                    // action throws, and the exception still escapes and ends the thread.
                    waitForJobManualResetEvent.Reset();
                    IsExecuting = false;
                    // Idle is signalled last, after IsExecuting is cleared, so a waiter released
                    // by WaitForIdle can call Execute at once.
                    if (needToSignalIdle)
                        waitForIdleManualResetEvent.Set();
                }
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    // Aborting a thread that was never started or has already finished can throw;
                    // that is swallowed so the events are still disposed.
                    Abort();
                }
                catch (Exception)
                {
                    //nothing
                }
                waitForIdleManualResetEvent.Dispose();
                waitForJobManualResetEvent.Dispose();
            }
        }

        #region Dispose Pattern Implementation

        /// <summary>        
        /// Performs application defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        private readonly Thread thread;
        private readonly ManualResetEvent waitForJobManualResetEvent;
        private readonly ManualResetEvent waitForIdleManualResetEvent;
        private Action actionToExecute;
    }
}
