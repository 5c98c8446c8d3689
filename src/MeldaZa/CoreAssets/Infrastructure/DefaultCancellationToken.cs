namespace MeldaZa.CoreAssets.Infrastructure
{
    using System.Threading;

    /// <summary>
    /// Represents an implementation of <see cref="ICancellationToken"/> based on a default System.Threading.CancellationToken structure.
    /// </summary>>
    public sealed class DefaultCancellationToken : ICancellationToken
    {
        #region Fields

        private readonly CancellationToken token;

        #endregion Fields

        #region Constructors

        /// <summary> Constructs an instance of <see cref="DefaultCancellationToken"/> using the given System.Threading.CancellationToken. </summary>
        /// <param name="token"> The System.Threading.CancellationToken passed by the client. </param>
        public DefaultCancellationToken(CancellationToken token)
        {
            // CancellationToken is a struct, but the copy still reads the same source, so a later
            // cancel of that source is seen here. The default token used by None is never
            // cancelled.
            this.token = token;
        }

        #endregion Constructors

        #region Properties

        /// <summary> See <see cref="ICancellationToken.IsCancellationRequested"/>. </summary>
        public bool IsCancellationRequested => token.IsCancellationRequested;

        /// <summary> Gets an empty cancellation token. </summary>
        public static ICancellationToken None { get; } = new DefaultCancellationToken(new CancellationToken());

        #endregion Properties

        #region Methods

        /// <summary> See <see cref="ICancellationToken.ThrowIfCancellationRequested"/>. </summary>
        public void ThrowIfCancellationRequested()
        {
            // Throws OperationCanceledException carrying this token. DelegateCanellationToken
            // throws one without a token.
            token.ThrowIfCancellationRequested();
        }

        #endregion Methods
    }
}
