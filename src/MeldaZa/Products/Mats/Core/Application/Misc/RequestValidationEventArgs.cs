namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System;

    /// <summary>
    /// Contains attributes for validation request event;
    /// </summary>
    /// <seealso cref="System.EventArgs" />
    public sealed class RequestValidationEventArgs : EventArgs
    {
        /// <summary>
        /// Null means no handler has decided validity.
        /// </summary>
        public bool? IsValid { get; set; }

        /// <summary>
        /// Defaults to true, so edits are committed unless a handler clears it.
        /// </summary>
        public bool CommitEdition { get; set; } = true;
    }

}
