/*
 * Holds the status bar options, whether coordinates are shown and two precisions, as an undoable
 * object and maps them to and from StatusBarData. Like the snapping settings, each setter ignores
 * an equal value and lets the memento base snapshot the undo manager's owner before a differing
 * value is stored.
 */
using Drafting;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    [MatsUndoManager]
    public sealed class StatusBarSettings : MementoUndoableEx
    {
        private bool showCoordinates;
        public bool ShowCoordinates
        {
            get
            {
                return this.showCoordinates;
            }
            set
            {
                if (this.showCoordinates != value)
                {
                    bool oldValue = this.showCoordinates;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    this.showCoordinates = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        /// <summary>
        /// Neither precision setter checks a range; any int that differs from the current value is
        /// stored and notified.
        /// </summary>
        private int floatingPointPrecision;
        public int FloatingPointPrecision
        {
            get
            {
                return this.floatingPointPrecision;
            }
            set
            {
                if (this.floatingPointPrecision != value)
                {
                    int oldValue = this.floatingPointPrecision;
                    // The property name reaches the base through CallerMemberName, here
                    // "FloatingPointPrecision", which is the name the Changing and Changed
                    // notifications carry.
                    RaiseUndoablePropertyChanging(oldValue, value);
                    this.floatingPointPrecision = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        private int footInchPrecision;
        public int FootInchPrecision
        {
            get
            {
                return this.footInchPrecision;
            }
            set
            {
                if (this.footInchPrecision != value)
                {
                    int oldValue = this.footInchPrecision;
                    RaiseUndoablePropertyChanging(oldValue, value);
                    this.footInchPrecision = value;
                    RaiseUndoablePropertyChanged(oldValue, value);
                }
            }
        }

        public StatusBarData ToStorageModel()
        {
            return new StatusBarData()
            {
                ShowCoordinates = this.ShowCoordinates,
                FloatingPointPrecision = this.FloatingPointPrecision,
                FootInchPrecision = this.FootInchPrecision
            };
        }

        /// <summary>
        /// Each initializer assignment goes through a setter, so a stored 0 or false leaves the
        /// field untouched and raises nothing. UndoEnabled is false on the new object, so loading
        /// adds no undo entry.
        /// </summary>
        public static StatusBarSettings FromStorageModel(StatusBarData statusBarSettings)
        {
            return new StatusBarSettings()
            {
                ShowCoordinates = statusBarSettings.ShowCoordinates,
                FloatingPointPrecision = statusBarSettings.FloatingPointPrecision,
                FootInchPrecision = statusBarSettings.FootInchPrecision
            };
        }
    }
}
