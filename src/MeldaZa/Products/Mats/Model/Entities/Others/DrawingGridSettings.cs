/*
 * Holds four drawing-grid values behind one private Set, which does nothing for an equal value and
 * otherwise raises the undoable changing notice, writes the field, then raises the changed notice
 * with old value, new value and property name. ToStorageModel and FromStorageModel copy the same
 * four values to and from DrawingGridData.
 */
using System.Runtime.CompilerServices;
using Drafting;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// The drawing grid the editor shows and snaps to; changes are undoable.
    /// </summary>
    [MatsUndoManager]
    public sealed class DrawingGridSettings : MementoUndoableEx
    {
        private double spacingX;
        private double spacingY;
        /// <summary>
        /// Only a stored flag: setting it changes neither SpacingX nor SpacingY in this class.
        /// </summary>
        private bool equalXAndYSpacing;
        private bool gridEnabled;

        public double SpacingX { get => this.spacingX; set => this.Set(ref this.spacingX, value); }

        public double SpacingY { get => this.spacingY; set => this.Set(ref this.spacingY, value); }

        public bool EqualXAndYSpacing { get => this.equalXAndYSpacing; set => this.Set(ref this.equalXAndYSpacing, value); }

        public bool GridEnabled { get => this.gridEnabled; set => this.Set(ref this.gridEnabled, value); }

        public DrawingGridData ToStorageModel()
        {
            return new DrawingGridData { SpacingX = this.SpacingX, SpacingY = this.SpacingY, EqualXAndYSpacing = this.EqualXAndYSpacing, GridEnabled = this.GridEnabled };
        }

        public static DrawingGridSettings FromStorageModel(DrawingGridData data)
        {
            // The object initializer runs the setters on a fresh instance, so stored values equal
            // to the defaults (0 or false) raise no notices while the others do; a null data
            // throws NullReferenceException.
            return new DrawingGridSettings { SpacingX = data.SpacingX, SpacingY = data.SpacingY, EqualXAndYSpacing = data.EqualXAndYSpacing, GridEnabled = data.GridEnabled };
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!Equals(field, value))
            {
                var oldValue = field;
                this.RaiseUndoablePropertyChanging(oldValue, value, propertyName);
                field = value;
                this.RaiseUndoablePropertyChanged(oldValue, value, propertyName);
            }
        }
    }
}
