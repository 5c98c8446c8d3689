namespace MeldaZa.CoreAssets.Infrastructure
{
    using System;

    /// <summary>
    /// Use this class to leverage the C# block scoping feature for any arbitrary pair of action and reaction.
    /// </summary>
    ///
    ///         using (CallbackScope.OnDispose(() => myObj.Free()))
    ///         {
    ///             myObj.DoSomething();
    ///         }
    ///
    public sealed class CallbackScope : IDisposable
    {
        #region Fields

        private readonly Action onDispose;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Calls the given System.Action onInit and store the given System.Action onDispose which will be used by the Dispose() method.
        /// </summary>
        /// <param name="onInit"></param>
        /// <param name="onDispose"></param>
        private CallbackScope(Action onInit, Action onDispose)
        {
            // onDispose is stored before onInit runs. If onInit throws, the constructor fails, no
            // scope is returned, and onDispose never runs.
            this.onDispose = onDispose;
            if (onInit != null)
            {
                onInit();
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Calls onDispose callback at dispose.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static IDisposable OnDispose(Action action)
        {
            return new CallbackScope(null, action);
        }

        /// <summary>
        /// Calls onInit callback at initialization.
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static IDisposable OnInit(Action action)
        {
            // The returned scope does nothing on Dispose; the action runs at once, when the using
            // block is entered.
            return new CallbackScope(action, null);
        }

        /// <summary>
        /// Calls onInit and onDispose callbacks at initialization and disposal (respectively).
        /// </summary>
        /// <param name="init"></param>
        /// <param name="dispose"></param>
        /// <returns></returns>
        public static IDisposable On(Action init, Action dispose)
        {
            return new CallbackScope(init, dispose);
        }

        /// <summary>
        /// Dispose method which will invoke the System.Action that was defined in the constructor.
        /// </summary>
        public void Dispose()
        {
            // Null means there is nothing to undo, as with OnInit. No flag is kept, so each
            // Dispose call runs onDispose again.
            if (onDispose != null)
            {
                onDispose();
            }
        }

        #endregion Methods
    }
}
