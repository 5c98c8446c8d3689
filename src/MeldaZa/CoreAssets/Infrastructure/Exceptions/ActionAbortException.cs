namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    using System;

    /// <summary>
    /// Represents the exception when an action is aborted by the user.
    /// </summary>
    public sealed class ActionAbortException : Exception
    {
        #region Properties

        /// <summary>
        /// Only the bool constructor sets this. The message constructors leave it false.
        /// </summary>
        public bool AbortedByUser { get; private set; }

        #endregion Properties

        #region Constructors

        public ActionAbortException(bool abortedByUser)
        {
            // No message is passed, so Message is the base class default text.
            AbortedByUser = abortedByUser;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionAbortException"/> class without an error message.
        /// </summary>
        public ActionAbortException() : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionAbortException"/> class with the specified error message.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param>
        public ActionAbortException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionAbortException"/> class with the specified error message and exception to be rethrown.
        /// </summary>
        /// <param name="message">
        /// The error message that explains the reason for the exception.
        /// </param>
        /// <param name="innerException">
        /// The exception object to be rethrown.
        /// </param>
        public ActionAbortException(string message, Exception innerException) : base(message, innerException)
        {
        }

        #endregion Constructors
    }
}
