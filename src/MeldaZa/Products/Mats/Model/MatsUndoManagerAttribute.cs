using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using MeldaZa.Products.Mats.Core.Application;
using System;

namespace MeldaZa.Products.Mats.Model
{
    /// <summary>
    /// Represents an undo manager attribute that defines the undo manager provider and factory
    /// for the Mats product.
    /// </summary>
    public sealed class MatsUndoManagerAttribute : UndoManagerAttribute
    {
        #region Constructors

        /// <summary>
        /// Creates a undo manager reflection info
        /// based on <see cref="UndoManagerProvider.Provide(Type)"/> method.
        /// </summary>
        public MatsUndoManagerAttribute()
            : base(typeof(Core.Application.UndoManagerProvider), nameof(Core.Application.UndoManagerProvider.Provide))
        {
        }

        #endregion
    }
}
