using MeldaZa.Products.Mats.Model.Entities;
using System;

namespace MeldaZa.Products.Mats.Editor.API
{
    public sealed class SelectedLoadCaseChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Pass a null load case together with silentChange true when the selection is dropped
        /// because the case is removed.
        /// </summary>
        public SelectedLoadCaseChangedEventArgs(LoadCaseDefinitionModel loadCase, bool silentChange)
        {
            LoadCase = loadCase;
            SilentChange = silentChange;
        }

        /// <summary>
        /// Get whether it is silent selection (when this loadCase being removed).
        /// </summary>
        public bool SilentChange { get; }

        /// <summary>
        /// Get selected <see cref="LoadCaseDefinitionModel"/> or null in silent selection.
        /// </summary>
        public LoadCaseDefinitionModel LoadCase { get; }
    }
}
