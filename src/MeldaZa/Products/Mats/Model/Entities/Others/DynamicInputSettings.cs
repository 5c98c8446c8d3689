/*
 * Holds four dynamic-input settings whose setters share one private Set: an equal value is
 * ignored, otherwise the undoable changing notice is raised with old and new values, the field is
 * written and the changed notice follows. ToStorageModel and FromStorageModel copy the same four
 * values to and from DynamicInputData.
 */
using System.Runtime.CompilerServices;
using Drafting;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;

namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// How the editor's dynamic input boxes behave; changes are undoable.
    /// </summary>
    [MatsUndoManager]
    public sealed class DynamicInputSettings : MementoUndoableEx
    {
        private bool enabled;
        private bool showInputBoxes;
        private bool showPrompt;
        private int precision;

        public bool Enabled { get => this.enabled; set => this.Set(ref this.enabled, value); }

        public bool ShowInputBoxes { get => this.showInputBoxes; set => this.Set(ref this.showInputBoxes, value); }

        public bool ShowPrompt { get => this.showPrompt; set => this.Set(ref this.showPrompt, value); }

        /// <summary>
        /// No range check: any int, negative ones included, is stored.
        /// </summary>
        public int Precision { get => this.precision; set => this.Set(ref this.precision, value); }

        public DynamicInputData ToStorageModel()
        {
            return new DynamicInputData { Enabled = this.Enabled, ShowInputBoxes = this.ShowInputBoxes, ShowPrompt = this.ShowPrompt, Precision = this.Precision };
        }

        public static DynamicInputSettings FromStorageModel(DynamicInputData data)
        {
            return new DynamicInputSettings { Enabled = data.Enabled, ShowInputBoxes = data.ShowInputBoxes, ShowPrompt = data.ShowPrompt, Precision = data.Precision };
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (!Equals(field, value))
            {
                // The old value is captured before the write so both notices carry it, and
                // changing is raised while the field still holds that old value.
                var oldValue = field;
                this.RaiseUndoablePropertyChanging(oldValue, value, propertyName);
                field = value;
                this.RaiseUndoablePropertyChanged(oldValue, value, propertyName);
            }
        }
    }
}
