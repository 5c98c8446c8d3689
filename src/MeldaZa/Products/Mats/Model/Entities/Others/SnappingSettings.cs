/*
 * Keeps the drawing snap options, grid spacing and which targets snap, as an undoable object and
 * maps them to and from the SnapSettings storage type. Each setter ignores an equal value, calls
 * RaiseUndoablePropertyChanging before writing the field and RaiseUndoablePropertyChanged after.
 * The inherited Changing step saves a memento of the undo manager's owner and pushes it as a
 * MementoAction, but only when a manager exists, it accepts memento actions and UndoEnabled is
 * true. Because this happens before the field is written, the snapshot holds the state before the
 * change.
 */
using Drafting;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// Names the Mats UndoManagerProvider type and its Provide method as factory; the inherited
    /// UndoManager getter calls UndoManagerProvider.Provide with this object's type.
    /// </summary>
    [MatsUndoManager]
    public sealed class SnappingSettings : MementoUndoableEx
    {
        #region Fields

        /// <summary>
        /// Grid spacing along X and Y. The setters compare doubles exactly, so any differing value,
        /// however small the step, counts as a change.
        /// </summary>
        private double snapSpacingX;
        private double snapSpacingY;
        private bool equalXAndYSpacing;
        private bool snapStructuralGrid;
        private bool snapDrawingGrid;
        private bool snapObjects;
        private bool snapObjectsCentroid;
        private bool snapIntersection;
        private bool snappingGridEnabled;
        private bool objectSnappingEnabled;

        #endregion

        #region Properties

        public double SnapSpacingX
        {
            get { return this.snapSpacingX; }
            set
            {
                if (snapSpacingX != value)
                {
                    double oldValue = snapSpacingX;
                    // No property name is passed because the CallerMemberName parameter fills in
                    // "SnapSpacingX". The memento is taken here, while the field still holds the
                    // old spacing.
                    RaiseUndoablePropertyChanging(oldValue, value);
                    snapSpacingX = value;
                    // The memento base's Changed step only raises PropertyChanged and pushes no
                    // PropertyChangedAction, so one edit adds at most one undo entry, the memento
                    // pushed before the write.
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        public double SnapSpacingY
        {
            get { return this.snapSpacingY; }
            set
            {
                if (snapSpacingY != value)
                {
                    double oldValue = snapSpacingY;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    snapSpacingY = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// This class only stores the flag; its setters don't tie SnapSpacingY to SnapSpacingX.
        /// </summary>
        public bool EqualXAndYSpacing
        {
            get { return this.equalXAndYSpacing; }
            set
            {
                if (equalXAndYSpacing != value)
                {
                    bool oldValue = equalXAndYSpacing;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    equalXAndYSpacing = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        public bool SnapStructuralGrid
        {
            get { return this.snapStructuralGrid; }
            set
            {
                if (snapStructuralGrid != value)
                {
                    bool oldValue = snapStructuralGrid;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    snapStructuralGrid = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        public bool SnapDrawingGrid
        {
            get { return this.snapDrawingGrid; }
            set
            {
                if (snapDrawingGrid != value)
                {
                    bool oldValue = snapDrawingGrid;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    snapDrawingGrid = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        public bool SnapObjects
        {
            get { return this.snapObjects; }
            set
            {
                if (snapObjects != value)
                {
                    bool oldValue = snapObjects;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    snapObjects = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }
        public bool SnapObjectsCentroid
        {
            get { return this.snapObjectsCentroid; }
            set
            {
                if (snapObjectsCentroid != value)
                {
                    bool oldValue = snapObjectsCentroid;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    snapObjectsCentroid = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        public bool SnapIntersection
        {
            get { return this.snapIntersection; }
            set
            {
                if (snapIntersection != value)
                {
                    bool oldValue = snapIntersection;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    snapIntersection = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        public bool SnappingGridEnabled
        {
            get { return this.snappingGridEnabled; }
            set
            {
                if (snappingGridEnabled != value)
                {
                    bool oldValue = snappingGridEnabled;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    snappingGridEnabled = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        public bool ObjectSnappingEnabled
        {
            get { return this.objectSnappingEnabled; }
            set
            {
                if (objectSnappingEnabled != value)
                {
                    bool oldValue = objectSnappingEnabled;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    objectSnappingEnabled = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Copies every property into a new SnapSettings. Reading through the getters raises no
        /// notification and pushes no undo entry.
        /// </summary>
        public SnapSettings ToStorageModel()
        {
            return new SnapSettings()
            {
                SnapSpacingX = this.SnapSpacingX,
                SnapSpacingY = this.SnapSpacingY,
                EqualXAndYSpacing = this.EqualXAndYSpacing,
                SnapStructuralGrid = this.SnapStructuralGrid,
                SnapDrawingGrid = this.SnapDrawingGrid,
                SnapObjects = this.SnapObjects,
                SnapObjectsCentroid = this.SnapObjectsCentroid,
                SnapIntersection = this.SnapIntersection,
                SnappingGridEnabled = this.SnappingGridEnabled,
                ObjectSnappingEnabled = this.ObjectSnappingEnabled
            };
        }

        /// <summary>
        /// The initializer runs each setter on a new instance. A value equal to the field default
        /// (0 or false) skips the setter body. Other values raise notifications, but UndoEnabled
        /// starts false on the new object, so loading pushes no memento.
        /// </summary>
        public static SnappingSettings FromStorageModel(SnapSettings snappingSettings)
        {
            return new SnappingSettings()
            {
                SnapSpacingX = snappingSettings.SnapSpacingX,
                SnapSpacingY = snappingSettings.SnapSpacingY,
                EqualXAndYSpacing = snappingSettings.EqualXAndYSpacing,
                SnapStructuralGrid = snappingSettings.SnapStructuralGrid,
                SnapDrawingGrid = snappingSettings.SnapDrawingGrid,
                SnapObjects = snappingSettings.SnapObjects,
                SnapObjectsCentroid = snappingSettings.SnapObjectsCentroid,
                SnapIntersection = snappingSettings.SnapIntersection,
                SnappingGridEnabled = snappingSettings.SnappingGridEnabled,
                ObjectSnappingEnabled = snappingSettings.ObjectSnappingEnabled
            };
        }
    }
}
