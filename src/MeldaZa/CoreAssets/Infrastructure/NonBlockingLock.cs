namespace MeldaZa.CoreAssets.Infrastructure
{
    using System.Linq;
    using System.Threading;
    using Exceptions;
    using Helpers;

    /// <summary>
    /// Represents a lock that never blocks: acquiring it only reports whether it was free.
    /// </summary>
    public sealed class NonBlockingLock
    {
        #region Fields

        private int lockingValue;

        #endregion Fields

        #region Constructors

        public NonBlockingLock()
        {
            lockingValue = 0;
        }

        #endregion Constructors

        #region Methods

        /// <summary> Returns true if any of the given locks is acquired. </summary>
        public static bool AnyAcquired(params NonBlockingLock[] nonBlockingLocks)
        {
            ValidationHelper.IsNotNull(nonBlockingLocks, "nonBlockingLocks", Component.Infrastructure, "{88A086E1-53C5-46F2-AC59-462B390A210B}");
            // Any stops at the first acquired lock. A null element in the array throws
            // NullReferenceException.
            return nonBlockingLocks.Any(item => item.IsAcquired());
        }

        /// <summary> Releases all the given locks. </summary>
        public static void ReleaseAll(params NonBlockingLock[] nonBlockingLocks)
        {
            ValidationHelper.IsNotNull(nonBlockingLocks, "nonBlockingLocks", Component.Infrastructure, "{12F1CC61-AB4D-48D0-B771-A1C80ED50C74}");
            foreach (var nonBlockingLock in nonBlockingLocks)
            {
                nonBlockingLock.ReleaseLock();
            }
        }

        /// <summary> Returns true if the lock is currently acquired. </summary>
        public bool IsAcquired()
        {
            // Compares 1 with 1 and writes back 1, so the value never changes. This acts as an
            // atomic read of the current state.
            return Interlocked.CompareExchange(ref lockingValue, 1, 1) == 1;
        }

        /// <summary> Acquires the lock and returns true if it was free before. </summary>
        public bool AcquireLock()
        {
            // Always sets 1; only the caller that saw 0 owns the lock. A false result means
            // someone else holds it and it stays held.
            return Interlocked.Exchange(ref lockingValue, 1) == 0;
        }

        /// <summary> Releases the lock. </summary>
        public void ReleaseLock()
        {
            // Release is unconditional: any caller, owner or not, frees the lock.
            Interlocked.Exchange(ref lockingValue, 0);
        }

        #endregion Methods
    }
}
