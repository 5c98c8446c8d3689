namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    using System;

    /// <summary>
    /// Contains attributes for ask for save if changes are present event;
    /// </summary>
    public sealed class AskForSaveIfChangesArePresentEventArgs : EventArgs
    {
        /// <summary>
        /// Null leaves the answer undecided. Handlers set true or false.
        /// </summary>
        public bool? Result { get; set; }
    }

}
