namespace MeldaZa.CoreAssets.Infrastructure
{
    using System;
    using Exceptions;
    using Helpers;

    /// <summary>
    /// The retries that wait between tries.
    /// </summary>
    public static partial class Retry
    {
        /// <summary>
        /// Runs the function; when it throws <typeparamref name="TIgnoreException"/>, waits
        /// <paramref name="delay"/> and tries again, up to <paramref name="timesToRetry"/> more
        /// times. The last failure is not caught.
        /// </summary>
        public static T Times<T, TIgnoreException>(Func<T> func, int timesToRetry, TimeSpan delay) where TIgnoreException : Exception
        {
            ValidationHelper.IsNotNull(func, "func", Component.Infrastructure, "{6F2B1A0E-4C7D-4E0B-9D8A-2B51C3E7A901}");
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    return func();
                }
                catch (TIgnoreException)
                {
                    if (attempt >= timesToRetry)
                    {
                        throw;
                    }

                    Wait(delay);
                }
            }
        }

        /// <summary> Runs the action, retrying it on the ignored exception type after the delay. </summary>
        public static void Times<TIgnoreException>(Action action, int timesToRetry, TimeSpan delay) where TIgnoreException : Exception
        {
            ValidationHelper.IsNotNull(action, "action", Component.Infrastructure, "{0D8E4F6A-93B2-4C51-A7E0-5F1C2D3B4A67}");
            Times<bool, TIgnoreException>(() => { action(); return true; }, timesToRetry, delay);
        }
    }
}
