/*
 * Records one property change on an object and replays it through reflection, writing the stored
 * old value on undo and the stored new value on redo.
 */
using System;
using System.Reflection;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;

namespace MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Actions
{
    /// <summary>
    /// Sets a property back to its old value on undo and to its new value on redo.
    /// </summary>
    public sealed class PropertyChangedAction : EditingActionBase
    {
        private readonly object target;
        private readonly PropertyInfo property;
        private readonly object oldValue;
        private readonly object newValue;

        public PropertyChangedAction(object target, string propertyName, object oldValue, object newValue)
        {
            this.target = target ?? throw new ArgumentNullException(nameof(target));
            // The property is looked up once, on the runtime type of the target, public or not; a
            // name that isn't found throws here rather than at undo time.
            property = target.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new ArgumentException("No property " + propertyName, nameof(propertyName));
            this.oldValue = oldValue;
            this.newValue = newValue;
        }

        /// <summary>
        /// The flags are ignored, and the value is written whatever the property holds now.
        /// </summary>
        public override void Undo(UndoManagerFlags flags) => property.SetValue(target, oldValue);

        public override void Redo() => property.SetValue(target, newValue);
    }
}
