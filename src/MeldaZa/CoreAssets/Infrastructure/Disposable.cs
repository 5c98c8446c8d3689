namespace MeldaZa.CoreAssets.Infrastructure
{
    using System;

    /// <summary>
    /// Defines a set of extensions for the <see cref="IDisposable"/> interface.
    /// </summary>
    public static class Disposable
    {
        #region Methods

        /// <summary> Defines a <see cref="IDisposable"/> wrapper for <see cref="IDisposable.Dispose"/> any exception occurs. </summary>
        /// <param name="disposable"> Any instance of disposable. </param>
        public static void DisposeQuietly(this IDisposable disposable)
        {
            // Any exception from Dispose is swallowed, so cleanup in loops or finally blocks can
            // go on. A null reference is allowed and skipped.
            try
            {
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion Methods
    }
}
