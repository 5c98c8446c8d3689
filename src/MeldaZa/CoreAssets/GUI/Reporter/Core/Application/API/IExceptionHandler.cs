using MeldaZa.CoreAssets.Logger;
using System;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API {
    /// <summary>
    /// API interface for exception handler. 
    /// </summary>
    public interface IExceptionHandler {
        /// <summary>
        /// Gets current logger.
        /// </summary>
        ILogger Logger { get; }

        /// <summary>
        /// The main method that handles unexpected application exceptions.
        /// </summary>
        /// <param name="filePath">Path to file with unexpected exception</param>
        /// <param name="exception">Unexpected exception</param>
        void Handle(string filePath, Exception exception);

        /// <summary>
        /// Handles unexpected application exception with default (parameterless) error message.
        /// </summary>
        /// <param name="exception">Unexpected exception</param>
        void Handle(Exception exception);
    }
}
