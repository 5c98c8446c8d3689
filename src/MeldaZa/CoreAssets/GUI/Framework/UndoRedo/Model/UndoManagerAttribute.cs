using System;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model
{
    /// <summary>
    /// Serves as a base class for an attribute that defines the provider and factory of an undo manager.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public class UndoManagerAttribute: Attribute
    {
        
        /// <summary>
        /// Creates an instance of the <see cref="UndoManagerAttribute"/>
        /// based on <see cref="Provider"/> and <see cref="Factory"/>.
        /// </summary>
        /// <param name="provider">The type of the provider that creates an undo manager.</param>
        /// <param name="factory">The name of the static method that creates an undo manager.</param>
        public UndoManagerAttribute(Type provider, string factory)
        {
            // Both arguments are required; a null provider type or factory name fails here at
            // construction rather than later when the undo manager is resolved.
            Provider = provider ?? throw new ArgumentNullException(nameof(provider));
            Factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        /// <summary>
        /// Gets the type of the provider that creates an undo manager.
        /// </summary>
        public Type Provider { get; }

        /// <summary>
        /// Gets name of the static method that creates an undo manager. 
        /// </summary>
        public string Factory { get; }
    }
}
