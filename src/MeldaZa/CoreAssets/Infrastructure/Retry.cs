namespace MeldaZa.CoreAssets.Infrastructure
{
    using System;
    using System.Threading;
    using Exceptions;
    using Helpers;

    /// <summary>
    /// Provides helpers for waiting and retrying actions.
    /// </summary>
    public static partial class Retry
    {
        #region Methods

        /// <summary> Waits for the given time span; non-positive spans return at once. </summary>
        public static void Wait(TimeSpan timeSpan)
        {
            // WaitOne treats -1 ms as infinite and throws for other negative spans. For that
            // reason, zero and negative spans return here.
            if (timeSpan.TotalSeconds <= 0d)
            {
                return;
            }

            // The event is never set, so WaitOne always runs to the timeout. The handle is
            // disposed afterwards.
            using (EventWaitHandle waitHandle = new ManualResetEvent(false))
            {
                waitHandle.WaitOne(timeSpan);
            }
        }

        /// <summary> Runs the given function, retrying it on the ignored exception type without delay. </summary>
        public static T Times<T, TIgnoreException>(Func<T> func, int timesToRetry) where TIgnoreException : Exception
        {
            ValidationHelper.IsNotNull(func, "func", Component.Infrastructure, "{03F22EB1-CBBE-43D1-8851-3CDA67B8AE34}");
            // A zero delay means retries follow each other at once.
            return Times<T, TIgnoreException>(func, timesToRetry, TimeSpan.Zero);
        }

        /// <summary> Runs the given action, retrying it on the ignored exception type without delay. </summary>
        public static void Times<TIgnoreException>(Action action, int timesToRetry) where TIgnoreException : Exception
        {
            ValidationHelper.IsNotNull(action, "action", Component.Infrastructure, "{621B3455-D51D-41A2-B5D5-6DC8E67DFC99}");
            Times<TIgnoreException>(action, timesToRetry, TimeSpan.Zero);
        }

        #endregion Methods
    }
}
