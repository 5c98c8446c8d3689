using System;
using MeldaZa.Products.Mats.ViewModels.DisplayOptions;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// An editor scope is to be made the active one.
    /// </summary>
    internal sealed class ActivateScopeEventArgs : EventArgs
    {
        public ActivateScopeEventArgs(ScopeType scope)
        {
            this.Scope = scope;
        }

        public ScopeType Scope { get; }
    }
}
