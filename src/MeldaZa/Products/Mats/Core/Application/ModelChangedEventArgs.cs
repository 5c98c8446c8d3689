/*
 * Immutable event data for a model swap: the replaced model, the new one, and whether the swap
 * comes from undo or redo.
 */
using MeldaZa.Products.Mats.Model;
using System;

namespace MeldaZa.Products.Mats.Core.Application
{
    internal sealed class ModelChangedEventArgs : EventArgs
    {
        public ModelChangedEventArgs(MatsModel oldModel, MatsModel newModel, bool isUndoRedo)
        {
            OldModel = oldModel;
            NewModel = newModel;
            IsUndoRedo = isUndoRedo;
        }

        public MatsModel NewModel { get; }

        public MatsModel OldModel { get; }

        public bool IsUndoRedo { get; }
    }
}
