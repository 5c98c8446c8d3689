namespace MeldaZa.CoreAssets.Infrastructure
{
    using System;

    /// <summary>
    /// Represents an implementation of <see cref="ICancellationToken"/> interface using anoynmouse delegate
    /// </summary>>
    public sealed class DelegateCanellationToken : ICancellationToken
    {
        #region Properties

        /// <summary>
        /// A null Func means never cancelled. It is called on every check, so each check may see a
        /// different result.
        /// </summary>
        public Func<bool> Func { get; set; }

        /// <summary> See <see cref="ICancellationToken.IsCancellationRequested"/>. </summary>
        public bool IsCancellationRequested => Func?.Invoke() ?? false;

        #endregion Properties

        #region Methods

        /// <summary> See <see cref="ICancellationToken.ThrowIfCancellationRequested"/>. </summary>
        public void ThrowIfCancellationRequested()
        {
            if (IsCancellationRequested)
            {
                throw new OperationCanceledException();
            }
        }

        #endregion Methods
    }
}
