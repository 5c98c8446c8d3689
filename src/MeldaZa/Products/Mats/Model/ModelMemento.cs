using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using System;

namespace MeldaZa.Products.Mats.Model
{
    /// <summary>
    /// A memento containing a state of a Mats model.</summary>
    internal sealed class ModelMemento : IMemento
    {
        /// <summary>
        /// The memento holds a reference to the given storage model, so later changes to that same
        /// instance also change what is restored.
        /// </summary>
        public ModelMemento(MainStorageModel model)
        {
            // A memento without a model could not restore anything, so null is rejected up front.
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public MainStorageModel Model { get; }
    }
}
