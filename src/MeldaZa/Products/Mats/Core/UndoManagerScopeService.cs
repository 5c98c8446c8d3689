/*
 * Tracks nested scopes during which changes to the analytical model should be ignored. Each scope
 * handed out by BeginDisableAnalyticalChangesDetectionScope increments a shared counter when
 * created and decrements it on Dispose. Detection counts as disabled while the counter is nonzero,
 * so it resumes only after every open scope is disposed.
 */
using System.Threading;

namespace MeldaZa.Products.Mats.Core
{
    public sealed class UndoManagerScopeService: IUndoManagerScopeService
    {
        #region Fields

        /// <summary>
        /// Number of open scopes; read and changed only through Interlocked, so scopes may open and
        /// close on different threads.
        /// </summary>
        long counter;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Whether changes to analytical model should not be processed.
        /// </summary>
        /// <value><c>true</c> if scope is active; otherwise, <c>false</c>.</value>
        public bool IsAnalyticalChangesDetectionDisabled => Interlocked.Read(ref counter) != 0;

        public bool ScopeAffectSolver { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The caller must dispose the returned scope, for example with a using block, or detection
        /// stays disabled.
        /// </summary>
        public System.IDisposable BeginDisableAnalyticalChangesDetectionScope(bool affectsSolver = true)
        {
            // Each call overwrites the flag, so with nested scopes it holds the most recent
            // scope's value, and disposing a scope does not reset it.
            ScopeAffectSolver = affectsSolver;
            return new DisableAnalyticalChangesDetectionScope(this);
        }

        #endregion Methods

        #region Methods - Nested Classes

        private sealed class DisableAnalyticalChangesDetectionScope: System.IDisposable
        {
            #region Fields

            private readonly UndoManagerScopeService service;

            #endregion Fields

            #region Constructors

            public DisableAnalyticalChangesDetectionScope(UndoManagerScopeService service)
            {
                this.service = service;
                Interlocked.Increment(ref service.counter);
            }

            #endregion Constructors

            #region Methods

            public void Dispose()
            {
                Interlocked.Decrement(ref service.counter);
            }

            #endregion Methods
        }

        #endregion Methods - Nested Classes
    }
}
