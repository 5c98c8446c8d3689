/*
 * Keeps what belongs to the open project behind one object, so services can reach the model, its
 * undo manager, formatters and temporary assignments here. IsChangingModel is read-only, while
 * IsChangingModelExtended can be set by callers.
 */
using System;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.Model;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// The current project: its editable model and the events around replacing it.
    /// </summary>
    internal interface IProjectContext
    {
        event EventHandler<ModelChangedEventArgs> ModelChanged;

        event EventHandler<ModelChangedEventArgs> ModelChanging;

        IUndoManager UndoManager { get; }

        MatsModel Model { get; }

        bool IsChangingModel { get; }

        bool IsChangingModelExtended { get; set; }

        ProjectFormatters Formatters { get; }

        TemporaryAssignments TemporaryAssignments { get; }

        bool IsModelBeingChanged();

        /// <summary>
        /// Takes isUndoRedo, so the caller says whether the swap comes from undo or redo, and
        /// returns a bool.
        /// </summary>
        bool SetModel(MatsModel newModel, bool isUndoRedo);
    }
}
